/*
 * Labrador keeps Canada's rules but requires license numbers of ten or more characters, converting
 * the first two.
 */
using SELVARIA.CF;
namespace SELVARIA.Schemas {
	[Schema("LB")]
	class Labrador : Canada {
		public override bool LicenseNumber(IdentityCardPresenter card, ref string value) { value = Trim(card.GetAnyValue(new[] { "DAQ", "DCS" })); if (value.Length < 10) return false; value = Convert(value.Substring(0, 2)) + value.Substring(2, value.Length - 2); return true; }
	}
}
