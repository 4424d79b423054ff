using System.Collections.Generic;

namespace SELVARIA.AnsiD20
{
    /// <summary>
    /// Represents eye colors.
    /// </summary>
    public static class EyeColor
    {
        /// <summary>
        /// Define a dictionary to be used for checking if a color can be normalized.
        /// </summary>
        private static readonly Dictionary<string, string> ColorDictionary;

        /// <summary>
        /// Checks if this color can be normalized and returns the normalized value.
        /// </summary>
        /// <param name="color">Eye color.</param>
        /// <returns>Normalized color name.</returns>
        public static string GetColor(string color)
        {
            string result;
            // Lookup is case-sensitive, and a null color throws from the dictionary; codes not
            // listed come back unchanged.
            if (ColorDictionary.TryGetValue(color, out result))
                return result;

            return color;
        }

        /// <summary>
        /// Checks if a given color exists.
        /// </summary>
        /// <param name="color">Eye color.</param>
        /// <returns>True if the color is known.</returns>
        public static bool Contains(string color)
        {
            // True for listed abbreviations and for the full names used as keys, but false for
            // some normalized results such as "BROWN".
            return ColorDictionary.ContainsKey(color);
        }

        static EyeColor()
        {
            // Several codes share a result: "BRN", "BRO" and "BRW" all normalize to "BROWN".
            ColorDictionary = new Dictionary<string, string>
                                  {
                                      {"BLU", "BLUE"},
                                      {"BLACK", "BLACK"},
                                      {"BRN", "BROWN"},
                                      {"BRO", "BROWN"},
                                      {"GRY", "GRAY"},
                                      {"PNK", "PINK"},
                                      {"BUR", "BURGANDY"},
                                      {"UNK", "UNKNOWN"},
                                      {"GRN", "GREEN"},
                                      {"HAZ", "HAZEL"},
                                      {"MAR", "MAROON"},
                                      {"BLUE", "BLUE"},
                                      {"BLK", "BLACK"},
                                      {"BRW", "BROWN"},
                                      {"GRAY", "GRAY"},
                                      {"MLT", "MULTICOLORED"},
                                  };
        }
    }
}
