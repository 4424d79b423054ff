/*
 * Reads a three-track magnetic stripe delivered as one string and splits it into tracks with a
 * single regular expression. It then checks the track 2 prefix and the track 1 shape, runs the
 * shared field parsers and builds the result. A string that does not match, a rejected format or
 * any thrown exception all end in a null result.
 */
namespace SELVARIA.MagneticStripe
{
    using System;
    using System.CodeDom;
    using System.Diagnostics;
    using System.Text.RegularExpressions;

    using aamva_parser;

    [MagneticStripeParser("AAMVA DL/ID 2000 AR", Priority = 2, Guid = "{63D25EC2-A3E7-41FE-BACA-809FC2FF36C9}")]
    internal sealed class AamvaStripe0110_3T : AamvaStipeBase, IParser
    {
	    #region Implementation of IParser

	    public ParserResult Parse(string source, string scannedText)
	    {
	        Init();

            try
            {
                // Group 1 runs greedily from the leading '%' to a '?', group 2 lazily from the
                // next ';' to its first '?', and group 3 from a following '?' to a closing '?'.
                // The match must begin at the first character of the source.
                var reg = Regex.Match(source, @"^(%.+\?)(;.+?\?)(\?.+\?)", RegexOptions.Compiled);

                // track 1
                if (reg.Success)
                {
                    _track1 = reg.Groups[1].Value;
                    // The first two characters of group 2 are dropped and a single ';' is put
                    // back, so ValidateFormat finds the IIN starting at index 1.
                    _track2 = ';' + reg.Groups[2].Value.Substring(2);
                    _track3 = reg.Groups[3].Value;
                }
                else
                {
                    return null;
                }
                
                if (!ValidateFormat(new[] { _track1, _track2, _track3 }))
                {
                    return null;
                }

                // The field parsers run only after all three tracks are assigned and have passed
                // ValidateFormat.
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
        /// Accepts only when track 2 starts with ';' then '6', its characters 1 to 3 equal IIN, and
        /// track 1 starts with '%' and contains a '^'.
        /// </summary>
        protected override bool ValidateFormat(string[] segments)
        {
            Match track01Match;

            // track2
            if (
                segments[1][0] != ';' ||
                segments[1][1] != '6' ||
                segments[1].Substring(1, 3) != IIN ||
                segments.Length < 3)
            {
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
