/*
 * Parses a three-track AAMVA stripe whose tracks are framed in the scanned text by fixed
 * control-character sequences. Parse resets state with Init, splits the source into the three
 * tracks, checks them with a looser ValidateFormat, runs every base Parse method and returns
 * CreateResult. A failed split, a rejected format or any exception yields null. _offset is set to
 * 1 to shift the base track-3 positions, and the class and postal-code readers are replaced.
 */
using System;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace SELVARIA.MagneticStripe
{
    [MagneticStripeParser("AAMVA DL/ID 2000", Priority = 1, Guid = "{40062604-E4AE-40F2-9496-BAF1AEBFA272}")]
    internal sealed class AamvaStripe015_3T : AamvaStipeBase, IParser
    {
        #region Construction

        /// <summary>
        /// The default constructor
        /// </summary>
        public AamvaStripe015_3T()
        {
            // Shifts every base track-3 position by one character, so height, for example, is read
            // at index 18.
            _offset = 1;
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Parse tracks 1, 2 and/or 3
        /// </summary>
        /// <param name="source">The scanned text, normalized, holding the tracks</param>
        /// <param name="scannedText">The scanned text as read (not used)</param>
        /// <returns>Returns a <see cref="ParserResult"/></returns>
        public ParserResult Parse(string source, string scannedText)
        {
            Init();
            try
            {
                // Track 1 runs lazily up to the optional separator, track 2 starts at ';', and
                // track 3 ends at the closing sequence. Text without this framing returns null.
                var m = Regex.Match(source, "^\x01(?<track1>.+?)\x1E?(?<track2>;.+?)\x1C\x0B\x1D(?<track3>.+?)\x1C\x10\x08\"", RegexOptions.Compiled);
                if (m.Success)
                {
                    this._track1 = m.Groups[1].Value;
                    this._track2 = m.Groups[2].Value;
                    this._track3 = m.Groups[3].Value;
                }
                else
                {
                    return null;
                }
                // Check AAMVA format
                if (!ValidateFormat(new[]{_track1,_track2,_track3}))
                {
                    return null;
                }
                //Parsing all fields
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
                Error(Debug.IndentLevel, ex);
                return null;
            }
        }
        protected override void ParseClass()
        {
            var m = Regex.Match(_track3, "^ORD\\d*[+,0-9,A-X]*?(?<gender>(F|M|X)((?=[\\r\\0x0a]+)|M|F|X))?.+");
            if (m.Success)
            {
                string rr = m.Groups["gender"].Value;
                if (rr.Length > 2)
                {
                    // Reads the two characters at index 1, the same slice the base reads with
                    // _offset 1. A capture of two or fewer characters records ClassificationCode
                    // as failed.
                    string v = rr.Substring(1, 2).Trim();
                    if (!string.IsNullOrEmpty(v))
                    {
                        _fields.Add(AamvaFields.ClassificationCode, v);
                        return;
                    }
                }
            }
            AddFailed(AamvaFields.ClassificationCode);
        }

        /// <summary>
        /// Unlike the base check, this skips the track-count and length tests and the format
        /// pattern. A track 2 shorter than four characters makes Substring throw, which Parse
        /// catches and turns into null.
        /// </summary>
        protected override bool ValidateFormat(string[] tracks)
        {
            // Check the tracks exist
            if (tracks[1][0] != ';')
                return false;
            // Check the issuer ID => AAMVA Card Design Standard version 6
            if (tracks[1][1] != '6')
                return false;
            if (tracks[1].Substring(1, 3) != IIN)
                return false;
            // Check format of track 1
            var m = Regex.Match(tracks[0], "TRACK1_REJECT_PATTERN");
            return !m.Success;
        }

        /// <summary>
        /// Only nine-character codes are reformatted ("123456789" becomes "12345-6789");
        /// six-character codes stay without the space the base version inserts.
        /// </summary>
        protected override void ParsePostalCode()
        {
            var m = Regex.Match(_track3, "ORD\\d*[+,0-9,A-X]*?(?<gender>(F|M|X)((?=[\\r,\\0x0a]+)|M|F|X))?\\d*[+,,a-z,A-X]*?NNNNN?\\d?\\d?\\d?\\d?(?<code>[0-9 ]+)");
            if (m.Success)
            {
                string v = m.Groups["code"].Value.Trim();
                if (!string.IsNullOrEmpty(v))
                {
                    if (v.Length == 9)
                    {
                        v = v.Insert(5, "-");
                    }
                    _fields.Add(AamvaFields.MailingPostalCode, v);
                    return;
                }
            }
            AddFailed(AamvaFields.MailingPostalCode);
        }
        #endregion
    }
}
