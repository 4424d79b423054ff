/*
 * Indiana license-number rule for the "IN" schema code: the trimmed DAQ/DLN value is accepted only
 * at a fixed length.
 */
using System;

namespace SELVARIA.Schemas
{
    [Schema("IN")]
    class Indiana : Schema
    {
        public override bool LicenseNumber(IdentityCardPresenter presenter, ref string value)
        {
            value = Trim(presenter.GetAnyValue("DAQ", "DLN"));
            // Together these conditions accept only length 11; any other length returns false with
            // the trimmed value already written.
            if (value.Length >= 10
                && value.Length == 11)
            {
                value = Convert(value.Substring(0, 2))
                    + value.Substring(2, value.Length - 2);
                return true;
            }
            return false;
        }
    }
}
