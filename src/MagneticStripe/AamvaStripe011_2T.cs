/*
 * Parses a two-track AAMVA magnetic stripe. A regex splits the raw text into tracks, and format
 * checks run on them. Fixed-order Parse* steps then fill shared base-class state, which
 * CreateResult turns into the result. Any failure returns null.
 */
using System;
using System.Text.RegularExpressions;

namespace SELVARIA.MagneticStripe
{
    [MagneticStripeParser("AAMVA DL/ID 2000", Priority = 2, Guid = "{008D85A7-EA17-4AC5-9D0C-96F12557AB5D}")]
    internal sealed class AamvaStripe011_2T : AamvaStipeBase, IParser
    {
        public ParserResult Parse(string source, string scannedText)
        {
            Init();
            try
            {
                // Group 1 is the text between '%' and the first '?', and group 2 is the text after
                // it up to the next '?'. Up to two CR/LF characters may follow each '?'.
                Match res = Regex.Match(source, @"%(.*)\?[\r\n]{0,2}(.*)\?[\r\n]{0,2}", RegexOptions.Compiled);
                if (res.Success)
                {
                    _track1 = res.Groups[1].Value;
                    _track2 = res.Groups[2].Value;
                }
                else return null;
                if (!ValidateFormat(new[] { _track1, _track2 })) return null;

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
            catch (Exception ex)
            {
                // An empty track 2 makes the index checks throw, and this catch turns that into
                // null.
                Error(System.Diagnostics.Debug.IndentLevel, ex);
                return null;
            }
        }

        protected override bool ValidateFormat(string[] tracks)
        {
            // Track 2 must begin with ';' followed by '6', and its characters 1 to 3 must equal
            // IIN.
            if (tracks[1][0] != ';') return false;
            if (tracks[1][1] != '6') return false;
            if (tracks[1].Substring(1, 3) != IIN) return false;

            // This succeeds when some character is followed by at least one character other than
            // '^'.
            var matches = Regex.Match(tracks[0], @".[^\^^]+");

            if (!matches.Success) return false;

            // The check rejects track 1 when two carets enclose exactly two characters, for
            // example "X^AB^", which matches.
            matches = Regex.Match(tracks[0], @".\^.{2}\^");

            if (matches.Success) return false;
            return true;
        }
    }
}
