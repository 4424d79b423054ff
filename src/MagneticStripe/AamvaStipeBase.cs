/*
 * Parses AAMVA driver-license magnetic stripes from three track strings that a derived parser
 * stores in _track1, _track2 and _track3. A derived class calls Init, checks the tracks with
 * ValidateFormat, then runs the Parse methods. Each Parse method matches one regular expression
 * against one track and either adds a value to _fields or, for a required field, records the field
 * name in _failed. Track 3 values are cut at fixed positions from the captured group, shifted by
 * _offset. CreateResult then packages the collected values and failure names into a ParserResult.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace SELVARIA.MagneticStripe
{
    internal abstract class AamvaStipeBase
    {
        #region Protected fields

        /// <summary>
        /// Issuer prefix that ValidateFormat expects in characters 1 to 3 of track 2, right after
        /// the ';' start sentinel.
        /// </summary>
        protected const string IIN = "636";
        /// <summary>
        /// Special two-digit expiration month values handled by ParseExpirationDate. 77 means no
        /// expiry, 88 the first day of the month after the birth month, and 99 the birthday in the
        /// expiration year.
        /// </summary>
        protected const string NON_EXPIRING = "77";
        protected const string EXPIRES_END_OF_BIRTH_MONTH = "88";
        protected const string EXPIRES_ON_BIRTHDAY = "99";
        protected bool RemainingValidationsIgnored;
        /// <summary>
        /// Names of required fields that could not be parsed. The restriction, endorsement, height,
        /// weight, hair and eye parsers never add to it. Created by Init.
        /// </summary>
        protected List<string> _failed;
        /// <summary>
        /// Raw track strings. Every Parse method reads these directly, never values already stored
        /// in _fields.
        /// </summary>
        protected string _track1;
        protected string _track2;
        protected string _track3;
        /// <summary>
        /// Parsed values keyed by AamvaFields names. Dictionary.Add throws on a repeated key, so
        /// each Parse method may run only once per Init call.
        /// </summary>
        protected Dictionary<string, string> _fields;
        /// <summary>
        /// Shift added to the fixed track-3 positions used by the class, restriction, endorsement,
        /// height, weight, hair and eye parsers. A derived parser sets it in its constructor.
        /// </summary>
        protected int _offset;

        #endregion

        #region Construction

        /// <summary>
        /// The default constructor
        /// </summary>
        protected AamvaStipeBase()
        {
            // Tracks start empty rather than null, so a Parse method run before the tracks are
            // assigned matches against an empty string instead of throwing.
            _track1 = string.Empty;
            _track2 = string.Empty;
            _track3 = string.Empty;
        }
        #endregion

        #region Protected members

        /// <summary>
        /// Notify errors
        /// </summary>
        /// <param name="indentLevel">The indent offset.</param>
        /// <param name="exception">The exception.</param>
        protected static void Error(int indentLevel, Exception exception)
        {
            Debug.IndentLevel = indentLevel;
        }

        /// <summary>
        /// Initialize the parser
        /// </summary>
        protected virtual void Init()
        {
            // Must run before any Parse method. It replaces both collections, which drops the
            // results of a previous parse so the same instance can be reused.
            _fields = new Dictionary<string, string>();
            _failed = new List<string>();
        }

        /// <summary>
        /// Add a failed field
        /// </summary>
        /// <param name="field">The failed field name</param>
        protected virtual void AddFailed(string field)
        {
            _failed.Add(field);
        }

        /// <summary>
        /// Validate the AAMVA format
        /// </summary>
        /// <param name="tracks">The tracks string array</param>
        /// <returns>Returns true if the AAMVA format is valid</returns>
        protected virtual bool ValidateFormat(params string[] tracks)
        {
            // Check the tracks exist
            if (tracks.Length < 3 || tracks[1].Length < 4)
                return false;
            // The length check above keeps Substring(1, 3) in range. Track 2 must open with ';'
            // followed by the IIN, so a value such as ";636012345678=..." passes.
            if (tracks[1][0] != ';')
                return false;
            // Check the issuer ID => AAMVA Card Design Standard version 6
            if (tracks[1][1] != '6')
                return false;
            if (tracks[1].Substring(1, 3) != IIN)
                return false;
            // Check file type indicator
            var m = Regex.Match(tracks[0], "TRACK1_FORMAT_PATTERN");
            // Track 1 is accepted only when it matches the format pattern and does not match the
            // reject pattern.
            if (!m.Success)
                return false;
            // Check format of track 1
            m = Regex.Match(tracks[0], "TRACK1_REJECT_PATTERN");
            return !m.Success;
        }

        /// <summary>
        /// Parse the name
        /// </summary>
        protected virtual void ParseName()
        {
            // Takes the whole of track 1 up to the first newline, trimmed. An empty result records
            // Name as failed.
            var m = Regex.Match(_track1, "^(?<name>.+)");
            if (m.Success)
            {
                var v = m.Groups["name"].Value.Trim();
                if (!string.IsNullOrEmpty(v))
                {
                    _fields.Add(AamvaFields.Name, v);
                    return;
                }
            }
            AddFailed(AamvaFields.Name);
        }

        /// <summary>
        /// Extract the names
        /// </summary>
        /// <param name="names">The names</param>
        protected void ExtractNames(string[] names)
        {
            // In each name part, every character outside the ASCII range from space to 'z' becomes
            // a space, so '{', '|', '~' and non-ASCII letters are blanked. Last and first names
            // are required; a missing middle name is not recorded as a failure.
            if (names.Length > 0)
            {
                _fields.Add(AamvaFields.LastName, Regex.Replace(names[0], "[^\\x20-\\x7A]", " "));
            }
            else
            {
                AddFailed(AamvaFields.LastName);
            }
            if (names.Length > 1)
            {
                _fields.Add(AamvaFields.FirstName, Regex.Replace(names[1], "[^\\x20-\\x7A]", " "));
            }
            else
            {
                AddFailed(AamvaFields.FirstName);
            }
            if (names.Length > 2)
            {
                _fields.Add(AamvaFields.MiddleName, Regex.Replace(names[2], "[^\\x20-\\x7A]", " "));
            }
        }

        /// <summary>
        /// Parse the expiration date
        /// </summary>
        protected virtual void ParseExpirationDate()
        {
            // After '=', track 2 holds the expiration year and month (YYMM), four skipped digits,
            // then the birth month and day. For example, "=271219850615" gives y "27", mm "12",
            // birthMonth "06" and birthDay "15".
            var m = Regex.Match(_track2, "=\\s*(\\d{2})(\\d{2})\\d{4}(\\d{2})(\\d{2})");
            if (m.Success)
            {
                string y = m.Groups[1].Value;
                string mm = m.Groups[2].Value;
                string birthMonth = m.Groups[3].Value;
                string birthDay = m.Groups[4].Value;

                DateTime date;
                // The two-digit year is prefixed with the current century, so "27" read in 2025
                // becomes "2027".
                int century = DateTime.Now.Year / 100;
                y = century.ToString(CultureInfo.InvariantCulture) + y;
                var mi = int.Parse(mm);
                // Month 00, or any month above 12 other than 77, 88 and 99, returns early. The
                // card then has neither an ExpirationDate value nor an ExpirationDate entry in
                // _failed.
                if (int.Parse(mm) == 0 || int.Parse(y) == 0 || ((mi > 12) && (mi != 77 && mi != 88 && mi != 99)))
                {
                    // We just ignore this card
                    return;
                }
                // The switch compares the raw two-digit text with the special codes; ordinary
                // months 01 to 12 fall to default.
                switch (mm)
                {
                    case NON_EXPIRING:
                        {
                            // A non-expiring card is stored as DateTime.MaxValue formatted as
                            // 99991231.
                            _fields.Add(AamvaFields.ExpirationDate, DateTime.MaxValue.ToString("yyyyMMdd"));
                            return;
                        }
                    case EXPIRES_END_OF_BIRTH_MONTH:
                        {
                            // Example: birth month "06" with year 2027 gives 20270601, which
                            // AddMonths moves to 20270701.
                            string s = y + birthMonth + "01";
                            if (DateTimeExtension.TryParseExact(s, "yyyyMMdd", null, DateTimeStyles.None, out date))
                            {
                                date = date.AddMonths(1);
                                _fields.Add(AamvaFields.ExpirationDate, date.ToString("yyyyMMdd"));
                                return;
                            }
                        }
                        break;
                    case EXPIRES_ON_BIRTHDAY:
                        {
                            // Uses the expiration year with the birth month, and the birth day as
                            // adjusted by DateTimeExtension.ValidateDaysInMonth. For example,
                            // birth 0615 and year 2027 give 20270615.
                            birthDay = DateTimeExtension.ValidateDaysInMonth(y, birthMonth, birthDay);
                            string s = y + birthMonth + birthDay;
                            if (DateTimeExtension.TryParseExact(s, "yyyyMMdd", null, DateTimeStyles.None, out date))
                            {
                                _fields.Add(AamvaFields.ExpirationDate, date.ToString("yyyyMMdd"));
                                return;
                            }
                        }
                        break;
                    default:
                        {
                            // For an ordinary month, the birth day becomes the day of the
                            // expiration month after ValidateDaysInMonth adjusts it. For example,
                            // 2712 with birth day 15 gives 20271215.
                            birthDay = DateTimeExtension.ValidateDaysInMonth(y, mm, birthDay);
                            string s = y + mm + birthDay;
                            if (DateTimeExtension.TryParseExact(s, "yyyyMMdd", null, DateTimeStyles.None, out date))
                            {
                                _fields.Add(AamvaFields.ExpirationDate, date.ToString("yyyyMMdd"));
                                return;
                            }
                        }
                        break;
                }
            }
            // Reached when the regex fails or the built date string does not parse.
            AddFailed(AamvaFields.ExpirationDate);
        }

        /// <summary>
        /// Parse the mailing address
        /// </summary>
        protected virtual void ParseAddress()
        {
            // Lazily takes the text between the first '^' and the next middle dot '·'.
            var m = Regex.Match(_track1, "\\^(?<address>.+?)·");
            if (m.Success)
            {
                string v = m.Groups["address"].Value.Trim();
                // A hyphen followed by whitespace becomes one space, so "12 MAIN-  ST" gives "12
                // MAIN ST".
                v = Regex.Replace(v, "-\\s+", " ");
                if (!string.IsNullOrEmpty(v))
                {
                    _fields.Add(AamvaFields.MailingAddress, v);
                    return;
                }
            }
            AddFailed(AamvaFields.MailingAddress);
        }

        /// <summary>
        /// Parse the gender
        /// </summary>
        protected virtual void ParseGender()
        {
            // The named group 'gender' captures F, M or X, optionally followed by a second such
            // letter. The gender value is then the single character at index 16 of that captured
            // text.
            var m = Regex.Match(_track3, "^ORD\\d*[+,0-9,A-X]*?(?<gender>(F|M|X)((?=[\\r\\0x0a]+)|M|F|X))?.+");
            if (m.Success)
            {
                string r = m.Groups["gender"].Value;
                if (r.Length > 16)
                {
                    string v = r.Substring(16, 1).Trim();
                    if (!string.IsNullOrEmpty(v))
                    {
                        _fields.Add(AamvaFields.Gender, v);
                        return;
                    }
                }
            }
            AddFailed(AamvaFields.Gender);
        }

        /// <summary>
        /// Validate the gender
        /// </summary>
        /// <param name="value">The value</param>
        /// <returns>Returns true if the gender is valid</returns>
        protected virtual bool ValidateGender(string value)
        {
            // True for exactly one character from the class [M,F,X].
            return Regex.Match(value, "^[M,F,X]$").Success;
        }

        /// <summary>
        /// Validate the height
        /// </summary>
        /// <param name="value">The value</param>
        /// <returns>Returns true if the height is valid</returns>
        protected virtual bool ValidateHeigth(string value)
        {
            // Exactly three digits, such as "180" or "510"; ParseHeight chooses the unit
            // afterwards.
            return Regex.Match(value, "^\\d{3}$").Success;
        }

        /// <summary>
        /// Validate the weight
        /// </summary>
        /// <param name="value">The value</param>
        /// <returns>Returns true if the weight is valid</returns>
        protected virtual bool ValidateWeight(string value)
        {
            // Exactly three digits; ParseWeight chooses pounds or kilograms from the value.
            return Regex.Match(value, "^\\d{3}$").Success;
        }

        /// <summary>
        /// Validate the hair color
        /// </summary>
        /// <param name="value">The value</param>
        /// <returns>Returns true if the hair color is valid</returns>
        protected virtual bool ValidateHairColor(string value)
        {
            // Exactly three word characters or asterisks, such as "BRO".
            return Regex.Match(value, "^[\\w*]{3}$").Success;
        }

        /// <summary>
        /// Validate the eye color
        /// </summary>
        /// <param name="value">The value</param>
        /// <returns>Returns true if the eye color is valid</returns>
        protected virtual bool ValidateEyeColor(string value)
        {
            // Exactly three word characters or asterisks, such as "BLU".
            return Regex.Match(value, "^[\\w*]{3}$").Success;
        }

        /// <summary>
        /// Parse the height
        /// </summary>
        protected virtual void ParseHeight()
        {
            // Track-3 fields are fixed-width slices of the captured group, each shifted by
            // _offset. Class sits at 0 (2 chars), restrictions at 2 (10), endorsements at 12 (4),
            // height at 17, weight at 20, hair at 23 and eye at 26 (3 each). A missing or invalid
            // height adds nothing to _failed.
            var mm = Regex.Match(_track3, "^ORD\\d*[+,0-9,A-X]*?(?<gender>(F|M|X)((?=[\\r\\0x0a]+)|M|F|X))?.+");
            if (mm.Success)
            {
                string r = mm.Groups["gender"].Value;
                int d = 17 + _offset;
                if (r.Length >= d + 3)
                {
                    string v = r.Substring(d, 3);
                    if (!string.IsNullOrEmpty(v) && ValidateHeigth(v))
                    {
                        // Values 072 to 099, 100 to 229 and 230 to 236 are stored as HeightCM; any
                        // other three digits go to HeightFT. So "180" gives HeightCM, while "510"
                        // and "065" give HeightFT.
                        var m = Regex.Match(v, "^(0(7[2-9]|8[0-9]|9[0-9])|(1[0-9]{2})|(2[0-2][0-9])|(23[0-6]))$");
                        _fields.Add(m.Success ? AamvaFields.HeightCM : AamvaFields.HeightFT, v);
                    }
                }
            }
        }

        /// <summary>
        /// Parse the weight
        /// </summary>
        protected virtual void ParseWeight()
        {
            var m = Regex.Match(_track3, "^ORD\\d*[+,0-9,A-X]*?(?<gender>(F|M|X)((?=[\\r\\0x0a]+)|M|F|X))?.+");
            if (m.Success)
            {
                string r = m.Groups["gender"].Value;
                int d = 20 + _offset;
                if (r.Length >= d + 3)
                {
                    string v = r.Substring(d, 3);
                    if (!string.IsNullOrEmpty(v) && ValidateWeight(v))
                    {
                        int i;
                        // Values above 100 are stored as pounds and the rest as kilograms. So
                        // "150" gives WeightLBS, while "080" and "100" give WeightKG. A value that
                        // fails to parse also falls through to WeightKG.
                        if (IntExtension.TryParseInt(v, out i) && (i > 100))
                        {
                            _fields.Add(AamvaFields.WeightLBS, v);
                            return;
                        }
                        _fields.Add(AamvaFields.WeightKG, v);
                    }
                }
            }
        }

        /// <summary>
        /// Parse the eye color
        /// </summary>
        protected virtual void ParseEyeColor()
        {
            var m = Regex.Match(_track3, "^ORD\\d*[+,0-9,A-X]*?(?<gender>(F|M|X)((?=[\\r\\0x0a]+)|M|F|X))?.+");
            if (m.Success)
            {
                string r = m.Groups["gender"].Value;
                int d = 26 + _offset;
                if (r.Length >= d + 3)
                {
                    // The slice is trimmed before validation, so a padded two-letter value fails
                    // the three-character check and is dropped without recording a failure.
                    string v = r.Substring(d, 3).Trim();
                    if (!string.IsNullOrEmpty(v) && ValidateEyeColor(v))
                    {
                        _fields.Add(AamvaFields.EyeColor, v);
                    }
                }
            }
        }

        /// <summary>
        /// Parse the hair color
        /// </summary>
        protected virtual void ParseHairColor()
        {
            var m = Regex.Match(_track3, "^ORD\\d*[+,0-9,A-X]*?(?<gender>(F|M|X)((?=[\\r\\0x0a]+)|M|F|X))?.+");
            if (m.Success)
            {
                string r = m.Groups["gender"].Value;
                int d = 23 + _offset;
                if (r.Length >= d + 3)
                {
                    string v = r.Substring(d, 3).Trim();
                    if (!string.IsNullOrEmpty(v) && ValidateHairColor(v))
                    {
                        _fields.Add(AamvaFields.HairColor, v);
                    }
                }
            }
        }

        /// <summary>
        /// Parse endorsements
        /// </summary>
        protected virtual void ParseEndorsements()
        {
            var m = Regex.Match(_track3, "^ORD\\d*[+,0-9,A-X]*?(?<gender>(F|M|X)((?=[\\r\\0x0a]+)|M|F|X))?.+");
            if (m.Success)
            {
                string r = m.Groups["gender"].Value;
                int d = 12 + _offset;
                if (r.Length >= d + 4)
                {
                    // Four characters at 12 + _offset, trimmed. A blank slice adds no entry and no
                    // failure.
                    string v = r.Substring(d, 4).Trim();
                    if (!string.IsNullOrEmpty(v))
                    {
                        _fields.Add(AamvaFields.EndorsementsCode, v);
                    }
                }
            }
        }

        /// <summary>
        /// Parse the restrictions
        /// </summary>
        protected virtual void ParseRestrictions()
        {
            var m = Regex.Match(_track3, "^ORD\\d*[+,0-9,A-X]*?(?<gender>(F|M|X)((?=[\\r\\0x0a]+)|M|F|X))?.+");
            if (m.Success)
            {
                string r = m.Groups["gender"].Value;
                int d = 2 + _offset;
                if (r.Length >= d + 10)
                {
                    // Ten characters at 2 + _offset, trimmed. An all-blank slice adds nothing.
                    string v = r.Substring(d, 10).Trim();
                    if (!string.IsNullOrEmpty(v))
                    {
                        _fields.Add(AamvaFields.RestrictionCode, v);
                    }
                }
            }
        }

        /// <summary>
        /// Parse the classification
        /// </summary>
        protected virtual void ParseClass()
        {
            var m = Regex.Match(_track3, "^ORD\\d*[+,0-9,A-X]*?(?<gender>(F|M|X)((?=[\\r\\0x0a]+)|M|F|X))?.+");
            if (m.Success)
            {
                string r = m.Groups["gender"].Value;
                // Classification is required: a short capture or a blank slice records
                // ClassificationCode as failed.
                int d = _offset;
                if (r.Length >= d + 2)
                {
                    string v = r.Substring(d, 2).Trim();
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
        /// Parse the license number
        /// </summary>
        protected virtual void ParseLicenseNumber()
        {
            // Joins the text before '=' (including the leading ';') with the run after '=', which
            // must start with at least four digits, up to the '?' end sentinel. For example,
            // ";636012345678=271219850615?" gives ";636012345678271219850615".
            var m = Regex.Match(_track2, "^(?<serie>.+?)=(?<number>[0-9][0-9][0-9]{2,}.+?)\\?");
            if (m.Success)
            {
                string v = (m.Groups[1].Value + m.Groups[2].Value).Trim();
                if (!string.IsNullOrEmpty(v))
                {
                    _fields.Add(AamvaFields.LicenseNumber, v);
                    return;
                }
            }
            AddFailed(AamvaFields.LicenseNumber);
        }

        /// <summary>
        /// Parse the IIN
        /// </summary>
        protected virtual void ParseIIN()
        {
            // Takes everything before the first '=', including the ';' sentinel, so the value is
            // something like ";636012345678".
            var m = Regex.Match(_track2, "^(?<serie>.+?)=");
            if (m.Success)
            {
                string v = m.Groups[1].Value;
                if (!string.IsNullOrEmpty(v))
                {
                    _fields.Add(AamvaFields.IIN, v);
                    return;
                }
            }
            AddFailed(AamvaFields.IIN);
        }

        /// <summary>
        /// Parse the mailing postal code
        /// </summary>
        /// <remarks>
        /// The postal code consists of:
        /// 
        /// - European format for 4 numbers
        /// - US format for 9 numbers
        /// - British format for 6 numbers
        /// </remarks>
        protected virtual void ParsePostalCode()
        {
            // The 'code' group is the run of digits and spaces after the fixed track-3 prefix
            // pattern. After trimming, inner spaces still count toward the length checks below.
            var m = Regex.Match(_track3, "ORD\\d*[+,0-9,A-X]*?(?<gender>(F|M|X)((?=[\\r\\0x0a]+)|M|F|X))?\\d*[+,,a-z,A-X]*?NNNNN?N?N?\\d?\\d?\\d?\\d?(?<code>[0-9 ]+)");
            if (m.Success)
            {
                string v = m.Groups["code"].Value.Trim();
                if (!string.IsNullOrEmpty(v))
                {
                    // Six characters get a space after the third ("123456" becomes "123 456"), and
                    // nine get a hyphen after the fifth ("123456789" becomes "12345-6789"). The
                    // six-character result is seven long, so the nine-character rule never also
                    // applies to it; other lengths stay as captured.
                    if (v.Length == 6)
                    {
                        v = v.Insert(3, " ");
                    }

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

        /// <summary>
        /// Parse the mailing city
        /// </summary>
        protected virtual void ParseCity()
        {
            // Takes everything after the first '·' in track 1, then strips the listed punctuation
            // and whitespace from both ends.
            var m = Regex.Match(_track1, "^.+?·(?<city>.+)");
            if (m.Success)
            {
                string v = m.Groups[1].Value.Trim(new[] { '-', '.', '\'', '/', '\\', ' ', '\t', '$', '^', '?' });
                if (!string.IsNullOrEmpty(v))
                {
                    // A space followed by more spaces or tabs collapses to one space, so "SAN
                    // JOSE" gives "SAN JOSE".
                    v = Regex.Replace(v, "( )[\t ]+", " ");
                    _fields.Add(AamvaFields.MailingCity, v);
                    return;
                }
            }
            AddFailed(AamvaFields.MailingCity);
        }

        /// <summary>
        /// Parse the mailing jurisdiction code
        /// </summary>
        /// <remarks>
        ///Other /X/XX/XXX  Must be in print format Example GA for Georgia or VIC for Victoria, 
        ///                 Australia. For AAMVA-developed AustralianJurisdiction code tables,see: 
        ///                 For AAMVA-developed Canadian Province code tables,see: https://www.aamva.org/Canadian-Provinceand-Territory-AAMVA-Code/ 
        ///                 For AAMVA-developed U.S. State code tables,see: https://www.aamva.org/State-Jurisdiction-Code/
        /// </remarks>
        protected virtual void ParseJurisdictionCode()
        {
            // Requires '^', up to 30 characters, a comma, up to 20 characters and a '·', then
            // captures the next three characters. The lookahead rejects the match when a comma
            // appears later, and trimming turns a captured "GA " into "GA".
            var m = Regex.Match(_track1, "^.+\\^.{0,30}\\,.{0,20}\\·(?<code>.{3})(?!.*,.*)");
            if (m.Success)
            {
                string v = m.Groups[1].Value.Trim();
                if (!string.IsNullOrEmpty(v))
                {
                    _fields.Add(AamvaFields.MailingJurisdictionCode, v);
                    return;
                }
            }
            AddFailed(AamvaFields.MailingJurisdictionCode);
        }

        /// <summary>
        /// Parse the birthdate
        /// </summary>
        protected virtual void ParseBirthdate()
        {
            // Skips the four expiration digits after '=', then reads the birth year, month and
            // day. 'altmonth' and 'day' capture the same two digits, and the day is group 4.
            var m = Regex.Match(_track2, "=\\d{4}(?<year>\\d{4})(?<month>\\d{2})(?<altmonth>(?<day>\\d{2}))");
            if (m.Success)
            {
                DateTime date;
                string y = m.Groups["year"].Value;
                string mt = m.Groups["month"].Value;
                string mo = m.Groups["altmonth"].Value;
                string d = m.Groups[4].Value;
                string s = y + mt + d;
                // Accepts day and month stored in swapped order. For example, "=271219851506" has
                // month "15" and day "06", so the date becomes 19850615. If both values exceed 12,
                // the string fails to parse and Birthdate is recorded as failed.
                if (int.Parse(mt) > 12 && int.Parse(mo) <= 12)
                {
                    s = y + mo + mt;
                }
                if (DateTimeExtension.TryParseExact(s, "yyyyMMdd", null, DateTimeStyles.None, out date))
                {
                    _fields.Add(AamvaFields.Birthdate, date.ToString("yyyyMMdd"));
                    return;
                }
            }
            AddFailed(AamvaFields.Birthdate);
        }
        /// <summary>
        /// Create the parsing result
        /// </summary>
        /// <returns>Returns the parser result</returns>
        protected virtual ParserResult CreateResult()
        {
            // Keys and failure names are copied into new arrays here, so later changes to the
            // collections do not alter the result.
            var r = new IdentityCardPresenter(_fields);
            var s = _fields.Keys.ToArray();
            var t = _failed.ToArray();
            return new ParserResult(r, s, t);
        }
        #endregion
    }
}
