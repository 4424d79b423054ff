/*
 * Parses a three-track magnetic stripe from a driving licence or ID card in the layout named AAMVA
 * DL/ID 2000 in its attribute. Parse resets state with Init, splits the source into three tracks
 * and checks the format. It then runs field extractors in a fixed order; each reads the tracks
 * held in the base class and either adds a value to _fields or records the field as failed, and
 * CreateResult builds the result from that state. A failed split or format check gives a null
 * result, and so does any exception, which is logged first.
 */
using SELVARIA.aamva_parser;
using System;
using System.Diagnostics;
using System.Globalization;
using System.Text.RegularExpressions;

namespace SELVARIA.MagneticStripe
{
    [MagneticStripeParser("AAMVA DL/ID 2000", Priority = 1, Guid = "{ECD9C723-B41D-4CB7-B09F-F46B9DCC2C5B}")]
    internal sealed class AamvaStripe019_3T : AamvaStipeBase, IParser
    {
        public ParserResult Parse(string source, string scannedText)
        {
            Init();
            try
            {
                // Track 2 keeps its leading ';' while track 3 is captured without its ';'; the
                // greedy groups split at the last '?' positions that still let the whole pattern
                // match.
                Match m = Regex.Match(source, "%(.+)\\?(;.+)\\?;(.*)\\?", RegexOptions.Compiled);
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
                //Проверка на формат.
                if (!this.ValidateFormat(new string[] { _track1, _track2, _track3 }))
                {
                    return null;
                }

                ParseLicenseNumber();
                ParseName();
                ParseGender();
                ParseAddress();
                ParseBirthdate();
                ParseJurisdictionCode();
                ParseCity();
                ParsePostalCode();//_track3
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

        protected override bool ValidateFormat(string[] tracks)
        {
            //версия формата
            if (tracks[1][0] != ';') { return false; }
            // Track 2 always starts with ';' because of the split pattern, so the real checks are
            // the '6' and the three characters from offset 1 compared with IIN; a track 2 shorter
            // than four characters makes Substring throw, which Parse turns into null.
            if (tracks[1][1] != '6') { return false; }
            //индификатор
            string iin = tracks[1].Substring(1, 3);
            //DL - drivers license
            if (iin != IIN) { return false; }
            //Проверка версии формата: 05 / 06 / 08 / 09 / 10
            Match m = Regex.Match(tracks[0], @"^[^%]*(05|06|08|09|10)[BCDHLMNPS PJ TW][DP]"); //2000 // drivers license
            // The result is inverted: a first track carrying version 05, 06, 08, 09 or 10, then
            // one character from the listed set, then D or P, is rejected, and only tracks without
            // that marker are accepted.
            if (m.Success)
            { return false; }
            else
            { return true; }

        }

        protected override void ParsePostalCode()
        {
            Match match = Regex.Match(this._track3, "^\\w{2}(\\w{5,10})");
            if (match.Success)
            {
                string value = match.Groups[1].Value.Trim();
                if (!string.IsNullOrEmpty(value))
                {
                    // Nine characters are treated as ZIP+4, so '123456789' becomes '12345-6789';
                    // other lengths from 5 to 10 are kept as read.
                    if (value.Length == 9)
                        value = value.Insert(5, "-");
                    this._fields.Add(AamvaFields.MailingPostalCode, value);
                    return;
                }
            }
            this.AddFailed(AamvaFields.MailingPostalCode);
        }

        protected override void ParseLicenseNumber()
        {
            Match match = Regex.Match(this._track2, "^%?(.+)(?=\\^)\\^(.*)");
            if (match.Success)
            {
                // The greedy first group ends at the last '^', so the text on both sides of it is
                // joined with that '^' dropped.
                string licenseNumber = (match.Groups[1].Value + match.Groups[2].Value).Trim();
                if (!string.IsNullOrEmpty(licenseNumber))
                {
                    this._fields.Add(AamvaFields.LicenseNumber, licenseNumber);
                    return;
                }
            }
            this.AddFailed(AamvaFields.LicenseNumber);
        }
        protected override void ParseBirthdate()
        {
            Match m = Regex.Match(_track2, @"DBB(\d{4})(\d{2})((\d{2}))");
            if (m.Success)
            {
                var strMonth = m.Groups[2].Value;//Месяц
                var tmpDay = m.Groups[4].Value;//День
                var year = m.Groups[1].Value;//год
                var strTothDay = m.Groups[3].Value;
                string dateTmp = year + strMonth + tmpDay;

                // Groups 3 and 4 hold the same two digits. When the month slot is above 12 but the
                // day slot is a valid month, the date is read as year-day-month, so '19902505'
                // becomes 19900525.
                if (Convert.ToInt32(strMonth) > 12
                    && Convert.ToInt32(strTothDay) <= 12)
                {
                    dateTmp = year + strTothDay + strMonth;
                }

                DateTime fDate;
                if (DateTimeExtension.TryParseExact(dateTmp, "yyyyMMdd",
                    null, DateTimeStyles.None, out fDate))
                {
                    _fields.Add(AamvaFields.Birthdate, fDate.ToString("yyyyMMdd"));
                }
                else
                {
                    AddFailed(AamvaFields.Birthdate);
                }
            }
            else
            {
                AddFailed(AamvaFields.Birthdate);
                return;
            }
        }

        protected override void ParseExpirationDate()
        {
            Match m = Regex.Match(_track2, @"DBA\d{2}(\d{2})(\d{2})((\d{2}))");
            if (m.Success)
            {
                var year = m.Groups[1].Value;//Для записи как есть
                var month = m.Groups[2].Value;//Для определения
                var tmpDay = m.Groups[3].Value;//Для записи как есть
                var strTothDay = m.Groups[4].Value;//Для записи как есть

                // && binds tighter than ||, so the method returns without adding or failing the
                // field when the month is 00, the year is 00, or the month is above 12 and is not
                // 77, 88 or 99.
                if (Convert.ToInt32(month) == 0
                    || Convert.ToInt32(year) == 0
                    || Convert.ToInt32(month) > 12
                    && Convert.ToInt32(month) != 77
                    && Convert.ToInt32(month) != 88
                    && Convert.ToInt32(month) != 99)
                    return;
                // Only the last two year digits are kept and the current century is put in front,
                // so '25' becomes '2025' during the 2000s, whatever century the stripe wrote.
                int century = (DateTime.Now.Year) / 100;
                year = Convert.ToString(century, CultureInfo.InvariantCulture) + year;
                switch (month)
                {
                    case NON_EXPIRING:
                        // A non-expiring card is stored as DateTime.MaxValue, which formats as
                        // '99991231'.
                        _fields.Add(AamvaFields.ExpirationDate, DateTime.MaxValue.ToString("yyyyMMdd"));
                        return;
                    case EXPIRES_END_OF_BIRTH_MONTH:
                        {
                            // Here the day slot holds the month; the first of that month plus one
                            // month gives the first day of the next month, so a day slot of '06'
                            // in 2025 yields 20250701.
                            string dateTmp = year + tmpDay + "01";
                            DateTime fDate;
                            if (DateTimeExtension.TryParseExact(dateTmp, "yyyyMMdd",
                                null, DateTimeStyles.None, out fDate))
                            {
                                fDate = fDate.AddMonths(1);
                                _fields.Add(AamvaFields.ExpirationDate,
                                    fDate.ToString("yyyyMMdd"));
                            }
                            else
                            {
                                AddFailed(AamvaFields.ExpirationDate);
                                return;
                            }
                        }
                        break;
                    case EXPIRES_ON_BIRTHDAY:
                        {
                            // The day slot supplies the month here too, and the result of
                            // ValidateDaysInMonth replaces the day before the date is parsed.
                            strTothDay = DateTimeExtension.ValidateDaysInMonth(year, tmpDay, strTothDay);

                            string dateTmp = year + tmpDay + strTothDay;
                            DateTime fDate;
                            if (DateTimeExtension.TryParseExact(dateTmp, "yyyyMMdd",
                                null, DateTimeStyles.None, out fDate))
                            {
                                _fields.Add(AamvaFields.ExpirationDate,
                                    fDate.ToString("yyyyMMdd"));
                            }
                            else
                            {
                                AddFailed(AamvaFields.ExpirationDate);
                                return;
                            }
                        }
                        break;
                    default:
                        {
                            // For an ordinary month the read day is first passed through
                            // ValidateDaysInMonth with the year and month, and its result is used
                            // as the day.
                            strTothDay = DateTimeExtension.ValidateDaysInMonth(year, month, strTothDay);
                            DateTime fDate;

                            string dateTmp = year + month + strTothDay;
                            if (DateTimeExtension.TryParseExact(dateTmp, "yyyyMMdd", null,
                                DateTimeStyles.None, out fDate))
                            {
                                _fields.Add(AamvaFields.ExpirationDate,
                                    fDate.ToString("yyyyMMdd"));
                            }
                            else
                            {
                                AddFailed(AamvaFields.ExpirationDate);
                                return;
                            }
                        }
                        break;
                }
            }
            else
            {
                AddFailed(AamvaFields.ExpirationDate);
            }
        }
    }
}
