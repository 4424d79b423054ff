/*
 * A schema for code "NF" that extends Canada. The licence number is read from DLN or LIC and must
 * have at least ten characters, and its first two characters are rewritten through Convert.
 */
using System;

namespace SELVARIA.Schemas
{
    [SchemaAttribute("NF")]
    internal class Newfoundland : Canada
    {
        public override bool LicenseNumber(IdentityCardPresenter presenter, ref string value)
        {
            value = Trim(presenter.GetAnyValue(new string[] { "DLN", "LIC" }));
            if (value.Length < 10)
                return false;
            value = Convert(value.Substring(0, 2)) + value.Substring(2, value.Length - 2);
            return true;
        }
    }
}
