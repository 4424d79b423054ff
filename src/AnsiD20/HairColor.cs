/*
 * Maps three-letter hair colour codes to readable names through a static dictionary that the
 * static constructor builds once; lookups are exact and case-sensitive under the default string
 * comparer.
 */
using System.Collections.Generic;

namespace SELVARIA.AnsiD20
{
	public static class HairColor
	{
		private static readonly Dictionary<string, string> _codes;

		public static string GetColor(string code)
		{
			string txtCode;
			// A code that is not in the table comes back unchanged, so callers always get a string
			// to show; a null code throws from the dictionary lookup.
			if (HairColor._codes.TryGetValue(code, out txtCode))
			{
				return txtCode;
			}
			return code;
		}

		public static bool Contains(string code)
		{
			return HairColor._codes.ContainsKey(code);
		}

		static HairColor()
		{
			HairColor._codes = new Dictionary<string, string>
			{
				{
					"BAL",
					"Bald"
				},
				{
					"BLK",
					"Black"
				},
				{
					"BLN",
					"Blonde"
				},
				{
					"BLU",
					"Blue"
				},
				{
					"BRO",
					"Brown"
				},
				{
					"GRN",
					"Green"
				},
				{
					"GRY",
					"Gray"
				},
				{
					"ONG",
					"Orange"
				},
				{
					"PNK",
					"Pink"
				},
				{
					"PLE",
					"Purple"
				},
				{
					"RED",
					"Red"
				},
				{
					"SDY",
					"Sandy (Blond)"
				},
				{
					"WHI",
					"White"
				},
				{
					"UNK",
					"Unknown"
				},
				{
					"BRN",
					"Brown"
				},
				{
					"GRE",
					"Green"
				},
				{
					"PIK",
					"Pink"
				}
			};
		}
	}
}
