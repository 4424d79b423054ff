/*
 * Reads a three-track magnetic stripe whose tracks are separated by control characters. It splits
 * on those characters, discards junk pieces, validates the raw track 2 and track 1, then rebuilds
 * track 2 and runs the shared field parsers. Any rejection or exception returns null.
 */
namespace SELVARIA.MagneticStripe
{
    using System;
    using System.CodeDom;
    using System.Diagnostics;
    using System.Text.RegularExpressions;
    using System.Linq;

    using aamva_parser;

    [MagneticStripeParser("AAMVA DL/ID 2000 AR", Priority = 2, Guid = "{A502641B-34A5-46BF-BC71-B55E81450069}")]
    internal sealed class AamvaStripe018_3T : AamvaStipeBase, IParser
    {
        #region Implementation of IParser

        public ParserResult Parse(string source, string scannedText)
        {
            Init();

            try
            {
                var segments = Regex.Split(source, @"\p{Cc}+");

                var res = segments
                    .Where(seg => seg.Length > 1)//remove empty segs
                    .Where(seg => !String.IsNullOrEmpty(seg.Replace("\u0002", "").Replace("\r", "").Trim()))//seem to be some junk with a length of 2, ahh really?
                    .Select(seg => seg.Trim(' ', '\"'))
                    .ToArray();

                if (!ValidateFormat(res))
                {
                    return null;
                }

                // Tracks are assigned only after validation, because ValidateFormat works on the
                // raw pieces.
                _track1 = res[0];
                // Dropping the first two characters and prefixing ';' leaves ';' followed directly
                // by the IIN.
                _track2 = ';' + res[1].Substring(2);
                _track3 = res[2];

                ParseLicenseNumber();
                ParseName();
                ParseGender();
                ParseAddress();
                ParseBirthdate();
                ParseJurisdictionCode();
                ParseCity();
                ParsePostalCode();
                ParseIIN();
                ParseExpirationDate();
                ParseEndorsements();
                ParseClass();
                ParseRestrictions();
                ParseHeight();
                ParseWeight();
                ParseEyeColor();
                ParseHairColor();

                return CreateResult();
            }
            catch (Exception e)
            {
                Error(Debug.IndentLevel, e);
                return null;
            }
        }

        #endregion

        /// <summary>
        /// Track 2 is checked before it is rebuilt, so the IIN must sit at index 2, after ';' and
        /// one other character. The minimum length of 5 keeps Substring(2, 3) in range. Track 1
        /// must start with '%' and contain a '^'.
        /// </summary>
        protected override bool ValidateFormat(string[] segments)
        {
            Match track01Match;

            // track2
            if (
                segments.Length < 3 ||
                segments[1].Length < 5 ||
                segments[1][0] != ';' ||
                segments[1][2] != '6' ||
                segments[1].Substring(2, 3) != IIN) {
                return false;
            }

            // track1
            track01Match = Regex.Match(segments[0], "^%.*\\^.*$");

            if (!track01Match.Success)
            {
                return false;
            }

            track01Match = Regex.Match(segments[0], "^;.*\\?$");

            if (track01Match.Success)
            {
                return false;
            }

            return true;
        }
    }
}
