/*
 * Parses Canadian AAMVA DL/ID 2000 stripe data into the shared field dictionary. Parse splits the
 * card data on the 0x1C separator and drops entries that are empty once CR and LF are removed. It
 * then checks the format, takes the first three entries as tracks and runs each field parser in a
 * fixed order. Most fields come from fixed offsets in track 3 and from the "%"-prefixed layout of
 * track 1. Any exception inside Parse yields null rather than a partial result.
 */
using SELVARIA.HealthCard;
using System;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;

namespace SELVARIA.MagneticStripe
{
    /// <summary>
    /// Registered as a stripe parser with priority 2 for country code CAN.
    /// </summary>
    [MagneticStripeParser("AAMVA DL/ID 2000 Canada", Priority = 2, Guid = "{7A9D047E-6169-4268-BDD6-8E5D93957CFE}", CountryCode = "CAN")]
    internal sealed class AamvaStripe014_3T : AamvaStipeBase, IParser
    {

        public ParserResult Parse(string cardData, string scannedText)
        {
            // Resets the field dictionary and failure list so that a previous card's keys cannot
            // clash with this one's.
            Init();

            try
            {
                //Get each data track, split the card by the 'field separator' value
                string[] mydecodedtracks = Regex.Split(cardData, Convert.ToString((char)0x1C), RegexOptions.Compiled).Where(t => !string.IsNullOrEmpty(t.Replace(Convert.ToString((char)0x0a), "").Replace(Convert.ToString((char)0x0d), ""))).ToArray();

                // Runs before the count check; an array too short for its indexing throws, and the
                // catch turns that into null.
                if (!ValidateFormat(mydecodedtracks))
                {
                    return null;
                }

                // Any entries beyond the third are ignored.
                if (mydecodedtracks.Length >= 3)
                {
                    _track1 = mydecodedtracks[0].Trim();
                    _track2 = mydecodedtracks[1].Trim();
                    _track3 = mydecodedtracks[2].Trim();
                }
                else
                {
                    return null;
                }

                // Each parser adds its own key at most once, so the order only affects the order
                // of keys in the result.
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
            catch (Exception ex)
            {
                // The exception is swallowed and the caller receives null, the same as for an
                // unrecognised format.
                Error(Debug.IndentLevel, ex);
                return null;
            }
        }



        /// <summary>
        /// Rejects a first entry that matches the header pattern. It also requires the second entry
        /// to start with ";6" and its characters 1 to 3 to equal IIN; for ";6xy…" the compared text
        /// is "6xy".
        /// </summary>
        protected override bool ValidateFormat(string[] mydecodedtracks)
        {
            var headerMatch = Regex.Match(mydecodedtracks[0], @"^NY(IN2[0-9]{3}317)");
            if (headerMatch.Success) { return false; }

            if (mydecodedtracks[1][0] != ';') { return false; }
            if (mydecodedtracks[1][1] != '6') { return false; }
            if (mydecodedtracks[1].Substring(1, 3) != IIN) { return false; }
            return true;
        }

        #region Service
        protected override void ParseGender()
        {
            // Track 3 holds fixed-width fields: class at 15–16, restrictions at 17–26,
            // endorsements at 27–30, gender at 31, height at 32–34, weight at 35–37, hair at 38–40
            // and eye color at 41–43.
            if (_track3.Length >= 32)
            {
                string gender = _track3[31].ToString().Trim();
                if (!string.IsNullOrEmpty(gender) && ValidateGender(gender))
                {
                    _fields.Add(AamvaFields.Gender, gender);
                    return;
                }
            }

            AddFailed(AamvaFields.Gender);
        }

        /// <summary>
        /// Height is always stored as HeightFT, and a missing or invalid value records no failure.
        /// </summary>
        protected override void ParseHeight()
        {
            if (_track3.Length >= 35)
            {
                string height = _track3.Substring(32, 3).Trim();
                if (!string.IsNullOrEmpty(height) && ValidateHeigth(height))
                {
                    _fields.Add(AamvaFields.HeightFT, height);
                    return;
                }
            }
        }

        /// <summary>
        /// Weight is always stored in pounds, without the numeric split that the shared version
        /// performs.
        /// </summary>
        protected override void ParseWeight()
        {
            if (_track3.Length >= 38)
            {
                string weight = _track3.Substring(35, 3).Trim();
                if (!string.IsNullOrEmpty(weight) && ValidateWeight(weight))
                {
                    _fields.Add(AamvaFields.WeightLBS, weight);
                    return;
                }
            }
        }

        /// <summary>
        /// Needs 44 characters, so a track long enough for hair color can still lack eye color.
        /// </summary>
        protected override void ParseEyeColor()
        {
            if (_track3.Length >= 44)
            {
                string eye = _track3.Substring(41, 3).Trim();
                if (!string.IsNullOrEmpty(eye) && ValidateEyeColor(eye))
                {
                    _fields.Add(AamvaFields.EyeColor, eye);
                    return;
                }
            }
        }

        protected override void ParseHairColor()
        {
            if (_track3.Length >= 41)
            {
                string hair = _track3.Substring(38, 3).Trim();
                if (!string.IsNullOrEmpty(hair) && ValidateHairColor(hair))
                {
                    _fields.Add(AamvaFields.HairColor, hair);
                    return;
                }
            }
        }

        /// <summary>
        /// Endorsements, restrictions and class keep any non-blank text without validation, and
        /// record no failure when absent.
        /// </summary>
        protected override void ParseEndorsements()
        {
            if (_track3.Length >= 31)
            {
                string endorsements = _track3.Substring(27, 4).Trim();
                if (!string.IsNullOrEmpty(endorsements))
                {
                    _fields.Add(AamvaFields.EndorsementsCode, endorsements);
                    return;
                }
            }
        }

        protected override void ParseRestrictions()
        {
            if (_track3.Length >= 27)
            {
                string restrictions = _track3.Substring(17, 10).Trim();
                if (!string.IsNullOrEmpty(restrictions))
                {
                    _fields.Add(AamvaFields.RestrictionCode, restrictions);
                    return;
                }
            }
        }

        protected override void ParseClass()
        {
            if (_track3.Length >= 17)
            {
                string classes = _track3.Substring(15, 2).Trim();
                if (!string.IsNullOrEmpty(classes))
                {
                    _fields.Add(AamvaFields.ClassificationCode, classes);
                    return;
                }
            }
        }

        protected override void ParsePostalCode()
        {
            // Requires track 3 to start with "%" and captures the six word characters after the
            // next two.
            var match = Regex.Match(_track3, @"^%\w{2}(\w{6})");
            if (match.Success)
            {
                string postalCode = match.Groups[1].Value.Trim();
                if (!string.IsNullOrEmpty(postalCode))
                {
                    // A match always has exactly six characters, so the space is always inserted;
                    // for example, "K1A0B1" becomes "K1A 0B1".
                    if (postalCode.Length == 6)
                    {
                        postalCode = postalCode.Insert(3, " ");
                    }

                    _fields.Add(AamvaFields.MailingPostalCode, postalCode);
                    return;
                }
            }

            AddFailed(AamvaFields.MailingPostalCode);
        }

        protected override void ParseJurisdictionCode()
        {
            var match = Regex.Match(_track1, @"^%\w{2}(\w{2})\w{17}");
            if (match.Success)
            {
                string jurisdictionCode = match.Groups[1].Value.Trim();
                if (!string.IsNullOrEmpty(jurisdictionCode))
                {
                    _fields.Add(AamvaFields.MailingJurisdictionCode, jurisdictionCode);
                    return;
                }
            }

            AddFailed(AamvaFields.MailingJurisdictionCode);
        }

        protected override void ParseAddress()
        {
            // After "%", 21 word characters and an optional slash, the address runs until the
            // first character outside word characters, whitespace, comma, #, apostrophe, period or
            // hyphen, such as a caret.
            var match = Regex.Match(_track1, @"^%\w{2}\w{2}\w{17}\/?([\w\s\,\#\'.-]+)");
            if (match.Success)
            {
                string address = match.Groups[1].Value.Trim();
                address = Regex.Replace(address, @"\s+", " ");
                if (!string.IsNullOrEmpty(address))
                {
                    _fields.Add(AamvaFields.MailingAddress, address);
                    return;
                }
            }

            AddFailed(AamvaFields.MailingAddress);
        }
        #endregion
    }
}
