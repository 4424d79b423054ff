/*
 * Declares an Alberta schema tagged "AB" that adds nothing beyond its Canada base.
 */
namespace SELVARIA.Schemas
{
	[Schema("AB")]
	class Alberta : Canada
	{
	}
}
