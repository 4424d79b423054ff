/*
 * Reads a Florida license number from DAJ or DAQ, rejects it under 13 characters, and passes its
 * first two characters through Convert.
 */
using System;

namespace SELVARIA.Schemas
{
  [SchemaAttribute("FL")]
  class Florida : Schema
  {
    public override bool LicenseNumber(IdentityCardPresenter presenter, ref string licenseNumber)
    {
      licenseNumber = Trim(presenter.GetAnyValue(new string[] { "DAJ", "DAQ" }));
      if (licenseNumber.Length < 13)
        return false;

      licenseNumber = Convert(licenseNumber.Substring(0, 2)) + licenseNumber.Substring(2, licenseNumber.Length - 2);
      return true;
    }
  }
}
