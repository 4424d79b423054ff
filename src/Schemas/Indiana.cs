using System;

namespace SELVARIA.Schemas
{
    [Schema("IN")]
    class Indiana : Schema
    {
        public override bool LicenseNumber(IdentityCardPresenter e, ref string p)
        {
            p = Trim(e.GetAnyValue("DAQ", "DLN"));
            if (p.Length >= 10
                && p.Length == 11)
            {
                p = Convert(p.Substring(0, 2))
                    + p.Substring(2, p.Length - 2);
                return true;
            }
            return false;
        }
    }
}
