/*
 * Parses an AAMVA magnetic-stripe read whose three tracks come in reverse order. Parse calls Init,
 * splits the source into lines and checks them with ValidateFormat. It then assigns the first line
 * to _track3 and the third to _track1, so the inherited field parsers, run in a fixed order, see
 * the usual layout. CreateResult builds the answer; any exception is logged and yields null.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using AG.Presenters;
using SELVARIA.aamva_parser;
using System.Diagnostics;

namespace SELVARIA.MagneticStripe
{
    // AAMVA DL/ID 2000 , 20xx ,2013 
    // long
    [MagneticStripeParser("AAMVA DL/ID 2000", Priority = 2, Guid = "{D41A226D-F666-445f-BFC0-A0BCEE0841E8}")]
    internal sealed class AamvaStripe01_3Treversed : AamvaStipeBase, IParser
    {
        public ParserResult Parse(string source, string scannedText)
        {
            Init();

            try
            {
                // The alternation tries \r before \r\n, so a CRLF ending leaves an empty piece
                // between the two; the length filter drops it, and it also drops one-character
                // lines.
                string[] tracks = Regex.Split(source, "\n|\r|\r\n")
                                       .Where(track => track.Length > 1)
                                       .Where(track => !string.IsNullOrEmpty(track.Replace("\n", string.Empty).Replace("\r", string.Empty)))
                                       .ToArray();

                if (!ValidateFormat(tracks))
                    return null;
                _track1 = tracks[2];
                _track2 = tracks[1];
                _track3 = tracks[0];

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
            catch (Exception exception)
            {
                Error(Debug.IndentLevel, exception);
                return null;
            }
        }

        protected override bool ValidateFormat(string[] tracks)
        {
            if (tracks.Length < 3) return false;
            if (tracks[1][0] != ';') return false;
            if (tracks[1][1] != '6') return false;
            if (tracks[1].Substring(1, 3) != IIN) return false;
            if ((Regex.Match(tracks[0], RegExp.TRACK3_LINE).Success == false))
                return false;

            if (Regex.Match(tracks[0], RegExp.FORMAT_B_TRACK1).Success)
                return false;
            

            return true;
        }



    }
}
