/*
 * Alabama overrides: license numbers pass only at eight characters, and each name part comes from
 * splitting DAA1 with one shared pattern, using the base schema when it doesn't match.
 */
using SELVARIA.CF;
using System.Text.RegularExpressions;
namespace SELVARIA.Schemas {
	[Schema("AL")]
	class Alabama : Schema {
	/// <summary>
	/// Five comma-separated parts: first, middle, prefix, last, suffix. First and last must be
	/// non-empty, so "JOHN,,,SMITH,JR" gives fn JOHN, ln SMITH, suffix JR.
	/// </summary>
	private const string NamePattern = "^(?<fn>[^,]+),(?<mn>[^,]*),(?<prefix>[^,]*),(?<ln>[^,]+),(?<suffix>[^,]*)$";
	/// <summary>
	/// Only a trimmed DAQ or DCS value of exactly eight characters passes; Convert gets its first
	/// two.
	/// </summary>
	public override bool LicenseNumber(IdentityCardPresenter card, ref string value) { value = Trim(card.GetAnyValue(new[] { "DAQ", "DCS" })); if (value.Length < 7) return false; if (value.Length != 8) return false; value = Convert(value.Substring(0, 2)) + value.Substring(2, value.Length - 2); return true; }
	/// <summary>
	/// Each name override matches DAA1 afresh. A matched but empty group still returns true, so
	/// base runs only when the pattern fails.
	/// </summary>
	public override bool FirstName(IdentityCardPresenter card, ref string value) { var fullName = card.GetAnyValue(new[] { "DAA1" }); var match = Regex.Match(fullName, NamePattern); if (match.Success) { value = match.Groups["fn"].Value; return true; } return base.FirstName(card, ref value); }
	public override bool LastName(IdentityCardPresenter card, ref string value) { var fullName = card.GetAnyValue(new[] { "DAA1" }); var match = Regex.Match(fullName, NamePattern); if (match.Success) { value = match.Groups["ln"].Value; return true; } return base.LastName(card, ref value); }
	public override bool MiddleName(IdentityCardPresenter card, ref string value) { var fullName = card.GetAnyValue(new[] { "DAA1" }); var match = Regex.Match(fullName, NamePattern); if (match.Success) { value = match.Groups["mn"].Value; return true; } return base.MiddleName(card, ref value); }
	public override bool NameSuffix(IdentityCardPresenter card, ref string value) { var fullName = card.GetAnyValue(new[] { "DAA1" }); var match = Regex.Match(fullName, NamePattern); if (match.Success) { value = match.Groups["suffix"].Value; return true; } return base.NameSuffix(card, ref value); }
	public override bool NamePrefix(IdentityCardPresenter card, ref string value) { var fullName = card.GetAnyValue(new[] { "DAA1" }); var match = Regex.Match(fullName, NamePattern); if (match.Success) { value = match.Groups["prefix"].Value; return true; } return base.NamePrefix(card, ref value); }
	}
}
