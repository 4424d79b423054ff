using System;

namespace SELVARIA.Schemas
{
    class Canada : Schema
    {
        public override bool Address(IdentityCardPresenter parcer, ref string value)
        {
            value = CleanUpAddress(parcer, value);
            return true;
        }


        protected string CleanUpAddress(IdentityCardPresenter parcer, string value)
        {
            if (value == null)
                throw new ArgumentNullException("value");
            var result = value.Replace(", " + parcer.City + ", " + parcer.JurisdictionCode + ", " + parcer.PostalCode, "");

            return result.Replace(", " + parcer.City + ", " + parcer.JurisdictionCode, "")
                .Replace(", " + parcer.City, "").Trim(IdentityCardPresenter.nameSeparators);
        }
    }

    [Schema("YT")]
    class YukonTerritory : Canada
    {
    }
}
