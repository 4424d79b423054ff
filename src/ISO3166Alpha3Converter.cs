/*
 * Converts between country names and alpha-3 codes using one name-to-code map. The map is built
 * once, from resource lines made of a code followed by tab-separated names. Lookups by name ignore
 * case, and unknown input gives an empty string.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace SELVARIA
{
    public static class ISO3166Alpha3Converter
    {
        private static readonly Dictionary<string, string> _codesMap;
        static ISO3166Alpha3Converter()
        {
            _codesMap = new Dictionary<string, string>();
            var codes = StringExtention.Split(CommonAccessCardResources.ISO3166codes, new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var line in codes)
            {
                var countryWithCodes = line.Split(new[] { "\t" }, StringSplitOptions.None);
                string alpha3Code = countryWithCodes[0];
                for (int i = 1; i < countryWithCodes.Length; i++)
                {
                    string country = countryWithCodes[i];
                    // Names are stored upper-cased. A name that appears twice makes Add throw
                    // during static initialisation.
                    _codesMap.Add(country.ToUpper(), alpha3Code);
                }
            }
        }

        public static string ToCode(string country)
        {
            _codesMap.TryGetValue(country.ToUpper(), out string code);
            return code ?? "";
        }

        /// <summary>
        /// The scan is linear and case-sensitive, because codes are stored exactly as written in
        /// the resource.
        /// </summary>
        public static bool IsValid(string code)
        {
            return _codesMap.ContainsValue(code);
        }

        public static string ToCountry(string countryCode)
        {
            // When several names share the code, the first matching map entry is returned.
            var country = _codesMap.FirstOrDefault(p => p.Value == countryCode).Key;
            return country ?? "";
        }
    }
}
