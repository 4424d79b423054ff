/*
 * Parses a two-track magnetic stripe read whose tracks are separated by NUL characters. Parse
 * keeps the non-blank pieces and checks them with ValidateFormat. It stores the first two as track
 * 1 and track 2, then calls the inherited field parsers in a fixed sequence before CreateResult.
 * Any exception is logged and yields null.
 */
using System.Text.RegularExpressions;
using System.Linq;

namespace SELVARIA.MagneticStripe
{
    [MagneticStripeParser("AAMVA DL/ID 2000", Priority = 2, Guid = "{4017DE15-34C9-4e00-9D0B-EF8AE629B4D6}")]
    internal sealed class AamvaStripe01_2T : AamvaStipeBase, IParser
    {
        public ParserResult Parse(string source, string scannedText)
        {
            Init();

            try
            {
                var payloads = Regex.Split(source, "\0");
                payloads = payloads.Where(x => x.Length > 1)
                    .Where(e => !string.IsNullOrEmpty(e.Replace("\r", "").Replace("\u0001", "")))
                    .ToArray();
                
                // At least two pieces are required, and any pieces after the second are ignored.
                if (payloads.Length < 2 || !ValidateFormat(payloads)) return null;

                _track1 = payloads[0];
                _track2 = payloads[1];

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
            catch (System.Exception ex)
            {
                Error(System.Diagnostics.Debug.IndentLevel, ex);
            }

            return null;
        }

        /// <summary>
        /// Track 2 must be ';' followed by a three-character IIN that starts with '6' and equals
        /// IIN. For example, ";6361234" yields "636". A track 2 shorter than four characters makes
        /// Substring throw, and Parse turns that into null.
        /// </summary>
        protected override bool ValidateFormat(string[] payloads)
        {
            // track 2 must start with ';'
            if (payloads[1][0] != ';')
                return false;

            if (payloads[1][1] != '6')
                return false;

			var iin = payloads[1].Substring(1, 3);

			if (iin != IIN) return false;

            // general format begins with digits
            var match = Regex.Match(payloads[0], @"^[0-9]+");
            if (!match.Success)
                return false;

            // no % characters in track 1
            match = Regex.Match(payloads[0], @"[%]");
            if (match.Success)
                return false;


            return true;
        }
    }
}
