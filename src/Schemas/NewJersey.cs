/*
 * Reads the New Jersey license number from DLCode or DBA and passes only its first two characters
 * through Convert.
 */
using SELVARIA.aamva_parser;
using System;

namespace SELVARIA.Schemas
{
    [Schema("NJ")]
    internal class NewJersey : Schema
    {
        public override bool LicenseNumber(IdentityCardPresenter pres, ref string ret)
        {
            ret = Trim(pres.GetAnyValue("DLCode", "DBA"));
            // Shorter values return false, leaving the trimmed text in ret.
            if (ret.Length < 15) return false;

            ret = Convert(ret.Substring(0, 2)) + ret.Substring(2, ret.Length - 2);
            return true;
        }
    }
}
