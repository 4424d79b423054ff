/*
 * Parses a two-line machine-readable zone from scanned text into named fields. Parse splits the
 * scan into tracks, stores the first two in _track1 and _track2, and then runs the extractors in a
 * fixed order. Each extractor matches a fixed-position regex on one track and adds its result to
 * the inherited _fields map. Most extractors skip their field when the pattern fails. DocumentType
 * instead throws, and Parse catches that, logs it and returns null. On success, the fields are
 * wrapped in an IdentityCardPresenter along with the list of field keys.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using SELVARIA.AamvaPDF417;
using SELVARIA.aamva_parser;

namespace SELVARIA.MRZ
{
    /// <summary>
    /// Parser for Travel Document MRtd2.
    /// </summary>
    [MrzParser("Travel Document MRtd2", Priority = 1, Guid = "{5EE92129-8405-42C2-A638-B35A1E9E40A4}")]
    class MRTD2 : MRBase
    {
        /// <summary>
        /// Holds the first line. Parse sets it before any extractor runs, and DocumentType,
        /// CountryCode and DocumentParseName read it.
        /// </summary>
        protected string _track1;
        /// <summary>
        /// Holds the second line, which all the other extractors read.
        /// </summary>
        protected string _track2;

        /// <summary>
        /// Parser of MRZ 2-lines.
        /// </summary>
        /// <param name="normalizedText">The scan as CommonParser normalizes it (not used).</param>
        /// <param name="scannedText">The scanned text holding the tracks.</param>
        /// <returns>Parsing result.</returns>
        public override ParserResult Parse(string normalizedText, string scannedText)
        {
            // Any exception raised while extracting is logged and turned into null, so a failed
            // parse returns the same result as a rejected scan.
            try
            {
                var tracks = SplitTracks(scannedText);

                if (!CharactersValidator.IsValid(tracks))
                    return null;

                // Only the first two tracks are used, and any further tracks are ignored.
                if (tracks.Length < 2)
                    return null;

                _track1 = tracks[0];
                _track2 = tracks[1];
                // The zone indicator is set to "USA" no matter which country code the track
                // contains.
                _fields.Add(AamvaFields.ZoneIndicator, "USA");

                // Track 1
                DocumentType();
                CountryCode();
                DocumentParseName();

                DocumentCode();

                // Track 2
                DateOfBirth();
                Gender();
                ExpirationDate();
                DocumentNationality();

                var idPresenter = new IdentityCardPresenter(_fields);
                return new ParserResult(idPresenter, _fields.Keys.ToArray(), new string[] { });
            }
            catch (Exception ex)
            {
                Error(Debug.IndentLevel, ex);
                return null;
            }
        }

        private void DocumentParseName()
        {
            // Skips five characters for the type, the filler and the country, then reads the last
            // name as words joined by single '<'. After one or more '<', it reads the first name
            // and an optional one-word middle name, and the track must end there. For
            // "P<USASMITH<<JOHN<PAUL" this gives SMITH, JOHN and PAUL.
            Match m = Regex.Match(_track1, @"^.{5}(?<lastname>[^\s\<]+(<[^\s\<]+)*)<+((?<firstname>[^\s\<]+))<?(<*(?<middlename>[^\s\<]+))?$");
            if (m.Success)
            {
                // A '<' inside a compound last name becomes a space, so "VAN<DER" becomes "VAN
                // DER".
                string lname = m.Groups["lastname"].Value.Replace("<", " ");
                string fname = m.Groups["firstname"].Value;
                string mname = m.Groups["middlename"].Value.Trim(new[] { '<' }).Replace("<", " ");
                _fields.Add(MrzFields.LastName, lname);
                _fields.Add(MrzFields.FirstName, fname);
                _fields.Add(MrzFields.MiddleName, mname);
            }

            else
            {
                // ignore last filler
                m = Regex.Match(_track1, @"^.{5}(?<lastname>[^\s\<]+(<[^\s\<]+)*)<+((?<firstname>[^\s\<]+))<?(<*(?<middlename>[\S]+))?<?$");
                // The fallback pattern lets the middle name contain '<' and allows trailing
                // filler, so "SMITH<<JOHN<PAUL<<<" still matches. The trim then reduces "PAUL<<<"
                // to "PAUL". If neither pattern matches, no name fields are added.
                if (m.Success)
                {
                    string lname = m.Groups["lastname"].Value.Replace("<", " ");
                    string fname = m.Groups["firstname"].Value;
                    string mname = m.Groups["middlename"].Value.Trim(new[] { '<' }).Replace("<", " ");
                    _fields.Add(MrzFields.LastName, lname);
                    _fields.Add(MrzFields.FirstName, fname);
                    _fields.Add(MrzFields.MiddleName, mname);
                }
            }
        }

        private void DocumentNationality()
        {
            // Nationality is read from characters 11 to 13 of track 2.
            Match match = Regex.Match(_track2, @"^.{10}(?<nationality>.{3}).*$");
            if (match.Success)
            {
                string nationality = match.Groups["nationality"].Value.Replace("<", " ");

                _fields.Add(MrzFields.Nationality, nationality);
            }
        }

        /// <summary>
        /// Reads a YYMMDD date at offset 21 of track 2.
        /// </summary>
        private void ExpirationDate()
        {
            // Exp Date
            Match m = Regex.Match(_track2, @"^.{21}(?<year>\d{2})(?<month>\d{2})(?<day>\d{2}).*$");
            if (m.Success)
            {
                string year = m.Groups["year"].Value;
                string month = m.Groups["month"].Value;
                string day = m.Groups["day"].Value;
                // The int 20 is concatenated as text, so "280315" becomes "20280315". The century
                // is always 20, unlike in DateOfBirth.
                string result = 20 + year + month + day;

                _fields.Add(MrzFields.ExpirationDate, result);
            }
        }

        /// <summary>
        /// Gender is the character at offset 20. A '&lt;' trims to empty, and then no Gender field
        /// is added.
        /// </summary>
        private void Gender()
        {
            // Gender
            Match m = Regex.Match(_track2, @"^.{20}(?<gender>.{1}).*$");
            if (m.Success)
            {
                string gender = m.Groups["gender"].Value.Trim(new[] { '<' });
                if (!String.IsNullOrEmpty(gender))
                {
                    _fields.Add(MrzFields.Gender, gender);
                }
            }
        }

        private void DateOfBirth()
        {
            // Reads YYMMDD at offset 13. The match fails, and no field is added, if the next
            // character is '<'.
            Match m = Regex.Match(_track2, @"^.{13}(?<year>\d{2})(?<month>\d{2})(?<day>\d{2})(?<some_field1>[^<]{1}).*$");
            if (m.Success)
            {
                DateTime now = DateTime.Now;
                int year = int.Parse(m.Groups["year"].Value);
                string month = m.Groups["month"].Value;
                string day = m.Groups["day"].Value;
                // The year starts in the 1900s and moves to the 2000s only if that would make the
                // holder older than 100. For example, "05" gives 1905, which is over 100 years
                // back, so it becomes 2005.
                int birthYear = 1900 + year;
                if ((now.Year - birthYear) > 100)
                    birthYear = 2000 + year;

                // Adding an int to strings gives "YYYYMMDD" text.
                string result = birthYear + month + day;
                _fields.Add(MrzFields.DateOfBirth, result);
            }
        }

        private void DocumentCode()
        {
            // + Document code
            Match m = Regex.Match(_track2, @"^(?<documentcode>.{9})(?<filler_column>.).*$");
            if (m.Success)
            {
                // The first nine characters of track 2 form the document number, with '<' filler
                // trimmed.
                string documentCode = m.Groups["documentcode"].Value.Trim(new[] { '<' });
                string fillerColumn = m.Groups["filler_column"].Value;

                // A '<' in the tenth position means the number continues from offset 28.
                if (fillerColumn == "<")
                {
                    // The lazy group takes the shortest run of non-'<' characters that is followed
                    // by one character and then a '<'. That character before the '<' is dropped,
                    // so "AB3<" adds "AB".
                    m = Regex.Match(_track2, @"^.{28}(?<documentpartcode>[^<]*?).<.*$");
                    if (m.Success)
                    {
                        string documentPartCode = m.Groups["documentpartcode"].Value.Trim(new[] { '<' });
                        fillerColumn = m.Groups["filler_column"].Value;
                        documentCode += documentPartCode;
                    }
                }

                _fields.Add(MrzFields.DocumentNumber, documentCode);
            }
        }

        private void CountryCode()
        {
            // Country Code
            Match m = Regex.Match(_track1, @"^..(?<countrycode>...).*$");
            if (m.Success)
            {
                // The country code is characters 3 to 5 of track 1, with '<' turned into spaces.
                string countryCode = m.Groups["countrycode"].Value.Replace("<", " ");
                _fields.Add(MrzFields.CountryCode, countryCode);
            }
        }

        private void DocumentType()
        {
            // This needs at least two characters. The type and the following character are stored
            // together, so "P<" keeps its '<'.
            Match m = Regex.Match(_track1, @"^(?<doctype>.)(?<filler>.).*$");
            if (m.Success)
            {
                string documentType = m.Groups["doctype"].Value;
                string filler = m.Groups["filler"].Value;

                _fields.Add(MrzFields.DocumentType, documentType + filler);
            }
            else
            {
                // DocumentType runs first, so throwing here stops every other extractor, and Parse
                // returns null.
                throw new ParserException("input value is wrong");
            }
        }
    }
}
