/*
 * Parses the three text tracks of an enhanced driver's license scan into named fields. Parse
 * splits the scanned text, requires valid characters and at least three tracks, and then runs one
 * regex-based parser per field against a fixed track; each parser adds its field only when its
 * pattern matches. ParseDocumentType throws when track 1 lacks its prefix, and adding a key that
 * _fields already holds also throws; either case ends in a null result.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Diagnostics;

namespace SELVARIA.MRZ
{
  /// <summary>
  /// For NY Enhanced Drivers Licenses (EDL)
  /// </summary>
  [MrzParser("Enhanced Drivers License", Priority = 1, Guid = "{8BC8A554-9719-4ED9-A457-C209E40F5A38}")]
  class MREDL : MRBase
  {
    protected string _track1;
    protected string _track2;
    protected string _track3;

    public override ParserResult Parse(string normalizedText, string scannedText)
    {
      try
      {
        // Only scannedText is read; normalizedText is not used.
        string[] tracks = SplitTracks(scannedText);

        if (!CharactersValidator.IsValid(tracks))
          return null;

        if (tracks.Length < 3)
          return null;

        _fields.Add(MrzFields.CardType, Constants.NewYorkEnhancedDriversLicense);

        _track1 = tracks[0];
        _track2 = tracks[1];
        _track3 = tracks[2];

        // The document type is parsed first, so an unrecognized track 1 stops parsing before other
        // fields are added.
        ParseDocumentType();
        ParseCountryCode();
        ParseDocumentNumber();

        ParseBirthdate();
        ParseGender();
        ParseExpirationDate();
        ParseNationality();
        ParseJurisdictionCode();

        ParseLastMiddleFirstName();

        IdentityCardPresenter res = new IdentityCardPresenter(_fields);

        return new ParserResult(res,
          _fields.Keys.ToArray(), new string[0]);
      }
      catch (Exception ex)
      {
        Error(Debug.IndentLevel, ex);
        return null;
      }
    }

    private void ParseJurisdictionCode()
    {
      Match match = Regex.Match(_track2, "JURISDICTION_CODE_PATTERN");
      if (match.Success)
      {
        string val = match.Groups["JURISDICTION_CODE_GROUP"].Value.Replace(' ', '<');
        _fields.Add(MrzFields.JC, val);
      }
    }

    private void ParseLastMiddleFirstName()
    {
      // For "ANSI 1234560102001LAST,FIRST,M" this gives last "LAST", first "FIRST" and middle "M";
      // the middle name may be an empty string and is still added.
      Match match = Regex.Match(_track3, @"ANSI\s\d{6}(\d{2})(?:02|03)(?:001|002)(?<last>[A-Z]+)(?:\x20|,)(?<first>[A-Z]+)[,\x20]?(?<middle>[A-Z]*)");
      if (match.Success)
      {
        string last = match.Groups["last"].Value;
        string first = match.Groups["first"].Value;
        string middle = match.Groups["middle"].Value;

        _fields.Add(MrzFields.LastName, last);
        _fields.Add(MrzFields.FirstName, first);
        _fields.Add(MrzFields.MiddleName, middle);
        return;
      }
      // A second layout with other fixed code pairs is tried only when the first does not match.
      match = Regex.Match(_track3, @"ANSI\s\d{6}(\d{2})(?:(?:060)|(?:080))(?:(?:100)|(?:009))(?<last>[A-Z]+)(?:\x20|,)(?<first>[A-Z]+)[,\x20]?(?<middle>[A-Z]*)");
      if (match.Success)
      {
        string last = match.Groups["last"].Value;
        string first = match.Groups["first"].Value;
        string middle = match.Groups["middle"].Value;

        _fields.Add(MrzFields.LastName, last);
        _fields.Add(MrzFields.FirstName, first);
        _fields.Add(MrzFields.MiddleName, middle);
      }
    }

    private void ParseNationality()
    {
      // Like ParseCountryCode, this takes the first USA or CAN in track 1, so both fields get the
      // same value.
      Match match = Regex.Match(_track1, @"(.*?)(USA|CAN)");
      if (match.Success)
      {
        string val = match.Groups[2].Value.Replace(' ', '<');
        _fields.Add(MrzFields.Nationality, val);
      }
    }

    private void ParseExpirationDate()
    {
      if (!Constants.ENABLE_PARSING_EXPIRATION_DATE)
        return;

      // The six digits after '=' are read as YYMMDD with "20" prefixed, so "=281231" gives
      // "20281231".
      Match match = Regex.Match(_track2, "\\=(\\d{2})(\\d{2})(\\d{2})");
      if (match.Success)
      {
        string year = match.Groups[1].Value;
        string month = match.Groups[2].Value;
        string day = match.Groups[3].Value;

        string val = "20" + year + month + day;
        _fields.Add(MrzFields.ExpirationDate, val);
        return;
      }
    }

    private void ParseGender()
    {
      // The N, M, F and '<' run after DAG is trimmed of '<' padding, so "DAG<M<" gives "M"; an
      // all-padding run adds nothing.
      Match match = Regex.Match(_track2, @"DAG([NMF<]*)");
      if (match.Success)
      {
        string val = match.Groups[1].Value.Trim(new char[] { '<' });
        if (!string.IsNullOrEmpty(val))
          _fields.Add(MrzFields.Gender, val);
      }
    }

    private void ParseBirthdate()
    {
      if (!Constants.ENABLE_PARSING_BIRTHDATE)
        return;

      Match match = Regex.Match(_track2, @"\>(\d{2})(\d{2})(\d{2})");
      if (match.Success)
      {
        int yy= Int32.Parse(match.Groups[1].Value);
        string month = match.Groups[2].Value;
        string day = match.Groups[3].Value;

        // For yy 85 the result is 1985. For yy 05 the first value is 1905, which becomes 2005 once
        // 1905 lies more than 100 years before the current year.
        int year=1900+yy;
        if (DateTime.Now.Year - year > 100)
          year = 2000 + yy;

        string val = year + month + day;
        _fields.Add(MrzFields.DateOfBirth, val);
      }
    }

    private void ParseDocumentNumber()
    {
      if (!Constants.ENABLE_PARSING_DOCUMENT_NUMBER)
        return;

      // Group 1 is everything before the first USA or CAN, with '<' trimmed from both ends.
      Match match = Regex.Match(_track1, @"(.*?)(USA|CAN)([A-Z<]+)(?:(\d{6})|\<\<)");
      if (match.Success)
      {
        string val = match.Groups[1].Value.Trim(new char[] { '<' });
        string cc = match.Groups[2].Value;
        if (cc == "USA")
        {
          // For USA only, when track 1 ends in six digits, '<' and two digits, those two digits
          // are appended to the number.
          match = Regex.Match(_track1, @"(\d{6})\<(\d{2})$");
          if (match.Success)
          {
            string suffix = match.Groups[2].Value.Trim(new char[] { '<' });
            cc = match.Groups[2].Value;
            val += suffix;
          }
        }
        _fields.Add(MrzFields.DocumentNumber, val);
      }
    }

    private void ParseCountryCode()
    {
      Match match = Regex.Match(_track1, @"(.*?)(USA|CAN)");
      if (match.Success)
      {
        string cc = match.Groups[2].Value.Replace(' ', '<');
        _fields.Add(MrzFields.CountryCode, cc);
      }
    }

    private void ParseDocumentType()
    {
      // The prefix "%DL05" is stored as "DL05"; without it the exception makes Parse return null.
      Match match = Regex.Match(_track1, @"%(D[A-Z])(\d{2})");
      if (match.Success)
      {
        string part1 = match.Groups[1].Value; //Document Type
        string part2 = match.Groups[2].Value; //Version #
        _fields.Add(MrzFields.DocumentType, part1 + part2);
      }
      else throw new SELVARIA.aamva_parser.ParserException(AamvaParserResources.ErrorUnknownFormat);
    }
  }
}
