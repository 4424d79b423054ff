/*
 * Extracts name, birth date, license number and city from the reader-zone text of a Mexico
 * document using regular expressions. Parse drives a chain of FuncT steps, each of which adds to
 * _fields and returns the next step. The steps run as name and birthdate, then city and license,
 * then a fixed country and document type, and the chain ends when a step returns null. Name
 * splitting tries nameSplitters in order and keeps the first success. _fields belongs to the
 * instance and Parse does not clear it. Any exception, including a duplicate key on Add, makes
 * Parse return null.
 */
using SELVARIA.aamva_parser;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace SELVARIA.CountrySpecial.MEX
{
    [CountrySpecialParser("Mexico", Priority = 1, Guid = "{D8116F01-B3D2-463A-B5E1-85EED5B12502}", CountryCode = "MEX")]
    class Matricula_1 : IParser
    {
        /// <summary>
        /// Outcome of one name splitter; the name parts are meaningful only when Success is true.
        /// </summary>
        protected class Result
        {
            public string FirstName { get; set; }
            public string MiddleName { get; set; }
            public string LastName { get; set; }
            public bool Success { get; set; }
        }

        protected Dictionary<string, string> _fields = new Dictionary<string, string>();

        /// <summary>
        /// Splitters run in list order: spaced particle names first, then names ending in an M or H
        /// token, then one or two plain words.
        /// </summary>
        private static readonly List<Func<string, Result>> nameSplitters = new List<Func<string, Result>>()
        {
            (e) =>
            {
                // Matches, ignoring case, a name containing DE, DEL, LA or LAS with spaces around
                // it. For "JUAN CARLOS PEREZ DE LA ROSA", group 4 is " DE ", and the split gives
                // "JUAN CARLOS PEREZ" and "LA ROSA".
                var match = Regex.Match(e, @"(^((?:(?!\s(DE|DEL|LA|LAS)\s).)+)(\s(DE|DEL|LA|LAS)\s)+((?!.+\s(DE|DEL|LA|LAS)\s).+$))", RegexOptions.Compiled | RegexOptions.IgnoreCase);
                var ds = match.Groups[4].Value;
                if (!match.Success)
                    return new Result { Success = false };
                var repl = ds.Replace(" ", @"\s");
                var parts = Regex.Split(e, repl);
                if (parts.Length > 1)
                    ds = ds + parts[1];
                var firstPhrase = Regex.Split(parts[0], @"\s");
                // Words after the second word of the part before the particle move into the last
                // name. The example therefore yields first "JUAN", middle "CARLOS" and last "PEREZ
                // DE LA ROSA".
                if (firstPhrase.Length > 2)
                    ds = string.Join(" ", firstPhrase, 2, firstPhrase.Length - 2) + " " + ds.Trim();

                var lastNames = ds;
                var middleName = firstPhrase.Length > 1 ? firstPhrase[1] : string.Empty;
                var firstName = firstPhrase[0];

                return new Result { FirstName = firstName, LastName = lastNames, MiddleName = middleName, Success = true };
            },

             (e) =>
             {
                 // Matching is case-sensitive and needs a final M or H token. Groups 2, 4 and 7
                 // give the first, middle and last name, so a matched particle is left out of the
                 // last name.
                 var match = Regex.Match(e, @"^((\w+)\s((\w+)(\s(DE|DEL|LA|LAS)?\s)?(\w+))\s(M|H))$", RegexOptions.Compiled);
                 if (match.Success)
                     return new Result
                     {
                         FirstName = match.Groups[2].Value,
                         MiddleName = match.Groups[4].Value,
                         LastName = match.Groups[7].Value,
                         Success = true
                     };

                 return new Result { Success = false };
             },

             (e) =>
             {
                 // Takes one or two words: the first becomes the first name, and the second
                 // becomes the last name, or an empty string when absent. MiddleName stays null
                 // and SplitName stores it as empty.
                 var match_names = Regex.Match(e, @"^((\w+)((\s)(\w+))?)$", RegexOptions.Compiled);

                 if (match_names.Success)
                     return new Result
                     {
                         FirstName = match_names.Groups[2].Value,
                         LastName = match_names.Groups[5].Value,
                         Success = true
                     };

                 return new Result { Success = false };
             }
        };

        public Matricula_1()
        { }

        private void SplitName(string name)
        {
            // Select is lazy, so with the break below only splitters up to the first success run.
            // If none succeeds, no name parts are added.
            var matches = nameSplitters.Select(fn => fn.Invoke(name)).Where(e => e.Success);
            foreach (var m in matches)
            {
                _fields.Add(AamvaFields.LastName, m.LastName);
                _fields.Add(AamvaFields.FirstName, m.FirstName);
                _fields.Add(AamvaFields.MiddleName, m.MiddleName ?? string.Empty);
                break;
            }
        }

        /// <summary>
        /// Each step returns the next step to run, or null to end the chain that Parse drives.
        /// </summary>
        private delegate FuncT FuncT(string readerZone);

        private FuncT ParseNameAndBirthdate(string readerZone)
        {
            // Reads eight digits as month, day and four-digit year, followed by up to three words
            // that end the text as the name. "03151985 JUAN PEREZ" stores Name "JUAN PEREZ" and
            // Birthdate "03151985". Without a match the chain stops, so no country fields are
            // added.
            var match = Regex.Match(readerZone, @"(\d{2})(\d{2})(\d{4})(\s)?(((\w+)\s)?((\w+)\s)?((\w+)$))");
            if (!match.Success)
                return null;

            var name = match.Groups[5].Value;
            _fields.Add(AamvaFields.Name, name);
            SplitName(name);

            var dd = AddZeroIfNeed(match.Groups[2].Value);
            var mm = match.Groups[1].Value;
            var yyyy = match.Groups[3].Value;
            _fields.Add(AamvaFields.Birthdate, mm + dd + yyyy);

            return ParseCityAndLicense;
        }

        FuncT ParseCityAndLicense(string readerZone)
        {
            // Looks for a standalone M or R, a word taken as the license number, then CDMX
            // followed by uppercase letters. " M A123 CDMXABC" stores license "A123" and city
            // "CDMX". When nothing matches, no fields are added but the chain continues.
            var match = Regex.Match(readerZone, @"\s(M|R)\s+(\w+)\s+(CDMX)[A-Z]+");
            if (match.Success)
            {
                _fields.Add(AamvaFields.MailingCity, match.Groups[3].Value);
                _fields.Add(AamvaFields.LicenseNumber, match.Groups[2].Value);
            }

            return SetCountry;
        }

        /// <summary>
        /// Prefixes a zero to any string that is not exactly two characters long, so "5" becomes
        /// "05".
        /// </summary>
        string AddZeroIfNeed(string str)
        {
            if (str.Length != 2)
                return "0" + str;
            return str;
        }

        /// <summary>
        /// The last step: it adds a fixed country and document type, then returns null to stop the
        /// chain.
        /// </summary>
        FuncT SetCountry(string readerZone)
        {
            _fields.Add(AamvaFields.Country, "MEX");
            _fields.Add(AamvaFields.DocumentType, "DL");

            return null;
        }

        public ParserResult Parse(string normalizedText, string readerZone)
        {
            try
            {
                FuncT fn = ParseNameAndBirthdate;

                // The do-while runs the first step unconditionally and stops once a step returns
                // null.
                do
                {
                    fn = fn(readerZone);
                }
                while (fn != null);

                var presenter = new IdentityCardPresenter(_fields);
                // This parser reports no failed field names.
                return new ParserResult(presenter, _fields.Keys.ToArray(), new string[0]);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
