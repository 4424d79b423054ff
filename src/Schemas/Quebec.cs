/*
 * Registers Quebec as schema "QC", with all rules inherited from Canada.
 */
namespace SELVARIA.Schemas
{
    [Schema("QC")]
    class Quebec : Canada
    {
    }
}
