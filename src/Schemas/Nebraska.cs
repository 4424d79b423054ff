/*
 * Builds the Nebraska licence number from the card fields.
 */
namespace SELVARIA.Schemas
{
    [Schema("NE")]
    class Nebraska : Schema
    {
        public override bool LicenseNumber(IdentityCardPresenter presenter, ref string licence)
        {
            licence = Trim(presenter.GetAnyValue(new[] { "driver_license_number", "license_number" }));
            // A number shorter than 4 characters after trimming is rejected.
            if (licence.Length < 4) return false;

            // Characters 0–1 pass through Convert, and the rest are appended, so "AB12" becomes
            // Convert("AB") + "12".
            licence = Convert(licence.Substring(0, 2)) + licence.Substring(2, licence.Length - 2) ;
            return true;
        }
    }
}
