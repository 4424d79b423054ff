/*
 * Turns the decoded tracks of a card stripe into a dictionary of named fields, where each Parse
 * method reads _track1, _track2 or _track3 by regex or fixed offset. A successful Parse method
 * adds one entry keyed by an AamvaFields name. A failed one usually adds that name to _failed,
 * though some, such as height and weight, record nothing. Init must run before any Parse call, and
 * a derived parser fills the tracks first. CreateResult then packages the recovered values
 * together with the recovered and failed key lists.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace SELVARIA.HealthCard
{
    /// <summary>
    /// Shared parsing steps for stripe formats; derived classes override the steps whose layout
    /// differs.
    /// </summary>
    internal abstract class HealthCardStipeBase
    {
        /// <summary>
        /// Names of fields that could not be extracted, in the order their Parse methods ran.
        /// </summary>
        protected List<string> _failed;
        /// <summary>
        /// The tracks default to empty so parsers that run before assignment match nothing instead
        /// of throwing.
        /// </summary>
        protected string _track1 = string.Empty;
        protected string _track2 = string.Empty;
        protected string _track3 = string.Empty;

        /// <summary>
        /// Recovered values keyed by AamvaFields names; it is null until Init runs. Dictionary.Add
        /// throws on a repeated key, so each field may be parsed only once per Init.
        /// </summary>
        protected Dictionary<string, string> _fields;

        /// <summary>
        /// Only sets the indent level of System.Diagnostics.Debug output.
        /// </summary>
        protected static void Error(int indentLevel, Exception ex) 
        {
            System.Diagnostics.Debug.IndentLevel = indentLevel;
        }

        /// <summary>
        /// Allocates a fresh dictionary and list, which must happen before each parse so no keys
        /// carry over from a previous card.
        /// </summary>
        protected virtual void Init()
        {
            _fields = new Dictionary<string, string>();
            _failed = new List<string>();
        }

        protected virtual void AddFailed(string value) 
        {
            _failed.Add(value);
        }


        /// <summary>
        /// Requires the second decoded entry to begin with "%B". It indexes entry 1 directly, so
        /// fewer than two entries or an entry shorter than two characters throws
        /// IndexOutOfRangeException.
        /// </summary>
        protected virtual bool ValidateFormat(params string[] mydecodedtracks)
        {
            if (mydecodedtracks[1][0] != '%') 
            {
                return false;
            }

            if (mydecodedtracks[1][1] != 'B') 
            {
                return false;
            }
            
            return true;
        }

        protected virtual void ParseName()
        {
            // The greedy .* runs to the last caret in the track, not the first, and slashes in the
            // captured text become commas.
            var match = Regex.Match(_track1, @"^%B(.*)\^");
            if (match.Success)
            {
                string name = match.Groups[1].Value.Trim();
                if (!string.IsNullOrEmpty(name))
                {
                    _fields.Add(AamvaFields.Name, name.Replace("/", ","));
                    return;
                }
            }

            AddFailed(AamvaFields.Name);
        }

        /// <summary>
        /// Splits a full name into last, first and middle parts; all three outputs are empty when
        /// the pattern fails.
        /// </summary>
        private bool MatchSplitNames(string name, out string last, out string first, out string middle)
        {
            last = string.Empty;
            first = string.Empty;
            middle = string.Empty;

            // Group 1 is the last name, group 2 the comma or whitespace after it, group 3 the
            // first name with an optional capital initial and dot, and group 4 the remaining
            // middle text.
            var match = Regex.Match(name, @"^([\w|\']+)(,|\s)([\w\,|\'\s| |][A-Z]?[\.|\s]?|\s)([\w\,|\'\s| ]*)\s*");
            if (match.Success)
            {
                last = match.Groups[1].Value;
                first = match.Groups[3].Value;
                middle = match.Groups[4].Value;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Token 0 becomes the last name, 1 the first and 2 the middle, each with whitespace runs
        /// collapsed to one space. A missing last or first name is recorded as failed; a missing
        /// middle name is not.
        /// </summary>
        protected void ExtractNames(string[] nameToken)
        {
            if (true)
            {
                if (nameToken.Length > 0)
                {
                    _fields.Add(AamvaFields.LastName, Regex.Replace(nameToken[0], @"\s+", " "));
                }
                else
                {
                    AddFailed(AamvaFields.LastName);
                }

                if (nameToken.Length > 1)
                {
                    _fields.Add(AamvaFields.FirstName, Regex.Replace(nameToken[1], @"\s+", " "));
                }
                else
                {
                    AddFailed(AamvaFields.FirstName);
                }


                if (nameToken.Length > 2)
                {
                    _fields.Add(AamvaFields.MiddleName, Regex.Replace(nameToken[2], @"\s+", " "));
                }
            }
        }

        protected virtual void ParseExpirationDate()
        {
            // Reads two digits for the year and two for the month. Group 3 then takes three
            // characters, the last of which may be a digit, X, x, comma or pipe, and group 4 takes
            // a single digit.
            var match = Regex.Match(_track2, @"^(\d{2})(\d{2})(\d{2}[\d,X|x])(\d)");
            if (match.Success)
            {
                DateTime expireDate;
                string eYear = match.Groups[1].Value;
                string eMonth = match.Groups[2].Value;
                string eDay = match.Groups[3].Value;
                string eCycle = match.Groups[4].Value;
                string expireDateString;

                // Month 00, year 00, or a month above 12 other than 77 returns without adding to
                // _failed. The month group is always two digits, so int.Parse cannot throw here.
                if ((int.Parse(eMonth) == 0) || (int.Parse(eYear) == 0) || (int.Parse(eMonth) > 12 && eMonth != "77"))
                {
                    return;
                }

                // Integer division yields the current century, for example 2025 / 100 = 20, so
                // "25" becomes "2025".
                eYear = (DateTime.Now.Year / 100) + eYear;

                switch (eMonth) 
                {
                    // Month 77 stores DateTime.MaxValue, which formats as "99991231".
                    case "77":
                        _fields.Add(AamvaFields.ExpirationDate, DateTime.MaxValue.ToString("yyyyMMdd"));
                        return;
                    case "01":
                        // Concatenating the int 1 appends the character "1"; eYear "2025" with
                        // eDay "013" gives "20250131".
                        expireDateString = eYear + eDay + 1;
                        if (DateTimeExtension.TryParseExact(expireDateString, "yyyyMMdd", null, DateTimeStyles.None, out expireDate))
                        {
                            // AddMonths clamps to the month's last day; for example, 2025-01-31
                            // becomes 2025-02-28.
                            expireDate = expireDate.AddMonths(1);
                            _fields.Add(AamvaFields.ExpirationDate, expireDate.ToString("yyyyMMdd"));
                            return;
                        }
                        break;
                    case "02":
                        // For month 02, the three-character group is passed as the month argument.
                        eCycle = DateTimeExtension.ValidateDaysInMonth(eYear, eDay, eCycle);
                        expireDateString = eYear + eDay + eCycle;
                        if (DateTimeExtension.TryParseExact(expireDateString, "yyyyMMdd", null, DateTimeStyles.None, out expireDate))
                        {
                            _fields.Add(AamvaFields.ExpirationDate, expireDate.ToString("yyyyMMdd"));
                            return;
                        }
                        break;
                    default:
                        eCycle = DateTimeExtension.ValidateDaysInMonth(eYear, eMonth, eCycle);
                        if (DateTimeExtension.TryParseExact(eYear + eMonth + eCycle, "yyyyMMdd", null, DateTimeStyles.None, out expireDate))
                        {
                            _fields.Add(AamvaFields.ExpirationDate, expireDate.ToString("yyyyMMdd"));
                            return;
                        }
                        break;
                }
            }

         // Reached when the track does not match or when the chosen case's date fails to parse.
         AddFailed(AamvaFields.ExpirationDate);
            
        }

        protected virtual void ParseAddress()
        {
            // Group 1 is the name between the first two carets, group 2 the single character after
            // the second caret, and group 3 the rest up to the next caret; only group 3 is kept.
            var match = Regex.Match(_track1, @"^%B\d+\^([\w|\'|\s|-]*)\^(\w{1})([\w|\'|\s|-|\/|\.]*)\^");
            if (match.Success)
            {
                string address = match.Groups[3].Value.Trim();
                // Collapses runs of two or more whitespace characters; a single space is left as
                // is.
                address = Regex.Replace(address, @"\s\s+", " ");
                if (!string.IsNullOrEmpty(address))
                {
                    _fields.Add(AamvaFields.MailingAddress, address);
                    return;
                }
            }

            AddFailed(AamvaFields.MailingAddress);
        }

        protected virtual void ParseGender()
        {
            // Group 2 starts at the first digit of track 3, so the offsets below are counted from
            // that digit rather than from the track start.
            var match = Regex.Match(_track3, @"^(\D+)(\d.*)");
            if (match.Success)
            {
                string genderText = match.Groups[2].Value;
                if (genderText.Length > 16)
                {
                    // The character at offset 16 needs a length of at least 17, which the > 16
                    // check guarantees.
                    string gender = genderText.Substring(16, 1).Trim();
                    if (!string.IsNullOrEmpty(gender))
                    {
                        _fields.Add(AamvaFields.Gender, gender);
                        return;
                    }
                }
            }

            AddFailed(AamvaFields.Gender);
        }

        /// <summary>
        /// Only the first character is tested against the class; anything after it is ignored.
        /// </summary>
        protected virtual bool ValidateGender(string input)
        {
            return Regex.Match(input, "^[MFX|m|f|x]").Success;
        }

        /// <summary>
        /// Accepts three digits or two digits followed by one capital letter; only the start of
        /// input is checked.
        /// </summary>
        protected virtual bool ValidateHeigth(string input) 
        {
            return Regex.Match(input, "^(\\d{3}|\\d{2}[A-Z]{1})").Success;
        }

        protected virtual bool ValidateWeight(string input) 
        {
            return Regex.Match(input, "^(\\d{3}|\\d{2}[A-Z]{1})").Success;
        }

        protected virtual bool ValidateHairColor(string input) 
        {
            return Regex.Match(input, "^([A-Z]{3})").Success;
        }

        protected virtual bool ValidateEyeColor(string input) 
        {
            return Regex.Match(input, "^([A-Z]{3})").Success;
        }

        protected virtual void ParseHeight()
        {
            var match = Regex.Match(_track3, @"^(\D+)(\d.*)");
            if (match.Success)
            {
                string heightText = match.Groups[2].Value;
                if (heightText.Length >= 20)
                {
                    // Offsets 17 to 19 from the first digit, so the text must be at least 20
                    // characters long.
                    string height = heightText.Substring(17, 3);
                    if (!string.IsNullOrEmpty(height) && ValidateHeigth(height))
                    {
                        // A digits-plus-letter value such as "17C" is stored as HeightCM, while
                        // three digits such as "510" go to HeightFT. Neither branch records a
                        // failure.
                        var match2 = Regex.Match(height, @"^\d{2}[A-Z]{1}");
                        if (match2.Success)
                        {
                            _fields.Add(AamvaFields.HeightCM, height);
                            return;
                        }

                        _fields.Add(AamvaFields.HeightFT, height);
                    }
                }
            }
        }



        protected virtual void ParseWeight()
        {
            var match = Regex.Match(_track3, @"^(\D+)(\d.*)");
            if (match.Success)
            {
                string weightText = match.Groups[2].Value;
                if (weightText.Length >= 23)
                {
                    string weight = weightText.Substring(20, 3);
                    if (!string.IsNullOrEmpty(weight) && ValidateWeight(weight))
                    {
                        int weightValue;
                        // A numeric value above 100 is stored in pounds, for example "180". "075",
                        // or text that does not parse as an int, is stored as KG.
                        if(weight.TryParseInt(out weightValue) && weightValue > 100)
                        {
                            _fields.Add(AamvaFields.WeightLBS, weight);
                            return;
                        }
                        _fields.Add(AamvaFields.WeightKG, weight);
                    }
                }
            }
        }


        protected virtual void ParseLicenseNumber()
        {
            // Takes the digits after "%B" plus the following word, pipe or hyphen characters, so
            // the value stops at the first caret.
            var match = Regex.Match(_track1, @"^%B([0-9]*)([\w|-]*)");
            if (match.Success)
            {
                string identicationNumber = (match.Groups[1].Value + match.Groups[2].Value).Trim();
                if (!string.IsNullOrEmpty(identicationNumber))
                {
                    _fields.Add(AamvaFields.LicenseNumber, identicationNumber);
                    return;
                }
            }

            AddFailed(AamvaFields.LicenseNumber);
        }

        protected virtual void ParseIIN()
        {
            // Captures up to six leading digits after "%B"; a seventh digit is simply left out.
            var match = Regex.Match(_track1, @"^%B([0-9]{1,6})", RegexOptions.IgnoreCase);
            if (match.Success)
            {
                string iin = match.Groups[1].Value;
                if (!string.IsNullOrEmpty(iin))
                {
                    _fields.Add(AamvaFields.IIN, iin);
                    return;
                }
            }

            AddFailed(AamvaFields.IIN);
        }

        protected virtual void ParsePostalCode()
        {
            // Skips the first ten word characters of track 3 and captures the next run of word
            // characters.
            var match = Regex.Match(_track3, @"^\w{10}(\w+)");
            if (match.Success)
            {
                string postalCode = match.Groups[1].Value.Trim();
                if (!string.IsNullOrEmpty(postalCode))
                {
                    // A six-character code gets a space at position 3 ("K1A0B1" becomes "K1A
                    // 0B1"), and a nine-character code gets a hyphen at 5 ("123456789" becomes
                    // "12345-6789"). After the space a code has seven characters, so the two cases
                    // never both apply.
                    if (postalCode.Length == 6)
                    {
                        postalCode = postalCode.Insert(3, " ");
                    }
                    if (postalCode.Length == 9)
                    {
                        postalCode = postalCode.Insert(5, "-");
                    }
                    _fields.Add(AamvaFields.MailingPostalCode, postalCode);
                    return;
                }
            }

            AddFailed(AamvaFields.MailingPostalCode);
        }

        protected virtual void ParseCity()
        {
            // Skips "%" plus 2, 2 and 17 word characters, an optional slash and at least two more
            // word characters, then captures the word run between the next two carets.
            var match = Regex.Match(_track1, @"^%\w{2}\w{2}\w{17}\/?\w{2}\w*\^(\w*)\^");
            if (match.Success)
            {
                string city = match.Groups[1].Value.Trim();
                if (!string.IsNullOrEmpty(city))
                {
                    city = Regex.Replace(city, @"\s+", " ");
                    _fields.Add(AamvaFields.MailingCity, city);
                    return;
                }
            }

            AddFailed(AamvaFields.MailingCity);
        }

        protected virtual void ParseJurisdictionCode()
        {
            // Takes the third and fourth characters after "%", and only if 17 word characters
            // follow them.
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

        protected virtual void ParseBirthdate()
        {
            if (true)
            {
                // The pattern is not anchored, so the first ten-digit run anywhere in track 2 is
                // used: two digits, a four-digit year, then month and day.
                var match = Regex.Match(_track2, @"(\d{2})(\d{4})(\d{2})(\d{2})");
                if (match.Success)
                {
                    DateTime birthDate;
                    string year = match.Groups[2].Value;
                    string month = match.Groups[3].Value;
                    string swappedMonth = match.Groups[1].Value;
                    string day = match.Groups[4].Value;

                    string birthDateString = year + month + day;
                    // Falls back to the leading two digits as the month when the usual month is
                    // invalid. For example, "0619901315" gives month 13, so the result is
                    // "19900615".
                    if (int.Parse(month) > 12 && int.Parse(swappedMonth) <= 12)
                    {
                        birthDateString = year + swappedMonth + day;
                    }


                    if (DateTimeExtension.TryParseExact(birthDateString, "yyyyMMdd", null, DateTimeStyles.None, out birthDate))
                    {
                        _fields.Add(AamvaFields.Birthdate, birthDate.ToString("yyyyMMdd"));
                        return;
                    }
                }
                AddFailed(AamvaFields.Birthdate);
            }
        }

        /// <summary>
        /// recoveredInfo lists _fields keys and failedInfo lists _failed in insertion order; both
        /// are snapshots taken at the time of the call.
        /// </summary>
        protected virtual ParserResult CreateResult()
        {
            var result = new IdentityCardPresenter(_fields);
            var recoveredInfo = _fields.Keys.ToArray();

            var failedInfo = _failed.ToArray();

            return new ParserResult(result, recoveredInfo, failedInfo);
        }
    }
}
