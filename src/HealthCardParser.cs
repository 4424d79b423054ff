/*
 * Chooses the best parse of scanned card text by running every registered parser and keeping the
 * result with the most parsed fields. A static constructor discovers the parsers once by
 * reflection and sorts them by priority. Parse and ParseCardOnly both clean the text with
 * normalize_input, upper-case it, give each parser both the cleaned and the raw text, and stamp
 * the winning result with its parser's version and Guid. ParseCardOnly returns only a copy of the
 * winner's presenter as an AamvaCard.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SELVARIA.Functional;
using SELVARIA.HealthCard;

namespace SELVARIA
{
	public class HealthCardParser
	{
    static List<ParserInfo> parsers;

    /// <summary>
    /// Sorted order matters only for ties: OrderByDescending is stable, so when two parsers fill
    /// the same number of fields, the one with the lower Priority wins.
    /// </summary>
    static HealthCardParser()
    {
      parsers = new List<ParserInfo>(load_parsers());
      parsers.Sort();
    }

    private static IEnumerable<ParserInfo>
    load_parsers()
    {
      // Only types marked with HealthCardParserAttribute become parsers. Each one is created by
      // its full name, and the attribute's Guid string is parsed, so a malformed Guid throws and
      // the static constructor fails.
      var   types = Assembly.GetExecutingAssembly().GetTypes();

      return types.
        Select(t => new { type = t, attr = (IParserAttribute)Attribute.GetCustomAttribute(t, typeof(HealthCardParserAttribute)) }).
        Where(t => t.attr != null).
        Select(t => new { attr = t.attr, parser = (IParser)Assembly.GetExecutingAssembly().CreateInstance(t.type.FullName) }).
        Select(t => new ParserInfo (t.parser) {
          Priority    = t.attr.Priority,
          Guid        = new System.Guid(t.attr.Guid),
          Version     = t.attr.Version
        });
    }

    public static ParserResult
    Parse(string scanned_text)
    {
      Tuple<string, System.Guid, ParserResult>[] results;
      Tuple<string, System.Guid, ParserResult> best_result = null;

      if (string.IsNullOrEmpty(scanned_text))
        throw new System.ArgumentNullException("scanned_text");

      string normalized_text                    = normalize_input(scanned_text).ToUpper();

      // ToArray runs every parser before a winner is chosen. Parsers that return null are dropped,
      // so Parse returns null when none of them matched.
      results = (
        parsers.Select(p => new Tuple<ParserInfo, ParserResult>(p, p.Parser.Parse(normalized_text, scanned_text))).
        Where(t => t.Item2 != null).
        OrderByDescending(t => t.Item2.ParcedFields.Length).
        Select(t => new Tuple<string, System.Guid, ParserResult>(t.Item1.Version, t.Item1.Guid, t.Item2)).
        ToArray()
      );

      best_result = results.FirstOrDefault();

      if (best_result != null)
      {
        ParserResult  result = best_result.Item3;

        result.IdentityCardPresenter.Specification  = best_result.Item1.AsInferredOrEmpty();
        result.IdentityCardPresenter.ParserGuid     = best_result.Item2.AsInferred();
        result.Specification                        = best_result.Item1;
        result.ParserId                             = best_result.Item2;
        
        return result;
      }

      return null;
    }

    /// <summary>
    ///   Parses only the AAMVA part on the card.
    /// </summary>
    public static AamvaCard
    ParseCardOnly(string scanned_text)
    {
      Tuple<string, System.Guid, ParserResult>  best_result = null;

      if (string.IsNullOrEmpty(scanned_text))
        throw new System.ArgumentNullException("scanned_text");

      string normalized_text                    = normalize_input(scanned_text).ToUpper();

      // This query is left lazy, but OrderByDescending under FirstOrDefault still runs every
      // parser.
      var results = (
        parsers.Select(p => new Tuple<ParserInfo, ParserResult>(p, p.Parser.Parse(normalized_text, scanned_text))).
        Where(t => t.Item2 != null).
        OrderByDescending(t => t.Item2.ParcedFields.Length).
        Select(t => new Tuple<string, System.Guid, ParserResult>(t.Item1.Version, t.Item1.Guid, t.Item2)));

      best_result = results.FirstOrDefault();

      if (best_result != null)
      {
        ParserResult  result = best_result.Item3;

        result.IdentityCardPresenter.Specification  = best_result.Item1.AsInferredOrEmpty();
        result.IdentityCardPresenter.ParserGuid     = best_result.Item2.AsInferred();
        result.Specification                        = best_result.Item1;
        result.ParserId                             = best_result.Item2;
        
        // Only the presenter is copied out, so ParserId and Specification set on the ParserResult
        // above are not returned.
        return SmartCopy.CopyProperties<AamvaCard>(result.IdentityCardPresenter);
      }

      return null;
    }
    

    /// <summary>
    /// Replaces incorrect codes in the header with corrected codes
    /// </summary>
    private static string
    normalize_input(string scanned_text)
    {
      string[]  separators = new string[] {
                                            new string(new char[] { '@', '\r', '\n', '\u001E', '\r', '\n' }),
                                            new string(new char[] { '@', '\n', ' ', '\n' }),
                                            new string(new char[] { '@', '\n', '\n' }),
                                            new string(new char[] { '@', '\n', '\r' })
                                          };

      string correctHeader = new string(new char[] { '@', '\n', '\u001E', '\r' });

      // Record separators become CR and unit separators become LF before header matching. A header
      // already in the form @, LF, record separator, CR therefore turns into @, LF, CR, CR here,
      // and the @, LF, CR variant below turns it into @, LF, record separator, CR, CR.
      scanned_text = scanned_text.
        Replace("\u001e", "\r").
        Replace("\u001f", "\n").
        Trim(new char[] { ' ', '\r', '\n' });
      // Each variant is replaced everywhere it occurs, in array order; for example @, LF, LF
      // becomes @, LF, record separator, CR.
      scanned_text = separators.
        Aggregate(scanned_text,
        (current, seek) => current.Replace(seek, correctHeader));

			// Only when the text starts with the corrected header is every DLA in the text
			// replaced with CR, not just the first.
			return scanned_text.StartsWith(correctHeader, StringComparison.Ordinal) ? scanned_text.Replace("DLA", "\r") : scanned_text;
    }

    private class ParserInfo : IComparable<ParserInfo>
    {
      public ParserInfo(IParser parser)
      {
        if (parser == null)
          throw new System.ArgumentNullException("parser");

        Parser = parser;
      }

      internal int Priority { get; set; }

      internal IParser Parser { get; private set; }

      internal System.Guid Guid { get; set; }

      internal string Version { get; set; }

      /// <summary>
      /// Subtracting the priorities sorts ascending, so Priority 1 comes before Priority 5.
      /// </summary>
      public int CompareTo(ParserInfo other)
      {
        return Priority - other.Priority;
      }
    }
	}
}
