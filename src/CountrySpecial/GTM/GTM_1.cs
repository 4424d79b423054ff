/*
 * Parses Guatemalan license text with a chain of step functions. Each step matches one regex
 * against the text left by the previous step, adds one field and returns a lambda for the next
 * step. That lambda ignores its argument and uses the captured remainder instead. The fixed order
 * is Start, FirstName, MiddleName, LastName, Birthdate, ExpirationDate, LicenseNumber, then
 * Country. A failed match returns null and stops the chain quietly, keeping the fields found so
 * far.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using SELVARIA;
using SELVARIA.CountrySpecial;
using DLPLibCE.Properties;

namespace SELVARIA.CountrySpecial.GTM
{
    [CountrySpecialParser("Guatemala", Priority = 1, Guid = "{7F5356D8-0AEB-40FA-AD73-9916337A21B1}", CountryCode = "GTM")]
    partial class GTM_1 : IParser
    {
        /// <summary>
        /// Created only in the constructor, so a second Parse on the same instance hits duplicate
        /// keys in Add and returns null.
        /// </summary>
        protected Dictionary<string, string> _fields;

        public GTM_1()
        {
            _fields = new Dictionary<string, string>();
        }

        private FuncT Start(string line)
        {
            // With (?s) the greedy Line group runs to the end of the text, so any non-null string
            // matches and only leading whitespace is dropped.
            Match m = Regex.Match(line, @"(?s)^\s*(?<Line>.*)\s*$");
            if (!m.Success)
                return null;
            string nextLine = m.Groups["Line"].Value;
            return s => FirstName(nextLine);
        }

        private FuncT LicenseNumber(string line)
        {
            // The text must start with one or more zeros followed by "DL-". Without (?s),
            // everything after "DL-" must sit on one line.
            Match m = Regex.Match(line, @"^\s*0+DL-(?<License>.*)\s*$");
            if (!m.Success)
                return null;
            string license = m.Groups["License"].Value;
            // The pattern has no Line group, so this is empty; Country ignores its argument
            // anyway.
            string nextLine = m.Groups["Line"].Value;
            _fields.Add(AamvaFields.LicenseNumber, license);
            return s => Country(nextLine);
        }

        private FuncT ExpirationDate(string rawStr)
        {
            // The pattern is unanchored, so it takes the first month.day.year date in the
            // remaining text, for example ".07.15.2030" becomes "20300715".
            Match m = Regex.Match(rawStr, @"\.(?<month>\d{2})\.(?<day>\d{2})\.(?<year>\d{4})(?<Line>[\s\S]*)");
            if (!m.Success)
                return null;
            string year = m.Groups["year"].Value;
            string month = AddZeroIfNeed(m.Groups["month"].Value);
            string day = AddZeroIfNeed(m.Groups["day"].Value);           
            _fields.Add(AamvaFields.ExpirationDate, year + month + day);
            string nextLine = m.Groups["Line"].Value;
            return s => LicenseNumber(nextLine);
        }

        private FuncT FirstName(string line)
        {
            // The text needs a leading "1", optionally followed by a space or hyphen. The greedy
            // name runs to the last word boundary on that line, so "1-JUAN CARLOS" gives "JUAN
            // CARLOS".
            Match m = Regex.Match(line, @"^\s*(?:1[\s-]?)(?<FirstName>.*\b)\s*(?<Line>[\s\S]*)");
            if (!m.Success)
                return null;
            string firstName = m.Groups["FirstName"].Value;
            _fields.Add(AamvaFields.FirstName, firstName); 
            string nextLine = m.Groups["Line"].Value;
            return s => MiddleName(nextLine);
        }

        private FuncT MiddleName(string line)
        {
            Match m = Regex.Match(line, @"^\s*(?:2[\s-])?(?<MiddleName>.*\b)\s*(?<Line>[\s\S]*)");
            if (!m.Success)
                return null;
            string middlename = m.Groups["MiddleName"].Value;
            middlename = Regex.Replace(middlename, @"^(-|\s)*", "", RegexOptions.IgnoreCase);
            _fields.Add(AamvaFields.MiddleName, middlename);
            string nextLine = m.Groups["Line"].Value;
            return s => LastName(nextLine);
        }

        private FuncT LastName(string line)
        {
            // A leading "3" is required, matched case-insensitively.
            Match m = Regex.Match(line, @"^\s*(?:3[\s-]?)(?<LastName>.*\b)\s*(?<Line>[\s\S]*)", RegexOptions.IgnoreCase);
            if (!m.Success)
                return null;
            string lastname = m.Groups["LastName"].Value;
            lastname = lastname.Replace("(-|\\s)*$", string.Empty).Trim();
            _fields.Add(AamvaFields.LastName, lastname);
            string nextLine = m.Groups["Line"].Value;
            return s => Birthdate(nextLine);
        }

        private FuncT Birthdate(string rawStr)
        {
            Match m = Regex.Match(rawStr, @"\.(?<month>\d{2})\.(?<day>\d{2})\.(?<year>\d{4})(?<Line>[\s\S]*)");
            if (!m.Success)
                return null;
            string year = m.Groups["year"].Value;
            string month = AddZeroIfNeed(m.Groups["month"].Value);
            string day = AddZeroIfNeed(m.Groups["day"].Value);
            _fields.Add(AamvaFields.Birthdate, year + month + day);
            string nextLine = m.Groups["Line"].Value;
            // Birthdate takes the first date, and ExpirationDate searches only the text after it.
            return s => ExpirationDate(nextLine);
        }

        /// <summary>
        /// Any length other than two gets one leading zero, so "7" becomes "07" and "123" becomes
        /// "0123". The date groups always capture exactly two digits, so those calls return them
        /// unchanged.
        /// </summary>
        private string AddZeroIfNeed(string v)
        {
            if (v.Length != 2)
                return "0" + v;
            else
                return v;
        }

        private FuncT Country(string v)
        {
            // Adds fixed country and IIN values, and returning null ends the loop in Parse.
            _fields.Add(AamvaFields.Country, "GTM");
            _fields.Add("IIN", "636010");
            return null;
        }

        public ParserResult Parse(string source, string scannedText)
        {
            try
            {
                // Each step's return value becomes the next step, and the loop stops at the first
                // null. Only Start reads the source passed in.
                for (var sm = new FuncT(Start); sm != null; sm = sm(source)) ;
                var pres = new IdentityCardPresenter(_fields);
                return new ParserResult(pres, _fields.Keys.ToArray(), new string[] { });
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
