/*
 * Arizona license rule that accepts only a trimmed ten-character number, passing its first two
 * characters through Convert and keeping the rest.
 */
using System;
using SELVARIA.aamva_parser;

namespace SELVARIA.Schemas
{
    [Schema("AZ")]
    class Arizona : Schema
    {
        public override bool LicenseNumber(IdentityCardPresenter presenter, ref string value)
        {
            value = Trim(presenter.GetAnyValue("LicenseNumber", "LicenseNo"));
            // Nine-character values and values longer than ten are also rejected.
            if (value.Length < 9)
                return false;
            if (value.Length == 10)
            {
                value = Convert(value.Substring(0, 2)) + value.Substring(2, value.Length - 2);
                return true;

            }
            else
            {
                return false;
            }
        }

    }
}
