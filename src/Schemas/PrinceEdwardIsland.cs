/*
 * Tags a Canada subclass with schema code "PE" and adds nothing, so every behaviour comes from
 * Canada.
 */
namespace SELVARIA.Schemas
{
  [SchemaAttribute("PE")]
  class PrinceEdwardIsland : Canada
  {

  }
}
