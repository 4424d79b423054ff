/*
 * Parses a single-track stripe. The string must start with '%' followed by a digit and must not
 * match the "/^" pattern. Parse stores the input in rawData, which the helpers read, and Init must
 * run first because it replaces the fields and failure lists on each call. The licence number is
 * the text between '%' and the first '^'. The name runs from that '^' to the next '?', '/' or the
 * end. Country is always set to "AUS". Empty input or any other exception gives null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;

namespace SELVARIA.MagneticStripe
{
    [MagneticStripeParser("Australian DL", Priority = 1, Guid = "{3A00C27C-D864-4E57-B484-1F9CFA472619}", CountryCode = "AUS")]
    sealed internal class AustralianStripe01_1T : IParser
    {
        List<string> failed_fields;

        string rawData = string.Empty;
        Dictionary<string, string> fields;

        /// <summary>
        /// Only restores the Debug indent level; the exception itself is not recorded anywhere.
        /// </summary>
        static void Error(int level, Exception exception)
        {
            Debug.IndentLevel = level;
        }

        private void Init()
        {
            fields = new Dictionary<string, string>();
            failed_fields = new List<string>();
        }
        private void AddFailed(string name)
        {
            failed_fields.Add(name);
        }
        private bool ValidateFormat(string data)
        {
            // Indexing an empty string throws here, and Parse catches it and returns null.
            if (data[0] != '%')
                return false;
            if (!char.IsDigit(data[1]))
                return false;
            Match m = Regex.Match(data, @"([^B]|.B(?>(?>\d{6}|\d{8})))/\^[^/]+");
            if (m.Success)
                return false;
            return true;
        }
        private void ParseName()
        {
            // The lazy match stops at the first terminator: "%1234^NAME?" gives "NAME". A match
            // that trims to blank is recorded as a failure.
            Match match = Regex.Match(rawData, @"\^(.*?)(\?|\/|$)");
            if (match.Success)
            {
                string value = match.Groups[1].Value.Trim();
                if (!string.IsNullOrEmpty(value))
                {
                    fields.Add(AamvaFields.Name, value);
                    return;
                }
            }
            AddFailed(AamvaFields.Name);
        }
        private void ParseLicenseNumber()
        {
            // Anchored at the start, so "%1234^NAME?" gives "1234"; the '%' itself is excluded.
            Match match = Regex.Match(rawData, @"^%(.*?)\^");
            if (match.Success)
            {
                string value = match.Groups[1].Value.Trim();
                if (!string.IsNullOrEmpty(value))
                {
                    fields.Add(AamvaFields.LicenseNumber, value);
                    return;
                }
            }
            AddFailed(AamvaFields.LicenseNumber);
        }

        private ParserResult CreateResult()
        {
            IdentityCardPresenter card = new IdentityCardPresenter(fields);
            string[] fields1 = fields.Keys.ToArray();
            string[] failed_fields1 = failed_fields.ToArray();

            return new ParserResult(card, fields1, failed_fields1);
        }
        public ParserResult Parse(string data, string scannedText)
        {
            Init();
            
            try
            {
                rawData = data;
                if (!ValidateFormat(rawData))
                    return null;
                ParseLicenseNumber();
                ParseName();
                FillCountry();
                return CreateResult();
            }
            catch (Exception e)
            {
                Error(Debug.IndentLevel, e);
                return null;
            }
        }
        void FillCountry()
        {
            fields.Add(AamvaFields.Country, "AUS");
        }
    }
}
