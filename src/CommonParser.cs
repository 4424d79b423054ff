using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Text.RegularExpressions;
using SELVARIA;
using SELVARIA.CountrySpecial;
using SELVARIA.CAC;
using SELVARIA.Functional;
using SELVARIA.HealthCard;
using SELVARIA.MagneticStripe;
using SELVARIA.MRZ;

namespace SELVARIA
{
	public class CommonParser
	{
		/// <summary>
		/// Parser descriptors found by reflection, sorted by ascending Priority once in the static
		/// constructor and shared by every Parse call.
		/// </summary>
		static readonly List<ParserInfo> s_parsers;
		/// <summary>
		/// Bit flags choosing which parser families Parse tries. The static constructor sets it to
		/// All.
		/// </summary>
		static ParserType parserType;
		
		static CommonParser()
		{
			s_parsers = new List<ParserInfo>(FindParsers());
			s_parsers.Sort();

			ParserType = ParserType.All;
		}

		public static ParserType ParserType
		{
			get { return parserType; }
			set { parserType = value; }
		}

		public static Version Version
		{
			get { return typeof (CommonParser).Assembly.GetName().Version; }
		}

		internal static IEnumerable<ParserInfo> FindParsers()
		{
			// Each type in this assembly is checked for the parser attributes in the order listed,
			// and the first one found supplies its metadata. Types with none of them are skipped.
			// The attribute's Guid string is parsed with new Guid, so a malformed value throws
			// during type initialization.
			return
				Assembly.GetExecutingAssembly().GetTypes()
					.Select(t =>
						new
						{
							type = t,
							attr = t.GetCustomAttribute<AamvaPDF417ParserAttribute>() as IParserAttribute ??
							       t.GetCustomAttribute<MagneticStripeParserAttribute>() as IParserAttribute ??
							       t.GetCustomAttribute<CACPDF417ParserAttribute>() as IParserAttribute ??
							       t.GetCustomAttribute<HealthCardParserAttribute>() as IParserAttribute ??
							       t.GetCustomAttribute<MrzParserAttribute>() as IParserAttribute ??
							       t.GetCustomAttribute<CountrySpecialParserAttribute>() as IParserAttribute
						})
					.Where(e => null != e.attr)
					.Select(e =>
								new ParserInfo()
								{
									Priority = e.attr.Priority,
									Guid = new Guid(e.attr.Guid),
									ParserVersion = e.attr.Version,
									ParserType = e.attr.ParserType,
									CountryCode = e.attr.CountryCode,
									JC = e.attr.JC,
									FullTypeName = e.type.FullName
								}
					);
		}

		/// <summary>
		/// Runs scanned_text text through all registered parsers of the selected parser types.
		///
		/// Returns the result of the best matching parser.
		///
		/// Returns null when no parser recognizes the data.
		/// </summary>
		/// <param name="scanned_text">Data that comes from barcode reader.</param>
		/// <returns></returns>
		/// <exception cref="System.ArgumentNullException">Gets thrown when scanned_text text is null or empty.</exception>
		public static ParserResult Parse(string scanned_text)
		{
			// This check runs before the try block, so the exception reaches the caller instead of
			// becoming a null result.
			if(String.IsNullOrEmpty(scanned_text))
			{
				throw new ArgumentNullException("scanned_text");
			}

			IDCardHelper.EncodedOrInferred<string>(IDCardField<string>.Nothing());

			try
			{
				// Parsers get both the normalized, upper-cased text and the untouched scan. Any
				// exception here or in a parser is caught below and turns into null.
				var normalized_text = NormalizeScan(scanned_text).ToUpper();

				// A parser is kept when its flags share at least one bit with the selected
				// ParserType.
				var matchedParsers = s_parsers.Where(e => (e.ParserType & ParserType) > 0 ).ToList();

				var selResult =
				matchedParsers
				.Select(e => new { pi = e, parser = (IParser) Assembly.GetExecutingAssembly().CreateInstance(e.FullTypeName) })
				.Select(e => new { pp = e, r = e.parser.Parse(normalized_text, scanned_text) })
				.Where(e => null != e.r)
				.Select(e => new { pr = e, countryCode = IDCardHelper.Return(IDCardHelper.EncodedOrInferred(e.r.IdentityCardPresenter.CountryCode), null)})
				.Select(e => new { li = e, jc = IDCardHelper.Return(IDCardHelper.EncodedOrInferred(e.pr.r.IdentityCardPresenter.JurisdictionCode), null)})
				.Select(e => new { lk = e, jcWeight = FindJC(e.jc, e.li.pr.pp.pi.JC)})
				.Select(e => new { ll = e, countryWeight = FindCountry(e.lk.li.countryCode, e.lk.li.pr.pp.pi.CountryCode)})
				.Select(e => new { lm = e, weight = ComputeWeight(e.ll.lk.li.pr.r.ParcedFields.Length, e.ll.lk.li.countryCode, e.ll.lk.li.pr.pp.pi, e.ll.lk.jc, e.ll.jcWeight, e.countryWeight) })
				.OrderByDescending(e => e.weight)
				.Select(e => new
				{
					weight= e.weight,
					version = e.lm.ll.lk.li.pr.pp.pi.ParserVersion,
					id = e.lm.ll.lk.li.pr.pp.pi.Guid,
					result = e.lm.ll.lk.li.pr.r,
					parserType = e.lm.ll.lk.li.pr.pp.pi.ParserType,
					countryCode =  e.lm.ll.lk.li.pr.pp.pi.CountryCode,
					jc =  e.lm.ll.lk.li.pr.pp.pi.JC
				}
				)
				.ToArray();



				// The first entry has the highest weight. It is null when no parser produced a
				// result.
				var good = selResult.FirstOrDefault();

				if(good != null)
				{
					var result = good.result;

					// Specification is stamped from the winning parser's declared country code,
					// not from the code read off the card.
					result.IdentityCardPresenter.Specification = IDCardHelper.AsInferredOrEmpty(good.countryCode);	
					result.IdentityCardPresenter.ParserGuid = IDCardHelper.AsInferred(good.id);	
					result.IdentityCardPresenter.ParserType = good.parserType;
					result.Specification = good.countryCode;
					
					result.ParserId = good.id;
					
					return result;
				}

				return null;
			}
			catch(Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// The score is the parsed field count plus bonuses for codes that match the parser's
		/// declared codes, plus the penalties. For example, 12 fields with a matching country and
		/// jurisdiction score 12 + 100 + 50 = 162. A null code on either side gives neither bonus
		/// nor penalty.
		/// </summary>
		private static int ComputeWeight(int parsedFieldCount, string countryCode, ParserInfo info, string jc, int jcWeight, int countryWeight)
		{
			int result = 0;

			if (null != countryCode && null != info.CountryCode && countryCode == info.CountryCode )
			{
				result = 100;
			}
			if (null != jc && null != info.JC && jc == info.JC)
			{
				result += 50;
			}

			return parsedFieldCount + result + jcWeight + countryWeight;
		}

		private static int FindCountry(string countryCode, string infoCountryCode)
		{
			// The penalty applies only when both codes are present and differ. For example, 12
			// fields with a mismatched country score 12 − 1000 = −988.
			var mismatch = countryCode != null && infoCountryCode != null && countryCode != infoCountryCode ;
			return mismatch ? -1000 : 0 ;
		}

		private static int FindJC( string jc, string infoJC)
		{
			var mismatch =  jc != null && infoJC != null && jc != infoJC ;
			return mismatch ? -500 : 0 ;
		}

		/// <summary>
		/// Metadata copied from a parser attribute. FullTypeName is what Parse uses to create the
		/// parser.
		/// </summary>
		internal class ParserInfo : IComparable<ParserInfo>
		{
			int priority;
			string type;
			string parserVersion;
			Guid parserId;
			string countryCode;
			string jc;
			ParserType parserType;

			internal string CountryCode
			{
				get { return countryCode; }
				set { countryCode = value; }
			}

			internal string FullTypeName
			{
				get { return type; }
				set { type = value; }
			}

			internal Guid Guid
			{
				get { return parserId; }
				set { parserId = value; }
			}

			internal string JC
			{
				get { return jc; }
				set { jc = value; }
			}

			internal ParserType ParserType
			{
				get { return parserType; }
				set { parserType = value; }
			}

			internal string ParserVersion
			{
				get { return parserVersion; }
				set { parserVersion = value; }
			}

			internal int Priority
			{
				get { return priority; }
				set { priority = value; }
			}

			public int CompareTo(ParserInfo o)
			{
				// Orders by ascending Priority, which List.Sort uses in the static constructor.
				return this.priority - o.priority;
			}
		}

		/// <summary>
		/// Parses scanned_text text and return AamvaCard data structure filled with values.
		///
		/// Returns null when no parser recognizes the data.
		/// </summary>
		/// <param name="scanned_text">Data that comes from barcode reader.</param>
		/// <returns></returns>
		/// <exception cref="System.ArgumentNullException">Gets thrown when scanned_text text is null or empty.</exception>
		public static AamvaCard ParseCardOnly(string scanned_text)
		{
			var res = Parse(scanned_text);
			// A null result from Parse stays null. The ArgumentNullException for empty input
			// passes through.
			return res == null ? null : SmartCopy.CopyProperties<AamvaCard>(res.IdentityCardPresenter);
		}

		/// <summary>
		/// Removes (in this order): CR and LF new lines (except for header) and many other things.
		/// </summary>
		/// <param name="scanned_text">The scanned_text amva text.</param>
		/// <returns></returns>
		public static String NormalizeScan(String scanned_text)
		{
			string[] badHeaders;
			string cleanedText;
			string correctHeader;

			badHeaders = new string[] {@"@" + "\r\n" + "\x1e" + "\r\n", @"@" + "\n" + " " + "\n", @"@" + "\n" + "\n", @"@" + "\n" + "\r", };

			correctHeader = @"@" + "\n" + "\x1e" + "\r";

			// Removes an "@" plus newline, 1–30 non-0x1E characters, an optional 0x1E and a CR,
			// but only when that CR is not followed by LF.
			cleanedText = Regex.Replace(scanned_text, @"@\n[^\x1E]{1,30}\x1E?\r(?!\n)", "");	
			
			if (Regex.IsMatch(cleanedText, @"@\x0A[\0-\x7F][^\r\x0A\x1E]{11}\x1E\x0D"))
			{
				// This replace starts again from the raw scan, not the text from the previous
				// step, and drops the lookahead, so a CR followed by LF also ends a removed span.
				cleanedText = Regex.Replace(scanned_text, @"@\n[^\x1E]{1,30}\x1E?\r", "");

				// Characters 1–2 of the match are the newline and the next character. HexNumber
				// allows leading whitespace, so that one character is read as a hex digit. A
				// non-hex character throws, and Parse returns null.
				MatchEvaluator hexToChar = m => Convert.ToChar( Int32.Parse( m.Value.ToString(CultureInfo.InvariantCulture).Substring(1, 2), System.Globalization.NumberStyles.HexNumber)).ToString(CultureInfo.InvariantCulture);

				cleanedText = Regex.Replace(cleanedText, @"@\x0A[\0-\x7F][^\r\x0A\x1E]{11}($|\x1E\x0D)", hexToChar);
			}

			// CR CR becomes CR LF before CR LF becomes LF, so a doubled CR ends up as a single LF.
			// Spaces and line breaks are then trimmed from both ends.
			cleanedText = cleanedText.Replace("\x1e", "").Replace("\r\r", "\r\n").Replace("\r\n", "\n").Trim(new char[] { ' ', '\r', '\n' });

			// The final replace also turns the CR inside the substituted header into LF, so the
			// returned text contains no CR.
			return badHeaders.Aggregate(cleanedText, (s, bad) => s.Replace(bad, correctHeader)).Replace("\r", "\n");
		}
	}

	/// <summary>
	/// Deprecated old parser
	/// </summary>
	[Obsolete("Use CommonParser", true)]
	public class AamvaParser : CommonParser { }
}
