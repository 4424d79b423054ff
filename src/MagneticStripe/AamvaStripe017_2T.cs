/*
 * Reads a stripe that carries tracks 1 and 3 into named fields. Parse strips one table string from
 * the input, captures the two tracks as named groups, and accepts them only if track 1 matches one
 * pattern and fails another. The field parsers then read fixed positions or regex groups from the
 * tracks, and each adds a value to _fields or records a failure. CreateResult assembles that
 * shared state, and any exception yields null.
 */
using System;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace SELVARIA.MagneticStripe;

[MagneticStripeParser("AAMVA DL/ID 2000", Priority = 3, Guid = "{A135477F-75A7-48DC-A9F1-82843CF97FC6}")]
internal sealed class AamvaStripe017_2T : AamvaStipeBase, IParser
{
	public ParserResult Parse(string input, string scannedText)
	{
		Init();
		try
		{
			input = input.Replace(StringTable.Get(4122), "");
			Match match = Regex.Match(input, StringTable.Get(10398), RegexOptions.Compiled);
			if (match.Success)
			{
				_track1 = match.Groups[StringTable.Get(10466)].Value;
				_track3 = match.Groups[StringTable.Get(10482)].Value;
			}
			else
			{
				return null;
			}
			// Track 2 is never captured by this parser, so null is passed in its position.
			if (!ValidateFormat(_track1, null, _track3))
			{
				return null;
			}
			ParseLicenseNumber();
			ParseName();
			ParseGender();
			ParseAddress();
			ParseJurisdictionCode();
			ParseCity();
			ParsePostalCode();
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
			AamvaStipeBase.Error(Debug.IndentLevel, ex);
			return null;
		}
	}

	protected override bool ValidateFormat(params string[] tracks)
	{
		Match match = Regex.Match(tracks[0], StringTable.Get(10498));
		if (!match.Success)
		{
			return false;
		}
		// A match on table pattern 7226, the pattern HealthCardStripe01_3T requires of track 1,
		// rejects the input, so the two parsers never both accept the same track 1.
		match = Regex.Match(tracks[0], StringTable.Get(7226));
		if (match.Success)
		{
			return false;
		}
		return true;
	}

	protected override void ParseLicenseNumber()
	{
		Match match = Regex.Match(_track3, StringTable.Get(7818));
		if (match.Success)
		{
			string value = match.Groups[StringTable.Get(7874)].Value;
			// The number starts at index 41 shifted by _offset and runs at most 12 characters. For
			// example, with _offset 0 and a 50-character group, 9 characters are taken from index
			// 41 before trailing '?' are trimmed.
			int start = 41 + _offset;
			if (value.Length > start)
			{
				string text = value.Substring(start, Math.Min(12, value.Length - start)).TrimEnd('?');
				if (!string.IsNullOrEmpty(text))
				{
					_fields.Add(AamvaFields.LicenseNumber, text);
					return;
				}
			}
		}
		AddFailed(AamvaFields.LicenseNumber);
	}

	protected override void ParsePostalCode()
	{
		Match match = Regex.Match(_track3, StringTable.Get(10526));
		if (match.Success)
		{
			string text = match.Groups[StringTable.Get(8560)].Value.Trim();
			if (!string.IsNullOrEmpty(text))
			{
				// A nine-character code gets the table separator inserted after the fifth
				// character, so 123456789 becomes 12345, separator, 6789. Codes of other lengths
				// are stored trimmed.
				if (text.Length == 9)
				{
					text = text.Insert(5, StringTable.Get(8150));
				}
				_fields.Add(AamvaFields.MailingPostalCode, text);
				return;
			}
		}
		AddFailed(AamvaFields.MailingPostalCode);
	}

	protected override void ParseGender()
	{
		Match match = Regex.Match(_track3, StringTable.Get(7818));
		if (match.Success)
		{
			string value = match.Groups[StringTable.Get(7874)].Value;
			// Gender is the single character at index 16 of the same group the license number
			// comes from; a blank there counts as a failure.
			if (value.Length > 16)
			{
				string text = value.Substring(16, 1).Trim();
				if (!string.IsNullOrEmpty(text))
				{
					_fields.Add(AamvaFields.Gender, text);
					return;
				}
			}
		}
		AddFailed(AamvaFields.Gender);
	}

	protected override void ParseJurisdictionCode()
	{
		Match match = Regex.Match(_track1, StringTable.Get(10584));
		if (match.Success)
		{
			// Unlike the other lookups, the code is taken from the first unnamed group.
			string text = match.Groups[1].Value.Trim();
			if (!string.IsNullOrEmpty(text))
			{
				_fields.Add(AamvaFields.MailingJurisdictionCode, text);
				return;
			}
		}
		AddFailed(AamvaFields.MailingJurisdictionCode);
	}

	public AamvaStripe017_2T()
	{
		ModuleInitializer.Initialize();
		InstanceInitializer.Initialize();
	}

	static AamvaStripe017_2T()
	{
		ModuleInitializer.Initialize();
	}
}
