/*
 * Reads a three-track health card stripe into named fields. Parse splits the input into _track1,
 * _track2 and _track3 with one compiled, case-insensitive regex and checks track 1 against a
 * format pattern. It then runs each field parser in a fixed order over track 1. Every parser
 * either adds its value to _fields or records a failure through AddFailed, and CreateResult builds
 * the result from that shared state. Any exception in these steps ends the whole parse with a null
 * result.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Text.RegularExpressions;

namespace SELVARIA.HealthCard;

[HealthCardParserAttribute("Health Card", Priority = 1, Guid = "{388C5B41-3587-49DA-AFE3-FC24B2EBBDFB}")]
internal sealed class HealthCardStripe01_3T : HealthCardStipeBase, IParser
{
	public ParserResult Parse(string input, string scannedText)
	{
		Init();
		try
		{
			Match match = Regex.Match(input, StringTable.Get(10604), RegexOptions.IgnoreCase | RegexOptions.Compiled);
			if (match.Success)
			{
				_track1 = match.Groups[1].Value;
				_track2 = match.Groups[2].Value;
				_track3 = match.Groups[3].Value;
			}
			else
			{
				// Input that doesn't split into three tracks yields null before any field parser
				// runs.
				return null;
			}
			if (!ValidateFormat(_track1, _track2, _track3))
			{
				return null;
			}
			ParseLicenseNumber();
			ParseName();
			ParseGender();
			ParseBirthdate();
			ParseIIN();
			ParseExpirationDate();
			ParseIssueDate();
			return CreateResult();
		}
		catch (Exception ex)
		{
			// A non-numeric year makes int.Parse throw in the date parsers. The exception lands
			// here, is logged at the current debug indent level, and null is returned instead of a
			// partial result.
			HealthCardStipeBase.Error(Debug.IndentLevel, ex);
			return null;
		}
	}

	protected override bool ValidateFormat(params string[] tracks)
	{
		// Only track 1 is checked here; the other two tracks are passed in but not read.
		Match match = Regex.Match(tracks[0], StringTable.Get(7226));
		return match.Success;
	}

	protected override void ParseLicenseNumber()
	{
		Match match = Regex.Match(_track1, StringTable.Get(10652), RegexOptions.IgnoreCase);
		if (match.Success)
		{
			string number = match.Groups[StringTable.Get(10694)].Value.Trim();
			if (!string.IsNullOrEmpty(number))
			{
				_fields.Add(StringTable.Get(172), number);
				return;
			}
		}
		AddFailed(AamvaFields.LicenseNumber);
	}

	protected override void ParseName()
	{
		Match match = Regex.Match(_track1, StringTable.Get(10704), RegexOptions.IgnoreCase);
		if (match.Success)
		{
			string name = match.Groups[StringTable.Get(7366)].Value.Trim();
			if (!string.IsNullOrEmpty(name))
			{
				// One table string is replaced by another before storing, so the stored name can
				// differ from the raw track text.
				_fields.Add(AamvaFields.Name, name.Replace(StringTable.Get(9046), StringTable.Get(9052)));
				return;
			}
		}
		AddFailed(AamvaFields.Name);
	}

	protected override void ParseExpirationDate()
	{
		// When table flag 132 is set, the method adds neither a value nor a failure for the
		// expiration date; flags 136 and 140 do the same for the birth and issue dates.
		if (StringTable.IsSet(132))
		{
		}
		else
		{
			Match match = Regex.Match(_track1, StringTable.Get(10802), RegexOptions.IgnoreCase);
			if (match.Success)
			{
				DateTime result = default(DateTime);
				string year = match.Groups[StringTable.Get(11060)].Value;
				string month = match.Groups[StringTable.Get(8432)].Value;
				string day = match.Groups[StringTable.Get(11070)].Value;
				// The two-digit year picks its century prefix. A year such as 45 is above 30 and
				// gets the first prefix, while 12 gets the second.
				string century = ((int.Parse(year) > 30) ? StringTable.Get(11086) : StringTable.Get(11078));
				year = century + year;
				day = DateTimeExtension.ValidateDaysInMonth(year, month, day);
				// Year, month and day are joined and parsed with the same format string that later
				// writes the result, so the stored value is normalised to that format.
				if (DateTimeExtension.TryParseExact(year + month + day, StringTable.Get(4128), null, DateTimeStyles.None, out result))
				{
					_fields.Add(AamvaFields.ExpirationDate, result.ToString(StringTable.Get(4128)));
					return;
				}
			}
			AddFailed(AamvaFields.ExpirationDate);
		}
	}

	protected override void ParseBirthdate()
	{
		if (StringTable.IsSet(136))
		{
		}
		else
		{
			Match match = Regex.Match(_track1, StringTable.Get(11094));
			if (match.Success)
			{
				DateTime result = default(DateTime);
				string year = match.Groups[StringTable.Get(8412)].Value;
				string month = match.Groups[StringTable.Get(8424)].Value;
				string day = match.Groups[StringTable.Get(11070)].Value;
				// Unlike the expiration and issue dates, the birth year gets no century prefix and
				// is parsed exactly as captured.
				if (DateTimeExtension.TryParseExact(year + month + day, StringTable.Get(4128), null, DateTimeStyles.None, out result))
				{
					_fields.Add(AamvaFields.Birthdate, result.ToString(StringTable.Get(4128)));
					return;
				}
			}
			AddFailed(AamvaFields.Birthdate);
		}
	}

	protected override void ParseGender()
	{
		// This uses the same pattern as ParseBirthdate, with gender taken from another named group
		// of that match.
		Match match = Regex.Match(_track1, StringTable.Get(11094));
		if (match.Success)
		{
			string gender = match.Groups[StringTable.Get(11354)].Value;
			if (!string.IsNullOrEmpty(gender))
			{
				_fields.Add(AamvaFields.Gender, gender);
				return;
			}
		}
		AddFailed(AamvaFields.Gender);
	}

	private void ParseIssueDate()
	{
		if (StringTable.IsSet(140))
		{
		}
		else
		{
			Match match = Regex.Match(_track1, StringTable.Get(11364));
			if (match.Success)
			{
				DateTime result = default(DateTime);
				string year = match.Groups[StringTable.Get(11704)].Value;
				string month = match.Groups[StringTable.Get(11714)].Value;
				string day = match.Groups[StringTable.Get(11724)].Value;
				// This uses the same cut-off of 30 as the expiration date, but the day is not
				// passed through ValidateDaysInMonth here.
				string century = ((int.Parse(year) > 30) ? StringTable.Get(11086) : StringTable.Get(11078));
				year = century + year;
				if (DateTimeExtension.TryParseExact(year + month + day, StringTable.Get(4128), null, DateTimeStyles.None, out result))
				{
					_fields.Add(AamvaFields.IssueDate, result.ToString(StringTable.Get(4128)));
					return;
				}
			}
			AddFailed(AamvaFields.IssueDate);
		}
	}

	public HealthCardStripe01_3T()
	{
		ModuleInitializer.Initialize();
		InstanceInitializer.Initialize();
	}

	static HealthCardStripe01_3T()
	{
		ModuleInitializer.Initialize();
	}
}
