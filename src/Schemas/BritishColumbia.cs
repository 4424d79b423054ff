/*
 * Registers "BC" as a schema that behaves exactly like Canada.
 */
namespace SELVARIA.Schemas
{
    [Schema("BC")]
    class BritishColumbia : Canada
    {
    }
}
