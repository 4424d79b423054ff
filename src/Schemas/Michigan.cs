/*
 * Reads the Michigan DAQ license number, rejects values under 13 characters, and passes only the
 * first two characters through Convert.
 */
using System;

namespace SELVARIA.Schemas
{
	[Schema("MI")]
	class Michigan : Schema
	{
		public override bool LicenseNumber(IdentityCardPresenter presenter, ref string value)
		{
			value = this.Trim(presenter.GetAnyValue(new string[] { "\r\nDAQ", "DAQ" }));

			if (value.Length < 13)
				return false;

			value = this.Convert(value.Substring(0, 2)) + value.Substring(2, value.Length - 2);
			return true;
		}
	}
}
