/*
 * Builds the Minnesota license number from the card's trimmed DocumentNumber or DAQ value,
 * returning false below 13 characters.
 */
using System;
namespace SELVARIA.Schemas
{
    [Schema("MN")]  
    class Minnesota : Schema
    {
        public override bool LicenseNumber(IdentityCardPresenter idCard, ref string lic)
        {
            lic = Trim(idCard.GetAnyValue(DocumentNumber, "DAQ"));
            if (lic.Length < 13)
                return false;
            // Moves the last two characters to the front, so a 15-character "ABCDEFGHIJKLMNO"
            // becomes "NOABCDEFGHIJKLM" before Convert.
            if (lic.Length > 13)
                lic = lic.Substring(lic.Length - 2, 2) + lic.Substring(0, lic.Length - 2);
            lic = Convert(lic.Substring(0, 2)) + lic.Substring(2, lic.Length - 2);
            return true;
        }
    }
}
