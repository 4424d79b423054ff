/*
 * Reads a three-track AAMVA magnetic stripe string. Parse splits it into the tracks, and
 * ValidateFormat checks the start and issuer number of track 2 and rejects one track 1 shape. Each
 * field parser then fills the shared fields before CreateResult builds the result. A failed match,
 * a failed validation or any exception gives null.
 */
using System;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace SELVARIA.MagneticStripe
{
    /// <summary>
    /// Parser for magnetic stripes in AAMVA DL/ID 2000 format.
    /// </summary>
    [MagneticStripeParser("AAMVA DL/ID 2000", Priority = 1, Guid = "{A9DBD346-0CF0-4eae-95A2-2222DC807DED}")]
    internal sealed class AamvaStripe011_3T : AamvaStipeBase, IParser
    {
        public ParserResult Parse(string source, string scannedText)
        {
			Init();
			try
            {
				// The string must start with %, hold track 1 up to a ?, track 2 starting with ; up
				// to a ?, then + and track 3 up to a final ? at the very end.
				var match = Regex.Match(source, @"^%(?<track1>.*)\?(?<track2>;.*)\?\+(?<track3>.*)\?(?=$)", RegexOptions.Compiled);
				if (match.Success)
				{
					_track1 = match.Groups[1].Value;
					_track2 = match.Groups[2].Value;
					_track3 = match.Groups[3].Value;
				}
				else
				{
					return null;
				}
				// Validate format of track1, track2, track3
				if (!ValidateFormat(new[] {_track1, _track2, _track3}))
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
                // Exceptions from validation or from the field parsers, such as a track 2 too
                // short for indexing, end here with a null result.
                Error(Debug.IndentLevel, ex);
				return null;
			}
        }

        protected override bool ValidateFormat(string[] trackdata)
        {
            // A6
            var sentinel = trackdata[1][0];
            if (sentinel != ';')
                return false;

            // Track 2 must begin with ; followed by 6. A track 2 of only one character throws at
            // this index.
            var signature = trackdata[1][1];

            if (signature != '6')
                return false;

            // ANSI 636007
            string issuer_identity = trackdata[1].Substring(1, 3);

            // The three characters after the sentinel must equal IIN.
            if (issuer_identity != IIN)
                return false;

            // A match means track 1 has the percent, two-character code and caret-separated shape,
            // and this parser rejects it by returning false.
            Match m = Regex.Match(trackdata[0], @"%(?<code>[^\^]{2})[^\^]+\^[^\^]+\^[^\^]+\?(?=$)");
            if (m.Success)
            {
                return false;
            }
            return true;
        }

        protected override void ParsePostalCode()
        {
            // Skips two characters of track 3 and takes the next eleven, so track 3 needs at least
            // 13 characters. Nine trimmed digits such as 123456789 become 12345-6789.
            Match match = Regex.Match(_track3, @"^.{2}(?<code>.{11})");
            if (match.Success)
            {
                var pc = match.Groups["code"].Value.Trim();
                if (!String.IsNullOrEmpty(pc))
                {
                    if (pc.Length == 9)
                    {
                        pc = pc.Insert(5, "-");
                    }

                    _fields.Add(AamvaFields.MailingPostalCode, pc);
                    return;
                }
            }
            AddFailed(AamvaFields.MailingPostalCode);
        }
    }
}
