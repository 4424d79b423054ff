/*
 * Builds an Ohio license number from the first present field of two.
 */
using System;

namespace SELVARIA.Schemas
{
    [Schema("OH")]
    class Ohio : Schema
    {
        public override bool LicenseNumber(IdentityCardPresenter presenter, ref string value)
        {
            value = Trim(presenter.GetAnyValue(new string[] { "DAQ", "DBJ" }));
            if (value.Length < 9 || value.Length != 10)
                return false;
            // After zeros are stripped, "1903123456" becomes "S", "C" and "123456", giving
            // "SC123456".
            value = Convert(value.Substring(0, 2)) + Convert(value.Substring(2, 2)) + value.Substring(4, value.Length - 4);
            return true;
        }
    }
}
