using System;

namespace SELVARIA.Schemas
{
	[Schema("MI")]
	class Michigan : Schema
	{
		public override bool LicenseNumber(IdentityCardPresenter presenter, ref string n)
		{
			n = this.Trim(presenter.GetAnyValue(new string[] { "\r\nDAQ", "DAQ" }));

			if (n.Length < 13)
				return false;

			n = this.Convert(n.Substring(0, 2)) + n.Substring(2, n.Length - 2);
			return true;
		}
	}
}
