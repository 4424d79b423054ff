using System;

namespace SELVARIA.Schemas
{
    [Schema("OH")]
    class Ohio : Schema
    {
        public override bool LicenseNumber(IdentityCardPresenter e, ref string p)
        {
            p = Trim(e.GetAnyValue(new string[] { "DAQ", "DBJ" }));
            if (p.Length < 9 || p.Length != 10)
                return false;
            p = Convert(p.Substring(0, 2)) + Convert(p.Substring(2, 2)) + p.Substring(4, p.Length - 4);
            return true;
        }
    }
}
