/*
 * Parses a two-track magnetic stripe string. A regex extracts track 1, between '%' and '?', and
 * track 2, starting with ';'. ValidateFormat then checks both tracks, and the inherited Parse
 * helpers fill fields before CreateResult builds the output. A regex mismatch, a validation
 * failure or any exception yields null.
 */
using System;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace SELVARIA.MagneticStripe
{
    [MagneticStripeParser("AAMVA DL/ID 2000", Priority = 2, Guid="{225176B4-75D0-4bcf-A374-3B49F02C94D8}")]
    sealed internal class AamvaStripe01_1T : AamvaStipeBase, IParser
    {
        public ParserResult Parse(string data, string scannedText)
        {
            Init();

            try
            {
                // Both groups are greedy, so track 1 ends at the last '?' that is followed by
                // optional whitespace, a ';' and a later '?'. Group 2 keeps the ';' but not the
                // final '?'.
                Match m = Regex.Match(data, @"^%(.*)\?\s*(;.*)\?", RegexOptions.Compiled);
                if (m.Success)
                {
                    _track1 = m.Groups[1].Value;
                    _track2 = m.Groups[2].Value;
                }
                else
                    return null;
                if (!ValidateFormat(new string[] { _track1, _track2 }))
                    return null;
                ParseLicenseNumber();
                ParseName();
                ParseAddress();
                ParseBirthdate();
                ParseJurisdictionCode();
                ParseCity();
                ParseIIN();
                ParseExpirationDate();
                return CreateResult();
            }
            catch (Exception e)
            {
                Error(Debug.IndentLevel, e);
                return null;
            }
        }
        protected override bool ValidateFormat(string[] tracks)
        {
            Match m;
            // Track 2 must begin with ";6", and its characters 1–3, which include that '6', must
            // equal IIN.
            if (tracks[1][0] != ';')
                return false;
            if (tracks[1][1] != '6')
                return false;
            if (tracks[1].Substring(1, 3) != IIN)
                return false;

            // Track 1 must contain a '/' separated segment; a match where '/' is immediately
            // followed by '^' is rejected below.
            m = Regex.Match(tracks[0], @"([^B]|.B(?>(?>\d{6}|\d{8})))/{1,2}[^/]+");
            if (!m.Success)
                return false;
            m = Regex.Match(tracks[0], @"([^B]|.B(?>(?>\d{6}|\d{8})))/\^[^/]+");
            if (m.Success)
                return false;
            return true;
        }

    }
}
