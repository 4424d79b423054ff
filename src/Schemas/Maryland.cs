/*
 * Maryland schema: builds the license number from the primary or secondary field, passing its
 * first two characters through Convert.
 */
using System;
using System.Xml.Serialization;

namespace SELVARIA.Schemas
{
    [SchemaAttribute("MD")]
    class Maryland : Schema
    {
        public override bool LicenseNumber(IdentityCardPresenter id, ref string lic_number)
        {
            lic_number = Trim(id.GetAnyValue(new[] { AamvaFields.LicenseNumber, AamvaFields.SecondaryLicenseNumber }));
            // On failure lic_number still holds the trimmed text.
            if (lic_number.Length < 13)
                return false;
            lic_number = Convert(lic_number.Substring(0, 2)) + lic_number.Substring(2, lic_number.Length - 2);
            return true;
        }
    }
}
