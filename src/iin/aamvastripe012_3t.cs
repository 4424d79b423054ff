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

        public ParserResult Parse(string e, string p)
        {
            Init();
            try
            {
                var m = Regex.Match(e, @"^()([^\x0d\x0a]*)\x0a\x0a()([^\x0d\x0a]*)\x0a\x0a([\s\S]*)", RegexOptions.Compiled);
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

                if (!ValidateFormat(new[] { _track1, _track2, _track3 }))
                    return null;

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

        protected override void ParseExpirationDate()
        {
            if (RemainingValidationsIgnored)
                return;

            var m = Regex.Match(_track2, RegExp.DATE_5);

            if (m.Success)
            {
                var dateOfArrival = m.Groups[1].Value;
                var dayOfBirth = m.Groups[2].Value;
                var dateOfBith = m.Groups[3].Value;
                var certainCode = m.Groups[4].Value;

                var d1 = int.Parse(dayOfBirth);
                var d2 = int.Parse(dayOfBirth);
                if (int.Parse(dayOfBirth) == 0 || int.Parse(dateOfArrival) == 0 || (d1 > 12 && d2 != 77 && d2 != 88 && d2 != 99))
                    return;

                int yearTwinDigit = DateTime.Now.Year / 100;

                dateOfArrival = yearTwinDigit + dateOfArrival;

                switch (dayOfBirth)
                {
                    case MRZ:
                        _fields.Add(AamvaFields.ExpirationDate, DateTime.MaxValue.ToString("yyyyMMdd"));
                        return;
                    case UNLIMITED_AAMVA_2006_EXPIRATION:
                        {
                            string storeMonth = dateOfArrival + dateOfBith + "01";
                            DateTime dya;
                            if (DateTimeExtension.TryParseExact(storeMonth, "yyyyMMdd", null, System.Globalization.DateTimeStyles.None, out dya))
                            {
                                dya = dya.AddMonths(1);
                                _fields.Add(AamvaFields.ExpirationDate, dya.ToString("yyyyMMdd"));
                                return;
                            }
                            break;
                        }
                    case UNLIMITED:
                        {
                            certainCode = DateTimeExtension.ValidateDaysInMonth(dateOfArrival, dateOfBith, certainCode);
                            string storeMonth = dateOfArrival + dateOfBith + certainCode;
                            DateTime dyaa;
                            if (DateTimeExtension.TryParseExact(storeMonth, "yyyyMMdd", null, System.Globalization.DateTimeStyles.None, out dyaa))
                            {
                                _fields.Add(AamvaFields.ExpirationDate, dyaa.ToString("yyyyMMdd"));
                                return;
                            }
                            break;
                        }
                    default:
                        certainCode = DateTimeExtension.ValidateDaysInMonth(dateOfArrival, dayOfBirth, certainCode);
                        DateTime dt;
                        if (DateTimeExtension.TryParseExact(dateOfArrival + dayOfBirth + certainCode, "yyyyMMdd", null, System.Globalization.DateTimeStyles.None, out dt))
                        {
                            _fields.Add(AamvaFields.ExpirationDate, dt.ToString("yyyyMMdd"));
                            return;
                        }
                        break;
                }
            }
            AddFailed(AamvaFields.ExpirationDate);
        }


        protected override bool ValidateFormat(string[] tracks)
        {
            if (tracks[1][0] != ';') return false;
            if (tracks[1][1] != '6') return false;
            if (tracks[1].Substring(1, 3) != IIN_1) return false;
            if (Regex.Match(tracks[0], RegExp.FORMAT_B_TRACK1).Success)
                return false;
            return true;
        }

        protected override void ParsePostalCode()
        {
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
            if (_track3.Length >= 30)
            {
                string gendersus = _track3.Substring(29, 1).Trim();
                if (!string.IsNullOrEmpty(gendersus) && ValidateGender(gendersus))
                {
                    _fields.Add(AamvaFields.Gender, gendersus);
                    return;
                }
            }
            AddFailed(AamvaFields.Gender);
        }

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
                string cof = _track3.Substring(13, 2).Trim();
                if (!string.IsNullOrEmpty(cof))
                {
                    _fields.Add(AamvaFields.ClassificationCode, cof);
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
                string DL_NUMBER = (m.Groups[1].Value + m.Groups[2].Value).Trim();
                if (!string.IsNullOrEmpty(DL_NUMBER))
                {
                    _fields.Add(AamvaFields.LicenseNumber, DL_NUMBER);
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
                string IIN = m.Groups[1].Value.Trim();
                if (!string.IsNullOrEmpty(IIN))
                {
                    _fields.Add(AamvaFields.IIN, IIN);
                    return;
                }
            }
            AddFailed(AamvaFields.IIN);
        }

        protected override void ParseBirthdate()
        {
            if (RemainingValidationsIgnored)
                return;

            var m = Regex.Match(_track2, RegExp.DATE_3);
            if (m.Success)
            {
                var monthNext = m.Groups[2].Value;
                var runLate = m.Groups[3].Value;
                var year = m.Groups[4].Value;

                var storeMonth = year + monthNext + runLate;

                if (Int32.Parse(monthNext) > 12 && (Int32.Parse(runLate) <= 12))
                {
                    storeMonth = year + runLate + monthNext;
                }

                DateTime store;
                if (DateTimeExtension.TryParseExact(storeMonth, "yyyyMMdd", null, System.Globalization.DateTimeStyles.None, out store))
                {
                    _fields.Add(AamvaFields.Birthdate, store.ToString("yyyyMMdd"));
                    return;
                }
            }
            AddFailed(AamvaFields.Birthdate);
        }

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
