/*
 * Registers Saskatchewan as schema "SK", with all rules inherited from Canada.
 */
namespace SELVARIA.Schemas
{
    [Schema("SK")]
    class Saskatchewan : Canada
    {
    }
}
