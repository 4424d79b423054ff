/*
 * Splits a three-track magnetic stripe dump into AAMVA license fields and collects them into a
 * result. Parse separates the source into track strings held in inherited fields, checks the track
 * layout with ValidateFormat, then runs the field parsers in a fixed order. Each parser either
 * adds a value to _fields or records the field through AddFailed. Track 2 is searched with shared
 * RegExp patterns for the license number, IIN and dates, track 3 is read at fixed character
 * offsets, and track 1 supplies the jurisdiction. A failed split, a failed format check or any
 * exception makes Parse return null.
 */
using System;
using System.Text.RegularExpressions;
using AG.Presenters;
using SELVARIA.aamva_parser;
using System.Diagnostics;

namespace SELVARIA.MagneticStripe
{
    // AAMVA DL/ID 2000
    [MagneticStripeParser("AAMVA DL/ID 2000", Priority = 1, Guid = "{3D45BADE-FE3B-4c1e-B6AB-7EEA350B9B20}")]
    internal sealed class AamvaStripe012_3T : AamvaStipeBase, IParser
    {

        /// <summary>
        /// Returns null in three cases: the source does not split into three tracks, ValidateFormat
        /// rejects them, or any step throws. Otherwise it returns whatever CreateResult builds from
        /// the fields gathered.
        /// </summary>
        public ParserResult Parse(string source, string scannedText)
        {
            Init();
            try
            {
                // The first two tracks must each be a single line with no CR or LF, and each must
                // be followed by exactly two LFs; track 3 takes everything after that, newlines
                // included. For example, "%AB\n\n;636X\n\nZZ" gives track 1 "%AB", track 2 ";636X"
                // and track 3 "ZZ". Groups 1 and 3 are empty.
                var m = Regex.Match(source, @"^()([^\x0d\x0a]*)\x0a\x0a()([^\x0d\x0a]*)\x0a\x0a([\s\S]*)", RegexOptions.Compiled);
                if (m.Success)
                {
                    _track1 = m.Groups[2].Value;
                    _track2 = m.Groups[4].Value;
                    _track3 = m.Groups[5].Value;
                }
                else
                {
                    return null;
                }

                // ValidateFormat reads track 2 by index and substring, so a track 2 shorter than
                // four characters throws there, and the catch below turns that into null.
                if (!ValidateFormat(new[] { _track1, _track2, _track3 }))
                    return null;

                // Each call adds its field or a failure. The birth date and expiration parsers
                // return early without recording anything when RemainingValidationsIgnored is set.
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
                // Any exception from a parser or a regex is logged at the current Debug indent
                // level, and the whole parse is discarded.
                Error(Debug.IndentLevel, exception);
                return null;
            }
        }

        /// <summary>
        /// Reads DATE_5 from track 2 as a two-digit year, an expiry month, a birth month and a
        /// birth day. The month value selects between the special expiry rules and a plain date.
        /// </summary>
        protected override void ParseExpirationDate()
        {
            if (RemainingValidationsIgnored)
                return;

            var m = Regex.Match(_track2, RegExp.DATE_5);

            if (m.Success)
            {
                var year = m.Groups[1].Value;
                var month = m.Groups[2].Value;
                var birthMonth = m.Groups[3].Value;
                var birthDay = m.Groups[4].Value;

                var monthNumber = int.Parse(month);
                // A zero month or zero year returns without adding the field or calling AddFailed.
                // A month above 12 returns the same way unless it is 77, 88 or 99.
                if (int.Parse(month) == 0 || int.Parse(year) == 0 || (monthNumber > 12 && monthNumber != 77 && monthNumber != 88 && monthNumber != 99))
                    return;

                // The century comes from the current clock. In year 2024 it is 20, and the string
                // year "27" becomes "2027".
                int century = DateTime.Now.Year / 100;

                year = century + year;

                switch (month)
                {
                    case NON_EXPIRING:
                        // Non-expiring cards get DateTime.MaxValue, which formats as "99991231".
                        _fields.Add(AamvaFields.ExpirationDate, DateTime.MaxValue.ToString("yyyyMMdd"));
                        return;
                    case EXPIRES_END_OF_BIRTH_MONTH:
                        {
                            // Expiry is stored as the first day of the month after the birth
                            // month. For year 2027 and birth month "03", the text "20270301" moves
                            // to 20270401.
                            string dateText = year + birthMonth + "01";
                            DateTime dya;
                            if (DateTimeExtension.TryParseExact(dateText, "yyyyMMdd", null, System.Globalization.DateTimeStyles.None, out dya))
                            {
                                dya = dya.AddMonths(1);
                                _fields.Add(AamvaFields.ExpirationDate, dya.ToString("yyyyMMdd"));
                                return;
                            }
                            break;
                        }
                    case EXPIRES_ON_BIRTHDAY:
                        {
                            // The birth day is passed through ValidateDaysInMonth against the
                            // expiry year and birth month before the date text is built.
                            birthDay = DateTimeExtension.ValidateDaysInMonth(year, birthMonth, birthDay);
                            string dateText = year + birthMonth + birthDay;
                            DateTime dyaa;
                            if (DateTimeExtension.TryParseExact(dateText, "yyyyMMdd", null, System.Globalization.DateTimeStyles.None, out dyaa))
                            {
                                _fields.Add(AamvaFields.ExpirationDate, dyaa.ToString("yyyyMMdd"));
                                return;
                            }
                            break;
                        }
                    default:
                        // In the ordinary case the month comes from the expiry field and the day
                        // from the birth day. Year 2026, month "07" and day "15" give 20260715.
                        birthDay = DateTimeExtension.ValidateDaysInMonth(year, month, birthDay);
                        DateTime dt;
                        if (DateTimeExtension.TryParseExact(year + month + birthDay, "yyyyMMdd", null, System.Globalization.DateTimeStyles.None, out dt))
                        {
                            _fields.Add(AamvaFields.ExpirationDate, dt.ToString("yyyyMMdd"));
                            return;
                        }
                        break;
                }
            }
            // Reached when DATE_5 does not match or when the built date text fails to parse.
            AddFailed(AamvaFields.ExpirationDate);
        }


        /// <summary>
        /// Track 2 must start with ';6', and its characters 1 to 3 must equal IIN. A track 1 that
        /// matches FORMAT_B_TRACK1 is rejected.
        /// </summary>
        protected override bool ValidateFormat(string[] tracks)
        {
            if (tracks[1][0] != ';') return false;
            if (tracks[1][1] != '6') return false;
            if (tracks[1].Substring(1, 3) != IIN) return false;
            if (Regex.Match(tracks[0], RegExp.FORMAT_B_TRACK1).Success)
                return false;
            return true;
        }

        protected override void ParsePostalCode()
        {
            // The postal code is the 11 characters after the first two characters of track 3,
            // trimmed. Track 3 must therefore be at least 13 characters long.
            var m = Regex.Match(_track3, @"^.{2}(.{11})");
            if (m.Success)
            {
                string addrPostalCode = m.Groups[1].Value.Trim();
                if (!string.IsNullOrEmpty(addrPostalCode))
                {
                    _fields.Add(AamvaFields.MailingPostalCode, addrPostalCode);
                    return;
                }
            }
            AddFailed(AamvaFields.MailingPostalCode);
        }

        protected override void ParseGender()
        {
            // Each track 3 length guard equals the end of the field it reads. The layout is: class
            // 13–14, restrictions 15–24, endorsements 25–28, gender 29, height 30–32, weight
            // 33–35, hair 36–38, eye 39–41.
            if (_track3.Length >= 30)
            {
                string gender = _track3.Substring(29, 1).Trim();
                if (!string.IsNullOrEmpty(gender) && ValidateGender(gender))
                {
                    _fields.Add(AamvaFields.Gender, gender);
                    return;
                }
            }
            AddFailed(AamvaFields.Gender);
        }

        /// <summary>
        /// Height, weight, eye color and hair color are optional. A short track or a value that
        /// fails validation adds nothing and records no failure.
        /// </summary>
        protected override void ParseHeight()
        {
            if (_track3.Length >= 33)
            {
                string height = _track3.Substring(30, 3).Trim();
                if (!string.IsNullOrEmpty(height) && ValidateHeigth(height))
                {
                    _fields.Add(AamvaFields.HeightFT, height);
                }
            }
        }

        protected override void ParseWeight()
        {
            if (_track3.Length >= 36)
            {
                string weight = _track3.Substring(33, 3).Trim();
                if (!string.IsNullOrEmpty(weight) && ValidateWeight(weight))
                {
                    _fields.Add(AamvaFields.WeightLBS, weight);
                }
            }
        }

        protected override void ParseEyeColor()
        {
            if (_track3.Length >= 42)
            {
                string eyeColor = _track3.Substring(39, 3).Trim();
                if (!string.IsNullOrEmpty(eyeColor) && ValidateEyeColor(eyeColor))
                {
                    _fields.Add(AamvaFields.EyeColor, eyeColor);
                }
            }
        }

        protected override void ParseHairColor()
        {
            if (_track3.Length >= 39)
            {
                string hairColor = _track3.Substring(36, 3).Trim();
                if (!string.IsNullOrEmpty(hairColor) && ValidateHairColor(hairColor))
                {
                    _fields.Add(AamvaFields.HairColor, hairColor);
                }
            }
        }

        protected override void ParseEndorsements()
        {
            if (_track3.Length >= 29)
            {
                string endorsements = _track3.Substring(25, 4).Trim();
                if (!string.IsNullOrEmpty(endorsements))
                {
                    _fields.Add(AamvaFields.EndorsementsCode, endorsements);
                    return;
                }
            }
            AddFailed(AamvaFields.EndorsementsCode);
        }

        protected override void ParseClass()
        {
            if (_track3.Length >= 15)
            {
                string classification = _track3.Substring(13, 2).Trim();
                if (!string.IsNullOrEmpty(classification))
                {
                    _fields.Add(AamvaFields.ClassificationCode, classification);
                    return;
                }
            }
            AddFailed(AamvaFields.ClassificationCode);
        }

        protected override void ParseRestrictions()
        {
            if (_track3.Length >= 25)
            {
                string restrictions = _track3.Substring(15, 10).Trim();
                if (!string.IsNullOrEmpty(restrictions))
                {
                    _fields.Add(AamvaFields.RestrictionCode, restrictions);
                    return;
                }
            }
            AddFailed(AamvaFields.RestrictionCode);
        }

        protected override void ParseLicenseNumber()
        {
            var m = Regex.Match(_track2, RegExp.DL_NUMBER);
            if (m.Success)
            {
                // The license number joins the two DL_NUMBER groups before trimming. If both
                // groups are blank, the field is recorded as failed.
                string licenseNumber = (m.Groups[1].Value + m.Groups[2].Value).Trim();
                if (!string.IsNullOrEmpty(licenseNumber))
                {
                    _fields.Add(AamvaFields.LicenseNumber, licenseNumber);
                    return;
                }
            }
            AddFailed(AamvaFields.LicenseNumber);
        }

        protected override void ParseIIN()
        {
            var m = Regex.Match(_track2, RegExp.IIN);
            if (m.Success)
            {
                string iin = m.Groups[1].Value.Trim();
                if (!string.IsNullOrEmpty(iin))
                {
                    _fields.Add(AamvaFields.IIN, iin);
                    return;
                }
            }
            AddFailed(AamvaFields.IIN);
        }

        protected override void ParseBirthdate()
        {
            if (RemainingValidationsIgnored)
                return;

            // DATE_3 yields month, day and year in groups 2, 3 and 4, and they are reordered into
            // yyyyMMdd text.
            var m = Regex.Match(_track2, RegExp.DATE_3);
            if (m.Success)
            {
                var month = m.Groups[2].Value;
                var day = m.Groups[3].Value;
                var year = m.Groups[4].Value;

                var dateText = year + month + day;

                // Handles a day and month written the other way round. For example, month "25",
                // day "03" and year "1990" become "19900325" rather than an invalid month 25.
                if (Int32.Parse(month) > 12 && (Int32.Parse(day) <= 12))
                {
                    dateText = year + day + month;
                }

                DateTime store;
                if (DateTimeExtension.TryParseExact(dateText, "yyyyMMdd", null, System.Globalization.DateTimeStyles.None, out store))
                {
                    _fields.Add(AamvaFields.Birthdate, store.ToString("yyyyMMdd"));
                    return;
                }
            }
            AddFailed(AamvaFields.Birthdate);
        }

        /// <summary>
        /// The jurisdiction is group 1 of the JURISDICTION pattern on track 1. It is stored as the
        /// mailing jurisdiction code, and a blank or missing match records a failure.
        /// </summary>
        protected override void ParseJurisdictionCode()
        {
            //JurisdictionCode
            var m = Regex.Match(_track1, RegExp.JURISDICTION);
            if (m.Success)
            {
                string JurisdictionCode = m.Groups[1].Value.Trim();
                if (!string.IsNullOrEmpty(JurisdictionCode))
                {
                    _fields.Add(AamvaFields.MailingJurisdictionCode, JurisdictionCode);
                    return;
                }
            }
            AddFailed(AamvaFields.MailingJurisdictionCode);
        }


    }
}
