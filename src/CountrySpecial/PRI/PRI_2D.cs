/*
 * Parses normalized Puerto Rico license text by chaining step methods, each matching one labelled
 * section with a regex, storing its value in _fields and returning a delegate that runs the next
 * step on the text left after the match. Parse calls delegates until one is null, so a failed
 * match ends the chain early but keeps the fields already gathered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace SELVARIA.CountrySpecial.PRI
{
    [CountrySpecialParser("Puerto Rico", Priority = 1, Guid = "{3514F605-395C-47AB-AC79-ABAB67E3DB0D}", CountryCode = "PRI")]
    partial class PRI_2D : IParser
    {
        protected Dictionary<string, string> _fields = new Dictionary<string, string>();

        /// <summary>
        /// Keys are the two-digit months "01" to "12"; any other month makes Expiration throw
        /// KeyNotFoundException, so Parse returns null.
        /// </summary>
        protected static readonly Dictionary<string, string> _months = 
            new Dictionary<string, string>
            {
                {"01", "AAA"},
                {"02", "BBB"},
                {"03", "CCC"},
                {"04", "DDD"},
                {"05", "EEE"},
                {"06", "FFF"},
                {"07", "GGG"},
                {"08", "HHH"},
                {"09", "III"},
                {"10", "JJJ"},
                {"11", "KKK"},
                {"12", "LLL"}
            };

        FuncT LicenseFormat(string line)
        {
            // [^\n]* can backtrack, so PDL may follow other text on the first line or begin the
            // second; group 1 keeps the trailing space, e.g. "PDL123456 X" gives "123456 ".
            Regex regex = new Regex(@"^[^\n]*\n?PDL([\S]+ )[^\n]*\n?([\s\S]*)");
            var match = regex.Match(line);
            if (!match.Success)
                return null;

            var licenseNumber = match.Groups[1].Value;
            var nextLine = match.Groups[2].Value;
            _fields.Add(AamvaFields.LicenseNumber, licenseNumber);

            return unused =>
            {
                return this.Expiration(nextLine);
            };
        }

        string ConvertYear(string val)
        {
            if (val.Length != 2)
                return "0" + val;
            else
                return val;
        }

        FuncT Expiration(string line)
        {
            // For "EXP : AB 15/03", group 1 is "AB", group 2 "15" and group 3 "03"; the slash
            // between digit pairs is optional.
            Regex regex = new Regex(@"EXP : ([A-Z]+)\s*(\d{2})/?(\d{2})\s*\n?([\s\S]*)"); 

            var match = regex.Match(line);
            if (!match.Success)
                return null;

            var value = match.Groups[2].Value;
            value = ConvertYear(value);
            var value1 = match.Groups[3].Value;
            var value2 = match.Groups[1].Value;
            var viewmonth = _months[value1.ToUpper()];
            // Stored as letters, month text, then the first digit pair: the example gives "AB" +
            // _months["03"] + "15".
            _fields.Add(AamvaFields.ExpirationDate, value2 + viewmonth + value);

            var nextLine = match.Groups[4].Value;
            return unused =>
            {
                return this.FirstName(nextLine);
            };
        }

        FuncT FirstName(string line)
        {
            // [^,]+ also spans line breaks, so the name runs to the first comma; without one it
            // takes all remaining text and the next step finds nothing.
            Regex regex = new Regex(@"NOMB\s?:([^,]+)\s*\n?([\s\S]*)");

            var match = regex.Match(line);
            if (!match.Success)
                return null;

            var value = match.Groups[1].Value;
            _fields.Add(AamvaFields.FirstName, value);

            var nextLine = match.Groups[2].Value;
            return unused =>
            {
                return this.MiddleName(nextLine);
            };
        }

        FuncT MiddleName(string line)
        {
            Regex regex = new Regex(@"APEL\s?:(.*)\s*\n?([\s\S]*)");

            var match = regex.Match(line);
            if (!match.Success)
                return null;

            var value = match.Groups[1].Value;
            // Anchored at both ends, so the value is cleared only when it is exactly SR, SR1, SR2
            // or JR, ignoring case.
            value = Regex.Replace(value, @"^(SR|SR2|SR1|JR)$", "", RegexOptions.IgnoreCase);
            _fields.Add(AamvaFields.MiddleName, value);

            var nextLine = match.Groups[2].Value;
            return unused =>
            {
                return this.LastName(nextLine);
            };
        }

        FuncT LastName(string line)
        {
            Regex regex;

            // The remainder must begin with a DL# line followed again by NOMB and APEL; the last
            // name is the text after that APEL colon.
            regex = new Regex(@"^DL#.*\s*NOMB\s?:.*\s*APEL\s?:(?<data>.*)\s*\n?([\s\S]*)", RegexOptions.IgnoreCase); 

            var match = regex.Match(line);
            if (!match.Success)
                return null;

            var value = match.Groups["data"].Value;
            // Backslashes become spaces, e.g. "DEL\RIO" yields "DEL RIO".
            value = Regex.Replace(value, @"^(SR|SR2|SR1|JR)$", "", RegexOptions.IgnoreCase).Replace("\\", " ").Trim();
            _fields.Add(AamvaFields.LastName, value);

            // .NET numbers unnamed groups before named ones, so the trailing remainder is group 1.
            var nextLine = match.Groups[1].Value;
            return unused =>
            {
                // Both FNAC lines must match in turn before Sex runs; otherwise the chain stops
                // before gender and country.
                return this.Birth(nextLine, birthLine =>
                {
                    return this.Birth(birthLine, this.Sex);
                });
            };
        }

        FuncT Birth(string line, FuncT next)
        {
            Regex regex = new Regex(@"FNAC([^\n]+)\s*\n?([\s\S]*)");
            var match = regex.Match(line);
            if (!match.Success)
                return null;

            var nextLine = match.Groups[2].Value;
            return unused =>
            {
                return next(nextLine);
            };
        }

        FuncT Sex(string line)
        {
            // Group 2 takes only the following line, because . stops at a line break.
            Regex regex = new Regex(@"SEXO:?(.*)\s*\n?(.*)");
            var match = regex.Match(line);
            if (!match.Success)
                return null;

            var value = match.Groups[1].Value;
            _fields.Add(AamvaFields.Gender, value);

            var nextLine = match.Groups[2].Value;
            return unused =>
            {
                return this.Country(nextLine);
            };
        }

        FuncT Country(string line)
        {
            // Adds the fixed country code and returns null, which ends the loop in Parse.
            _fields.Add(AamvaFields.Country, "PRI");
            return null;
        }

        public ParserResult Parse(string normalizedText, string scannedText)
        {
            try 
	        {
                for (var func = new FuncT(LicenseFormat); func != null; func = func(normalizedText))
                    ;

                var idCardPresenter = new IdentityCardPresenter(_fields);

                return new ParserResult(idCardPresenter, _fields.Keys.ToArray(), new string[] { });
	        }
	        catch (Exception)
	        {
                // Any exception, such as a duplicate key or an unknown month, discards the
                // gathered fields and yields null.
                return null;
	        }
        }
    }
}
