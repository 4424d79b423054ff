/*
 * Builds the Massachusetts license number from the card's trimmed DocumentNumber or DAQ value,
 * accepting only 10-character values.
 */
using System;
namespace SELVARIA.Schemas
{
    [Schema("MA")]  
    class Massachusetts : Schema
    {
        public override bool LicenseNumber(IdentityCardPresenter idCard, ref string lic)
        {
            lic = Trim(idCard.GetAnyValue(DocumentNumber, "DAQ"));
            if (lic.Length < 9)
                return false;
            // The first two characters pass through Convert and the remaining eight are kept as
            // read.
            if (lic.Length == 10)
                lic = Convert(lic.Substring(0, 2)) + lic.Substring(2, lic.Length - 2);
            else
                return false;
            return true;
        }
    }
}
