/*
 * Canadian schemas strip the city, jurisdiction and postal code from an address so only the street
 * part remains.
 */
using System;

namespace SELVARIA.Schemas
{
    class Canada : Schema
    {
        public override bool Address(IdentityCardPresenter presenter, ref string value)
        {
            value = CleanUpAddress(presenter, value);
            return true;
        }


        protected string CleanUpAddress(IdentityCardPresenter presenter, string value)
        {
            if (value == null)
                throw new ArgumentNullException("value");
            // The longest pattern goes first; e.g. "1 Main St, Whitehorse, YT, Y1A" loses the
            // whole tail, whereas removing ", Whitehorse" first would leave ", YT, Y1A" behind.
            var result = value.Replace(", " + presenter.City + ", " + presenter.JurisdictionCode + ", " + presenter.PostalCode, "");

            return result.Replace(", " + presenter.City + ", " + presenter.JurisdictionCode, "")
                .Replace(", " + presenter.City, "").Trim(IdentityCardPresenter.nameSeparators);
        }
    }

    [Schema("YT")]
    class YukonTerritory : Canada
    {
    }
}
