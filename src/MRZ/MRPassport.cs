/*
 * Reads a two-line passport machine-readable zone and turns it into identity fields. Parse splits
 * the scanned text into tracks and stores the first two. It then runs a fixed series of regex
 * extractors, each reading a set character offset and adding an entry to the shared _fields
 * collection. ParseDocumentType runs first and throws when the first line does not start with 'P'.
 * That exception, like any other, is logged and makes Parse return null, as do invalid characters
 * or fewer than two tracks.
 */
using SELVARIA.aamva_parser;
using System;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Linq;

namespace SELVARIA.MRZ
{
    [MrzParser("Machine Readable Passport", Priority = 1, Guid = "{1BB011C0-B872-46D7-927F-CC04E55A77CA}")]
    internal class MRPassport : MRBase
    {

        protected string _track1;

        protected string _track2;

        public override ParserResult Parse(string normalizedText, string scannedText)
        {
            try
            {
                string[] tracks = SplitTracks(scannedText);
                if (!CharactersValidator.IsValid(tracks))
                {
                    return null;
                }
                if (tracks.Length < 2)
                {
                    return null;
                }
                _track1 = tracks[0];
                _track2 = tracks[1];
                _fields.Add(MrzFields.CardType, "Passport");
                ParseDocumentType();
                ParseCountryCode();
                ParseNameAndSurname();
                ParseDocumentNumber();
                ParseBirthdate();
                ParseGender();
                ParseExpirationDate();
                ParseNationality();
                IdentityCardPresenter res = new IdentityCardPresenter(_fields);
                return new ParserResult(res, _fields.Keys.ToArray(), new string[0]);
            }
            catch (Exception ex)
            {
                Error(Debug.IndentLevel, ex);
                return null;
            }
        }

        private void ParseNameAndSurname()
        {
            // Example: 'P<UTOERIKSSON<<ANNA<MARIA<<<' skips 'P<UTO', then gives surname ERIKSSON,
            // first name ANNA and middle name MARIA; '<' filler inside the surname and middle name
            // becomes a space.
            Match m = Regex.Match(_track1, "P.{4}(.*?)<<(.*?)<([^<].*?)<*$");
            if (m.Success)
            {
                string surname = m.Groups[1].Value.Replace("<", " ");
                string name = m.Groups[2].Value;
                string middleName = m.Groups[3].Value.Trim('<').Replace("<", " ");
                _fields.Add(MrzFields.LastName, surname);
                _fields.Add(MrzFields.FirstName, name);
                _fields.Add(MrzFields.MiddleName, middleName);
                return;
            }
            // Fallback for when no middle name follows a single '<'; this pattern has no third
            // group, so Groups[3].Value is the empty string and MiddleName is stored empty.
            m = Regex.Match(_track1, "P.{4}(.*?)<<(.*?)<*$");
            if (m.Success)
            {
                string surname = m.Groups[1].Value.Replace("<", " ");
                string name = m.Groups[2].Value;
                string middleName = m.Groups[3].Value.Trim('<').Replace("<", " ");
                _fields.Add(MrzFields.LastName, surname);
                _fields.Add(MrzFields.FirstName, name);
                _fields.Add(MrzFields.MiddleName, middleName);
            }
        }

        private void ParseNationality()
        {
            // Takes the characters at offsets 10 to 12 of the second line, turning '<' filler into
            // spaces.
            Match m = Regex.Match(_track2, "^.{10}([a-zA-Z<]{3})");
            if (m.Success)
            {
                string nationality = m.Groups[1].Value.Replace("<", " ");
                _fields.Add(MrzFields.Nationality, nationality);
            }

        }

        private void ParseExpirationDate()
        {
            {
                Match m = Regex.Match(_track2, "^.{21}((\\d{2})(\\d{2})(\\d{2}))");
                if (m.Success)
                {
                    string year = m.Groups[2].Value;
                    string month = m.Groups[3].Value;
                    string day = m.Groups[4].Value;
                    // The two-digit year is always placed in the 2000s.
                    string date = "20" + year + month + day;
                    _fields.Add(MrzFields.ExpirationDate, date);
                }
            }
        }

        private void ParseBirthdate()
        {
            Match m = Regex.Match(_track2, "^.{13}((\\d{2})(\\d{2})(\\d{2}))");
            if (m.Success)
            {
                string year = m.Groups[2].Value;
                string month = m.Groups[3].Value;
                string day = m.Groups[4].Value;
                // Birth years default to the 1900s; for example '05' gives 1905, and when that
                // lies more than 100 years before the current year it becomes 2005. Month and day
                // are copied without checks.
                int birthYear = 1900 + int.Parse(year);
                if (DateTime.Now.Year - birthYear > 100)
                {
                    birthYear = 2000 + int.Parse(year);
                }
                string date = Convert.ToString(birthYear) + month + day;
                _fields.Add(MrzFields.DateOfBirth, date);
            }
        }
        private void ParseGender()
        {
            // Both the sex character and the character after it are optional, so the match
            // succeeds on any line of at least 20 characters; group 1 may hold both characters,
            // and if it is empty after trimming '<', no field is added.
            Match m = Regex.Match(_track2, "^.{20}(([mfMF1234])?([tne<])?)");
            if (m.Success)
            {
                string gender = m.Groups[1].Value.Trim('<');
                if (!string.IsNullOrEmpty(gender))
                {
                    _fields.Add(MrzFields.Gender, gender);
                }
            }
        }

        private void ParseDocumentNumber()
        {
            {
                Match m = Regex.Match(_track2, "^(.{9})([\\d<])(.*)$");
                if (m.Success)
                {
                    string number = m.Groups[1].Value.Trim('<');
                    string checkSum = m.Groups[2].Value;
                    // A '<' in the check-digit position means the number runs past nine
                    // characters, so nine more characters, taken from offset 8 of the first line,
                    // are appended.
                    if (checkSum == "<")
                    {
                        //Попытка заполнить номер паспорта из первого трека, если он там есть
                        m = Regex.Match(_track1, "P.{7}(.{9})\\d.*");
                        if (m.Success)
                        {
                            string number2 = m.Groups[1].Value.Trim('<');
                            checkSum = m.Groups[2].Value;
                            number += number2;
                        }
                    }

                    _fields.Add(MrzFields.DocumentNumber, number);

                }
            }
        }

        private void ParseCountryCode()
        {
            Match m = Regex.Match(_track1, "^P.([a-zA-Z<]{3})");
            if (m.Success)
            {
                string countryCode = m.Groups[1].Value.Replace("<", " ");
                _fields.Add(MrzFields.CountryCode, countryCode);
            }
        }

        private void ParseDocumentType()
        {
            // The character after 'P' and the three-letter code are stored as read, with '<' kept,
            // unlike in ParseCountryCode.
            Match m = Regex.Match(_track1, "^P(<|.)([a-zA-Z<]{3})");
            if (m.Success)
            {
                string type = m.Groups[1].Value;
                string countryCode = m.Groups[2].Value;
                _fields.Add(MrzFields.DocumentType, type + countryCode);
            }
            else
            {
                throw new ParserException("Document type not found");
            }
        }
    }
}
