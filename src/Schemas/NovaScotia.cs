/*
 * Nova Scotia schema, inheriting all behavior from Canada unchanged.
 */
using System.Xml.Serialization;

namespace SELVARIA.Schemas
{
    [SchemaAttribute("NS")]
    class NovaScotia : Canada
    {
       
    }
}
