/*
 * Kentucky license numbers need at least nine trimmed characters, with the first two passed
 * through Convert.
 */
namespace SELVARIA.Schemas {
	[Schema("KY")] 
	class Kentucky : Schema {
		public override bool LicenseNumber(IdentityCardPresenter card, ref string value) { value = Trim(card.GetAnyValue(new[] { "DAQ", "DCS" })); if (value.Length < 9) return false; value = Convert(value.Substring(0, 2)) + value.Substring(2, value.Length - 2); return true; }
	}
}
