/*
 * Parses a single magnetic track, passed in as track 2, into AAMVA fields. Parse resets state with
 * Init and requires the track's second character to be '6'. It then runs the license number, birth
 * date, IIN and expiration steps in that order before CreateResult builds the result. A failed
 * check or any exception gives null.
 */
using System.Text.RegularExpressions;
using System;
using SELVARIA.aamva_parser;
using System.Diagnostics;

namespace SELVARIA.MagneticStripe
{
    [MagneticStripeParser("AAMVA DL/ID 2000", Priority = 3, Guid = "{8838BE87-228A-40C3-A537-47F78549E794}")]
    internal sealed class AamvaStripe020_1T : AamvaStipeBase, IParser
    {
        #region IParser Members

        public ParserResult Parse(string source, string scannedText)
        {
            Init();
            try
            {
                _track2 = source;

                // Tracks 1 and 3 are passed as null because this check reads only track 2.
                if (!ValidateFormat(new[] { null, _track2, null }))
                    return null;

                ParseLicenseNumber();
                ParseBirthdate();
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

        #endregion

        #region AamvaStipeBase Members

        protected override bool ValidateFormat(string[] tracks)
        {
            if (tracks[1][1] != '6')
                return false;

            return true;
        }

        protected override void ParseLicenseNumber()
        {
            // Takes 6-9 word characters plus a trailing digit between '=' signs and moves the
            // digit to the front: "=A1234567=" gives "7A123456".
            var match = Regex.Match(_track2, @"=(\w{6,9})(\d)=");
            if (match.Success)
            {
                string licenseNumber = (match.Groups[2].Value + match.Groups[1].Value).Trim();

                if (!string.IsNullOrEmpty(licenseNumber))
                {
                    _fields.Add(AamvaFields.LicenseNumber, licenseNumber);
                    return;
                }
            }
            // No match, or an empty result, marks the field as failed instead of throwing.
            AddFailed(AamvaFields.LicenseNumber);
        }

        #endregion
    }
}
