/*
 * Parses a single-track stripe read whose track 1 begins with "%O". Parse splits on NUL, drops
 * blank pieces, accepts exactly one remaining piece and runs each field parser against _track1.
 * Most fields are cut at fixed offsets from a regex group over the text before the first '^'. The
 * jurisdiction is fixed, and dates and the postal code are found by pattern. Some parsers call
 * AddFailed when a field is missing, while others leave it absent.
 */
using System.Linq;
using System.Text.RegularExpressions;

namespace SELVARIA.MagneticStripe
{
    [MagneticStripeParser("AAMVA DL/ID 2000", Priority = 2, Guid = "{C6314828-E84B-4DEC-AD3D-59E0242E085F}")]
	internal sealed class OHStripe01_1T : AamvaStipeBase, IParser
	{
		public ParserResult Parse(string source, string scannedText)
		{
			Init();

			try
			{
				string[] payloads = Regex.Split(source, "\0");
				payloads = payloads.Where(x => x.Length > 1).Where(e => !string.IsNullOrEmpty(e.Replace("\r", "").Replace("\u0001", ""))).ToArray();
				// More than one piece is rejected. With no pieces, ValidateFormat indexes past the
				// end and the exception is caught below, so both cases give null.
				if (payloads.Length > 1 || !ValidateFormat(payloads)) return null;

				_track1 = payloads[0];

				ParseLicenseNumber();
				ParseName();
				ParseAddress();
				ParseBirthdate();
				ParseJurisdictionCode();
				ParseCity();
				ParseIIN();
				ParseExpirationDate();
				ParsePostalCode();
				ParseGender();
				ParseEndorsements();
				ParseRestrictions();
				ParseClass();
				ParseHeight();
				ParseWeight();
				ParseEyeColor();
				ParseHairColor();

				return CreateResult();
			}
			catch (System.Exception ex)
			{
				Error(System.Diagnostics.Debug.IndentLevel, ex);
			}

			return null;
		}

		protected override bool ValidateFormat(string[] payloads)
		{
			if (payloads[0].StartsWith("%O"))
				return true;

			return false;

		}

		/// <summary>
		/// Reads four two-digit groups after the first '$': year, month, an alternate month and
		/// day. A 00 year or month, or a month above 12 other than 77, 88 or 99, returns without
		/// recording anything. A date that still fails to parse calls AddFailed.
		/// </summary>
		protected override void ParseExpirationDate()
		{
			Match match = Regex.Match(_track1, @"\$([0-9]{2})([0-9]{2})([0-9]{2})([0-9]{2})");

			if (match.Success)
			{
				var year = match.Groups[1].Value;
				var month = match.Groups[2].Value;
				var alt_month = match.Groups[3].Value;
				var days = match.Groups[4].Value;

				var month2 = int.Parse(month);

				if ((int.Parse(month) == 0) || (int.Parse(year) == 0) || (month2 > 12 && month2 != 77 && month2 != 88 && month2 != 99))
					return;

				System.DateTime nowDate = System.DateTime.Now;

				// The current century is prefixed as text. In 2024 the century is 20, so year "27"
				// becomes "2027".
				int century = nowDate.Year / 100;
				year = century + year;

				// The two-digit month text is compared with the special-value constants. Ordinary
				// months fall through to the general case after the switch.
				switch (month)
				{
					case NON_EXPIRING:
						_fields.Add(AamvaFields.ExpirationDate, System.DateTime.MaxValue.ToString("yyyyMMdd"));
						return;
					case EXPIRES_END_OF_BIRTH_MONTH:
						{
							// Expiry is the first day of the month after the alternate month. Year
							// "2027" with alternate month "05" gives 20270501, and adding one
							// month gives 20270601.
							var exp_date_88 = year + alt_month + "01";
							if (exp_date_88.TryParseExact("yyyyMMdd", null, System.Globalization.DateTimeStyles.None, out System.DateTime out_date))
							{
								out_date = out_date.AddMonths(1);
								_fields.Add(AamvaFields.ExpirationDate, out_date.ToString("yyyyMMdd"));
								return;
							}
						}
						AddFailed(AamvaFields.ExpirationDate);
						return;
					case EXPIRES_ON_BIRTHDAY:
						{
							// The day is adjusted by ValidateDaysInMonth for the year and
							// alternate month before the date is built.
							days = DateTimeExtension.ValidateDaysInMonth(year, alt_month, days);
							var exp_date_99 = year + alt_month + days;

							if (exp_date_99.TryParseExact("yyyyMMdd", null, System.Globalization.DateTimeStyles.None, out System.DateTime out_date))
							{
								_fields.Add(AamvaFields.ExpirationDate, out_date.ToString("yyyyMMdd"));
								return;
							}
						}
						AddFailed(AamvaFields.ExpirationDate);
						return;
				}
				// General case: the day is adjusted for the year and month, then the three parts
				// are joined and parsed as yyyyMMdd.
				days = DateTimeExtension.ValidateDaysInMonth(year, month, days);

				var exp_date = (year + month + days);

				if (exp_date.TryParseExact("yyyyMMdd", null, System.Globalization.DateTimeStyles.None, out System.DateTime out_date_2))
				{
					_fields.Add(AamvaFields.ExpirationDate, out_date_2.ToString("yyyyMMdd"));
					return;
				}

			}

			AddFailed(AamvaFields.ExpirationDate);
		}




		/// <summary>
		/// Takes one character at offset 18 of the value of the group named "N1", only when that
		/// value is longer than 18 characters. Otherwise, or when the character is blank, a failure
		/// is recorded.
		/// </summary>
		protected override void ParseGender()
		{
			Match match1 = Regex.Match(_track1, @"^%O[A-Z]{2}([A-Z]{0,35}?)\^");

			if (match1.Success)
			{
				var name = match1.Groups["N1"].Value;

				if (name.Length > 18)
				{
					var gender = name.Substring(18, 1).Trim();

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
		/// Three characters from offset 19 are kept only if ValidateHeigth accepts them. Unlike
		/// gender, nothing is recorded when this fails.
		/// </summary>
		protected override void ParseHeight()
		{
			Match match1 = Regex.Match(_track1, @"^%O[A-Z]{2}([A-Z]{0,35}?)\^");

			if (match1.Success)
			{
				var name = match1.Groups["N1"].Value;

				if (name.Length > 19)
				{
					var Height = name.Substring(19, 3).Trim();

					if (!string.IsNullOrEmpty(Height))
					{
						if (ValidateHeigth(Height))
						{
							_fields.Add(AamvaFields.HeightFT, Height);
							return;
						}
					}
				}
			}

		}

		/// <summary>
		/// Same scheme as height: three characters from offset 22, checked by ValidateWeight, with
		/// no failure recorded.
		/// </summary>
		protected override void ParseWeight()
		{
			Match match1 = Regex.Match(_track1, @"^%O[A-Z]{2}([A-Z]{0,35}?)\^");

			if (match1.Success)
			{
				var name = match1.Groups["N1"].Value;

				if (name.Length > 22)
				{
					var weigth = name.Substring(22, 3).Trim();

					if (!string.IsNullOrEmpty(weigth))
					{
						if (ValidateWeight(weigth))
						{
							_fields.Add(AamvaFields.WeightLBS, weigth);
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// Three characters from offset 28, checked by ValidateEyeColor, with no failure recorded.
		/// </summary>
		protected override void ParseEyeColor()
		{
			Match match1 = Regex.Match(_track1, @"^%O[A-Z]{2}([A-Z]{0,35}?)\^");

			if (match1.Success)
			{
				var name = match1.Groups["N1"].Value;

				if (name.Length > 28)
				{
					var eyeColor = name.Substring(28, 3).Trim();

					if (!string.IsNullOrEmpty(eyeColor))
					{
						if (ValidateEyeColor(eyeColor))
						{
							_fields.Add(AamvaFields.EyeColor, eyeColor);
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// Three characters from offset 25, checked by ValidateHairColor, with no failure recorded.
		/// </summary>
		protected override void ParseHairColor()
		{
			Match match1 = Regex.Match(_track1, @"^%O[A-Z]{2}([A-Z]{0,35}?)\^");

			if (match1.Success)
			{
				var name = match1.Groups["N1"].Value;

				if (name.Length > 25)
				{
					var hairColor = name.Substring(25, 3).Trim();

					if (!string.IsNullOrEmpty(hairColor))
					{
						if (ValidateHairColor(hairColor))
						{
							_fields.Add(AamvaFields.HairColor, hairColor);
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// Four characters from offset 14, trimmed and stored without further validation. Nothing
		/// is recorded on a miss.
		/// </summary>
		protected override void ParseEndorsements()
		{
			Match match1 = Regex.Match(_track1, @"^%O[A-Z]{2}([A-Z]{0,35}?)\^");

			if (match1.Success)
			{
				var name = match1.Groups["N1"].Value;

				if (name.Length > 14)
				{
					var endorsement = name.Substring(14, 4).Trim();

					if (!string.IsNullOrEmpty(endorsement))
					{
						_fields.Add(AamvaFields.EndorsementsCode, endorsement);
						return;
					}
				}
			}
		}

		/// <summary>
		/// Ten characters from offset 4, trimmed, with no failure recorded.
		/// </summary>
		protected override void ParseRestrictions()
		{
			Match match1 = Regex.Match(_track1, @"^%O[A-Z]{2}([A-Z]{0,35}?)\^");

			if (match1.Success)
			{
				var name = match1.Groups["N1"].Value;

				if (name.Length > 4)
				{
					var restrictions = name.Substring(4, 10).Trim();

					if (!string.IsNullOrEmpty(restrictions))
					{
						_fields.Add(AamvaFields.RestrictionCode, restrictions);
						return;
					}
				}
			}
		}

		/// <summary>
		/// Two characters from offset 2. Unlike most fields in this class, a miss records a
		/// failure.
		/// </summary>
		protected override void ParseClass()
		{
			Match match1 = Regex.Match(_track1, @"^%O[A-Z]{2}([A-Z]{0,35}?)\^");

			if (match1.Success)
			{
				var name = match1.Groups["N1"].Value;

				if (name.Length > 2)
				{
					var Class = name.Substring(2, 2).Trim();

					if (!string.IsNullOrEmpty(Class))
					{
						_fields.Add(AamvaFields.ClassificationCode, Class);
						return;
					}
				}
			}

			AddFailed(AamvaFields.ClassificationCode);
		}

		/// <summary>
		/// Group 1 is the shortest run of at most 35 letters between the two letters after "%O" and
		/// the first '^'. For example, "%OABCDEF^" yields "CDEF". A non-letter before the caret
		/// prevents a match and records a failure.
		/// </summary>
		protected override void ParseLicenseNumber()
		{
			Match match1 = Regex.Match(_track1, @"^%O[A-Z]{2}([A-Z]{0,35}?)\^");

			if (match1.Success)
			{
				System.String DL_Number = match1.Groups[1].Value.Trim();

				if (!string.IsNullOrEmpty(DL_Number))
				{
					_fields.Add(AamvaFields.LicenseNumber, DL_Number);
					return;
				}
			}
			AddFailed(AamvaFields.LicenseNumber);
		}

		/// <summary>
		/// The two letters right after "%O" are stored as the IIN. For example, "%OAB" yields "AB".
		/// </summary>
		protected override void ParseIIN()
		{
			Match match1 = Regex.Match(_track1, @"^%O([A-Z]{2})");

			if (match1.Success)
			{
				var name = match1.Groups[1].Value;

				if (!string.IsNullOrEmpty(name))
				{
					_fields.Add(AamvaFields.IIN, name);
					return;
				}
			}
			AddFailed(AamvaFields.IIN);
		}

		/// <summary>
		/// Matches '^', up to 35 letters, a space, five digits, optional hyphens, up to four digits
		/// and '^'. A nine-digit value such as "123456789" is stored as "12345-6789", and a
		/// hyphenated value is kept as read.
		/// </summary>
		protected override void ParsePostalCode()
		{
			Match match1 = Regex.Match(_track1, @"\^([A-Z]{0,35}?) ([0-9]{5}([\-]+){0,1}([0-9]{0,4}?))\^");

			if (match1.Success)
			{
				var postalCode = match1.Groups[2].Value.Trim();

				if (!string.IsNullOrEmpty(postalCode))
				{
					if (postalCode.Length == 9)
						postalCode = postalCode.Insert(5, "-");

					_fields.Add(AamvaFields.MailingPostalCode, postalCode);
					return;
				}
			}

			AddFailed(AamvaFields.MailingPostalCode);
		}

		/// <summary>
		/// Only the "%O" prefix is checked, and ValidateFormat has already required it, so the
		/// value stored is the constant "OH".
		/// </summary>
		protected override void ParseJurisdictionCode()
		{
			if (_track1.StartsWith("%O"))
			{
				_fields.Add(AamvaFields.MailingJurisdictionCode, "OH");
				return;
			}

			AddFailed(AamvaFields.MailingJurisdictionCode);
		}

		/// <summary>
		/// Finds the first '1' or '2' followed by eleven digits and splits those digits into year,
		/// month and second-month pairs, a four-digit day group and a final digit. year + month +
		/// day is parsed as yyyyMMdd. For example, "120010506153" gives "20"+"01"+"0615", which is
		/// 2001-06-15.
		/// </summary>
		protected override void ParseBirthdate()
		{
			Match match1 = Regex.Match(_track1, @"[12]([0-9]{2})([0-9]{2})([0-9]{2})([0-9]{2}[0-9]{2})([0-9])");

			if (match1.Success)
			{
				var year = match1.Groups[1].Value;
				var month = match1.Groups[2].Value;
				var month2 = match1.Groups[3].Value;
				var day = match1.Groups[4].Value;

				var birthDate = year + month + day;

				// If the month pair exceeds 12 and the second-month pair does not, the second pair
				// replaces it. For example, "13" and "05" give year + "05" + day.
				if ((int.Parse(month) > 12) && (int.Parse(month2) <= 12))
					birthDate = year + month2 + day;

				if (birthDate.TryParseExact("yyyyMMdd", null, System.Globalization.DateTimeStyles.None, out System.DateTime out_date))
				{
					_fields.Add(AamvaFields.Birthdate, out_date.ToString("yyyyMMdd"));
					return;
				}
			}

			AddFailed(AamvaFields.Birthdate);
		}


	}
}
