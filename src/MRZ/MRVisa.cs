/*
 * Reads the two-line machine-readable zone of a visa into named identity fields. Parse splits and
 * character-checks the scanned text, keeps the first two lines as _track1 and _track2, and then
 * runs one regex step per field. Each step adds its field only when its pattern matches. The
 * document-type step runs first and throws when the first line does not start with V. That throw,
 * or any other exception, ends the parse with null, and the failed list returned is empty.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using SELVARIA.aamva_parser;

namespace SELVARIA.MRZ {
    [MrzParser("Machine Readable Passport", Priority = 1, Guid = "{277A8641-F69D-44B7-B028-96563DBFDBA4}")]
    internal class MRVisa : MRBase {
        protected string _track1;
        protected string _track2;

        public override ParserResult Parse(string normalizedText, string scannedText) {
            try {
                var tracks = SplitTracks(scannedText);
                if (!(CharactersValidator.IsValid(tracks)))
                    return null;

                if (tracks.Length < 2) { return null; }

                _track1 = tracks[0];
                _track2 = tracks[1];
                _fields.Add(Constants.NameOfFormat, Constants.NameOfFormatMachineReadableVisa);
                ProcessDocumentType();
                ProcessCountryCode();
                ProcessNames();
                ProcessDocumentNumber();
                ProcessDateOfBirth();
                ProcessGender();
                ProcessExpirationDate();
                ProcessNationality();
                var presenter = new IdentityCardPresenter(_fields);
                return new ParserResult(presenter, _fields.Keys.ToArray(), new string[] { });
            }
            catch (Exception ex) {
                Error(Debug.IndentLevel, ex);
                return null;
            }
        }

        private void ProcessNames() {
            // The first pattern needs trailing '<' filler after the names, and the second pattern
            // drops that need. For 'V<UTOANDERSON<<JOHN<PAUL<<<<' the groups give surname
            // 'ANDERSON', first name 'JOHN' and middle name 'PAUL'; inner '<' in compound names
            // become spaces.
            var match = Regex.Match(_track1, @"^V.([A-Z]{3})(?<surname>[A-Z<]+?)<<(?<firstName>[A-Z]+)<?(?<middleName>[A-Z<]*?)<+\s*$");
            if (match.Success) {
                var lastName = match.Groups["surname"].Value.Replace("<", " ");
                var firstName = match.Groups["firstName"].Value;
                var middleName = match.Groups["middleName"].Value.Trim('<').Replace("<", " ");
                _fields.Add(MrzFields.LastName, lastName);
                _fields.Add(MrzFields.FirstName, firstName);
                _fields.Add(MrzFields.MiddleName, middleName);
                return;
            }

            match = Regex.Match(_track1, @"^V.([A-Z]{3})(?<surname>[A-Z<]+?)<<(?<firstName>[A-Z]+)<?(?<middleName>[A-Z<]*)\s*$");
            if (match.Success) {
                var lastName = match.Groups["surname"].Value.Replace("<", " ");
                var firstName = match.Groups["firstName"].Value;
                var middleName = match.Groups["middleName"].Value.Trim('<').Replace("<", " ");
                _fields.Add(MrzFields.LastName, lastName);
                _fields.Add(MrzFields.FirstName, firstName);
                _fields.Add(MrzFields.MiddleName, middleName);
            }
        }

        private void ProcessNationality() {
            var match = Regex.Match(
                    _track2,
                    @"^.{10}(?<nationality>[A-Z<]{3})");
            if (match.Success) {
                var nationality = match.Groups["nationality"].Value.Replace(Constants.FillerSymbol, Constants.Space);
                _fields.Add(MrzFields.Nationality, nationality);
            }
        }

        private void ProcessExpirationDate() {
            // The YYMMDD expiry sits at characters 22 to 27, after the number, check digit,
            // nationality, birth date, its check digit and sex. Every year is put in the 2000s, so
            // '271231' gives '20271231'.
            var match = Regex.Match(_track2, @"^[A-Z0-9<]{9}[<\d][A-Z]{3}.{8}(?<year>\d{2})(?<month>\d{2})(?<day>\d{2}).*$");
            if (match.Success) {
                var exp_year = match.Groups["year"].Value;
                var exp_month = match.Groups["month"].Value;
                var exp_day = match.Groups["day"].Value;
                var date = "20" + exp_year + exp_month + exp_day;
                _fields.Add(MrzFields.ExpirationDate, date);
            }
        }

        private void ProcessGender() {
            var match = Regex.Match(_track2, @"^.{13}(?<birthdate>\d{6})\d(?<gender>[<MFXZ])");
            if (match.Success) {
                // A '<' sex code trims to empty, so no gender field is added for unspecified sex.
                var genderCode = match.Groups["gender"].Value.Trim('<');
                if (!string.IsNullOrEmpty(genderCode)) {
                    _fields.Add(MrzFields.Gender, genderCode);
                }
            }
        }

        private void ProcessDateOfBirth() {
            var match = Regex.Match(_track2, @"^.{13}(?<year>\d{2})(?<month>\d{2})(?<day>\d{2})\d[MFXZ<]");
            if (match.Success) {
                var yearDigits = int.Parse(match.Groups["year"].Value);
                var monthValue = match.Groups["month"].Value;
                var dayValue = match.Groups["day"].Value;
                // Two-digit years default to the 1900s and move to the 2000s when that would be
                // over 100 years ago: in 2024, '85' gives 1985 but '05' gives 2005. The result
                // depends on the current clock and is written as YYYYMMDD.
                var birthYear = 1900 + yearDigits;
                if (System.DateTime.Now.Year - birthYear > 100) {
                    birthYear = 2000 + yearDigits;
                }
                var birthdate = birthYear.ToString() + monthValue + dayValue;
                _fields.Add(MrzFields.DateOfBirth, birthdate);
            }
        }

        private void ProcessDocumentNumber() {
            var match = Regex.Match(
                    _track2,
                    @"^(?<document_number>[A-Z0-9<]{9})[<\d](?<nationality>[A-Z]{3})[\d<]{7}[MFXZ<](?<expired>\d{6})\d(?<personalNumber>[<A-Z0-9]{0,15})[<\d]\s*$");
            if (match.Success) {
                // The whole second line must fit the pattern, ending with a personal number of up
                // to 15 characters and a final check digit. Filler is trimmed, so 'X1234567<'
                // becomes 'X1234567'.
                var value = match.Groups["document_number"].Value.Trim('<');
                var nationality = match.Groups["nationality"].Value;
                if (nationality == Constants.FillerSymbol) {
                    match = Regex.Match(
                            _track1,
                            @"^P<[A-Z]{3}[A-Z<]+<<[A-Z<]+[a-z]{0,8}[0-9.]{1,8}(?<middleinitial>[.]{1,2})[<]{0,2}(?<personalNumber>[A-Z0-9<]{0,13}).*$");
                    if (match.Success) {
                        var personalMiddle = match.Groups["personalNumber"].Value.Trim('<');
                        nationality = match.Groups["nationality"].Value;
                        value += personalMiddle;
                    }
                }
                _fields.Add(MrzFields.DocumentNumber, value);
            }
        }


        private void ProcessCountryCode() {
            var match = Regex.Match(
                _track1,
                @"^V.(?<countryCode>[A-Z]{3})[A-Z<]+<<[A-Z<]+\s*$");
            if (match.Success) {
                var countryCode = match.Groups["countryCode"].Value.Replace(Constants.FillerSymbol, Constants.Space);
                _fields.Add(MrzFields.CountryCode, countryCode);
            }
        }

        private void ProcessDocumentType() {
            var match = Regex.Match(_track1,
                   @"^(?<doc_type>V)(?<doc_subtype>[A-Z<]).*$");
            if (match.Success) {
                var type1 = match.Groups["doc_type"].Value;
                var type2 = match.Groups["doc_subtype"].Value;
                // A line starting with 'VD' stores 'VD'; if nothing matches, the exception below
                // makes Parse return null.
                _fields.Add(MrzFields.DocumentType, type1 + type2);
                return;
            }
            throw new ParserException("Document type wasn't detected");
        }
    }
}
