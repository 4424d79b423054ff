/*
 * Wisconsin schema that passes the first two license-number characters through Convert.
 */
namespace SELVARIA.Schemas
{
    [Schema("WI")]
    class Wisconsin : Schema
    {
        public override bool LicenseNumber(IdentityCardPresenter scanModel, ref string output)
        {
            output = Trim(scanModel.GetAnyValue(new string[] { "LicenseNumber", "DAQ" }));
            // Values under 14 characters fail, though output keeps the trimmed value.
            if (output.Length < 14) return false;

            output = Convert(output.Substring(0, 2)) + output.Substring(2, output.Length - 2);

            return true;
        }
    }
}
