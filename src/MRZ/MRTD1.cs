/*
 * Reads a three-line travel-document machine-readable zone into named fields. Parse splits the
 * scanned text into tracks. It returns null when CharactersValidator rejects them or fewer than
 * three remain. Otherwise it keeps the first three in the track fields and runs the field parsers
 * in a fixed order, each adding to the shared _fields collection. The result pairs an
 * IdentityCardPresenter over _fields with the list of keys found; any exception is logged and
 * gives null.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using SELVARIA.aamva_parser;

namespace SELVARIA.MRZ
{
    [MrzParser("Travel Document MRtd1", Priority = 1, Guid = "{8E4E5D76-B09B-4188-A4AD-AFED449B0721}")]
    class MRTD1 : MRBase
    {
        /// <summary>
        /// Parse sets these before any field parser runs, and every Parse* method reads them, so
        /// the parsers depend on that order.
        /// </summary>
        protected string _track1;
        protected string _track2;
        protected string _track3;
        public override ParserResult Parse(string normalizedText, string scannedText)
        {
            try
            {
                var tracks = SplitTracks(scannedText);
                // Characters are checked before the track count, and either failure returns null
                // before any field is read.
                if (!CharactersValidator.IsValid(tracks))
                    return null;
                if (tracks.Length < 3)
                    return null;
                _fields.Add(MrzFields.CardType, "Travel Document");

                _track1 = tracks[0];
                _track2 = tracks[1];
                _track3 = tracks[2];

                // ParseDocumentTypeCode throws when track 1 has fewer than two characters, and the
                // catch below turns that into a null result.
                ParseDocumentTypeCode();
                ParseIssuingState();
                ParseDocumentNumber();
                ParseDateOfBirth();
                ParseGender();
                ParseExpiration();
                ParseNationality();
                ParseFullName();

                var presenter = new IdentityCardPresenter(_fields);

                // The key list holds every field added to _fields; the second array is always
                // empty here.
                return new ParserResult(presenter, _fields.Keys.ToArray(), new string[0]);
            }
            catch (Exception exception)
            {
                Error(Debug.IndentLevel, exception);
                return null;
            }
        }

        protected void ParseFullName()
        {
            // When RemainingValidationsIgnored is set, the name, both dates and the document
            // number are skipped, but type, country, gender and nationality are still read.
            if (RemainingValidationsIgnored)
                return;
            
            // Example: SMITH<<JOHN<PAUL gives last SMITH, first JOHN and middle PAUL; the lazy
            // first-name group leaves the last '<'-separated word to the middle group.
            var m = Regex.Match(_track3, "^<*(?<last>[A-Z]+(<[A-Z]+)*)<<(?<first>[A-Z]+(<[A-Z]+)*?)(<(?<middle>[A-Z]*?))?$");
            if (m.Success)
            {
                string last = m.Groups["last"].Value.Replace(AamvaFields.Filler, MrzFields.Filler);
                string first = m.Groups["first"].Value.Replace(AamvaFields.Filler, MrzFields.Filler);
                string middle = m.Groups["middle"].Value;

                _fields.Add(MrzFields.LastName, last);
                _fields.Add(MrzFields.FirstName, first);
                _fields.Add(MrzFields.MiddleName, middle);

                // Returning here keeps the second pattern from adding the same names again.
                return;
            }

            // old format -TD1
            m = Regex.Match(_track3, "^<*(?<last>[A-Z]+(<[A-Z]+)*)<<(?<first>[A-Z]+(<[A-Z]+)*?)(<(?<middle>[A-Z]*?))?<*$");
            // The second pattern differs only in allowing trailing '<' padding: SMITH<<JOHN<<<
            // fails the first pattern but matches this one, giving first JOHN and an empty middle.
            if (m.Success)
            {
                string last = m.Groups["last"].Value.Replace(AamvaFields.Filler, MrzFields.Filler);
                string first = m.Groups["first"].Value.Replace(AamvaFields.Filler, MrzFields.Filler);
                string middle = m.Groups["middle"].Value;

                _fields.Add(MrzFields.LastName, last);
                _fields.Add(MrzFields.FirstName, first);
                _fields.Add(MrzFields.MiddleName, middle);
            }
        }

        protected void ParseNationality()
        {
            // Track 2 needs at least 18 characters; positions 15 to 17 (zero-based) are taken as
            // nationality with no check on their content.
            var m = Regex.Match(_track2, "^.{15}(?<nationality>.{3})");
            if (m.Success)
            {
                string nationality = m.Groups["nationality"].Value.Replace(AamvaFields.Filler, MrzFields.Filler);
                _fields.Add(MrzFields.Nationality, nationality);
            }
        }

        protected void ParseExpiration()
        {
            if (RemainingValidationsIgnored)
                return;

            // Positions 8 to 13 are read as yymmdd, and the century is fixed at 20, so 301231
            // becomes 20301231.
            var m = Regex.Match(_track2, @"^.{8}(?<yy>\d{2})(?<mm>\d{2})(?<dd>\d{2})");
            if (m.Success)
            {
                string yy =  "20" + m.Groups["yy"].Value;
                string mm = m.Groups["mm"].Value;
                string dd = m.Groups["dd"].Value;

                string date = yy+mm+dd;

                _fields.Add(MrzFields.ExpirationDate, date);
            }
        }

        protected void ParseGender()
        {
            // Only position 7 is read; a '<' there, or a track exactly seven characters long,
            // leaves the group empty, so no gender is stored.
            var m = Regex.Match(_track2, "^.{7}(?<gender>[^<]{0,1})");
            if (m.Success)
            {
                string gender = m.Groups["gender"].Value.Trim('<');

                if (!string.IsNullOrEmpty(gender))
                {
                    _fields.Add(MrzFields.Gender, gender);
                }
            }
        }

        protected void ParseDateOfBirth()
        {
            if (RemainingValidationsIgnored)
                return;

            var m = Regex.Match(_track2, "^(?<yy>\\d{2})(?<mm>\\d{2})(?<dd>\\d{2})");

            if(m.Success)
            {
                int yearDigits = int.Parse(m.Groups["yy"].Value);
                string month = m.Groups["mm"].Value;
                string day = m.Groups["dd"].Value;
                // The year starts in the 1900s and moves to the 2000s only if it would be more
                // than 100 years before the current year; yy 85 gives 1985 while that is within
                // 100 years.
                int year = 1900 + yearDigits;

                if (DateTime.Now.Year - year > 100)
                {
                    year = 2000 + yearDigits;
                }

                // The int year concatenated with the two-digit month and day gives an eight-digit
                // yyyymmdd string.
                string DOB = year + month + day;

                _fields.Add(MrzFields.DateOfBirth, DOB);
            }
        }

        protected void ParseIssuingState()
        {
            // Positions 2 to 4 of track 1 hold the issuing country code.
            var m = Regex.Match(_track1,"^.{2}(?<countrycode>.{3})");
            if (m.Success)
            {
                string issuingState = m.Groups["countrycode"].Value.Replace(AamvaFields.Filler, MrzFields.Filler);
                _fields.Add(MrzFields.CountryCode, issuingState);
            }
        }

        protected void ParseDocumentNumber()
        {
            if (RemainingValidationsIgnored)
                return;

            // Positions 5 to 13 are a nine-character number, and position 14 is its check
            // character; trailing '<' padding is trimmed from the number.
            var m = Regex.Match(_track1, "^.{5}(?<number>.{9})(?<check>.)");

            if(m.Success)
            {
                string documentNumber = m.Groups["number"].Value.Trim('<');
                string checkDigit = m.Groups["check"].Value;

                // When the check position holds the filler, the number continues from position 15.
                // The character just before the next '<' is taken as the check, and the text
                // before it is appended: ABC1< there appends ABC. With no '<' after it, only the
                // nine characters are kept.
                if (checkDigit == AamvaFields.Filler)
                {
                    m = Regex.Match(_track1, "^.{15}(?<sub>[^<]*?)(?<check>.)<");

                    if (m.Success)
                    {
                        string documentNumberPart = m.Groups["sub"].Value.Trim('<');
                        checkDigit = m.Groups["check"].Value;

                        documentNumber += documentNumberPart;
                    }
                }
                _fields.Add(MrzFields.DocumentNumber, documentNumber);
            }
        }


        protected void ParseDocumentTypeCode()
        {
            // The first two characters are joined into DocumentType; a shorter track 1 makes this
            // throw ParserException, so Parse returns null.
            var m = Regex.Match(_track1, "^(?<type>.)(?<subtype>.)");
            if (m.Success)
            {
                string t = m.Groups["type"].Value;

                string st = m.Groups["subtype"].Value;

                _fields.Add(MrzFields.DocumentType, t+st);
                return;
            }
            throw new ParserException("TD1: Failed parse document type code");
        }
    }
}
