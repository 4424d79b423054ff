using System.Linq;
using System.Text.RegularExpressions;

namespace SELVARIA.MRZ
{
    static class CharactersValidator
    {
        public static bool IsValid(string[] tracks)
        {
            return tracks.All(i => Regex.IsMatch(i, "^[A-Z0-9<%=>, ]*$"));
        }
    }
}
