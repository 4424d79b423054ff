/*
 * Binds schema code NU to a class that inherits all of Canada's behavior unchanged.
 */
using System.Net.Mime;

namespace SELVARIA.Schemas
{
	[Schema("NU")]
	class Nunavut : Canada
	{

	}
}
