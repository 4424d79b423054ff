/*
 * Builds the element-code tables from resource text when the object is constructed. Each table
 * maps an element code to a field name, and a non-positive header value is rejected before any
 * table is loaded.
 */
using System;
using System.Collections.Generic;

namespace SELVARIA.AamvaPDF417
{
    class BaseV04 : AamvaPDF417
    {
        public BaseV04(int header, int version) : base(header, version, 0)
        {
            if (header <= 0)
                throw new ArgumentException("aamva_ver_num == 0");

            mandatory = ParseCodes(AamvaParserResources.Aamva2D03MandatoryElements);
            optional = ParseCodes(AamvaParserResources.Aamva2D03OptionalElements);
        }

        /// <summary>
        /// Reads one entry per newline-separated line, taking the first tab-separated column as the
        /// key and the second as the value. Blank lines and lines without a tab are skipped, and
        /// extra columns are ignored. A repeated key makes Dictionary.Add throw ArgumentException.
        /// </summary>
        private Dictionary<string, string> ParseCodes(string bar_codes)
        {
            if (string.IsNullOrEmpty(bar_codes))
                throw new ArgumentException("bar_codes == null");

            Dictionary<string, string> codes = new Dictionary<string, string>();

            string[] lines = bar_codes.Split(new char[] { '\n' });
            foreach (string line in lines)
            {
                if (string.IsNullOrEmpty(line))
                    continue;

                string[] arr = line.Split(new char[] { '\t' });
                if (arr.Length >= 2)
                {
                    codes.Add(arr[0], arr[1]);
                }
            }
            return codes;
        }
    }
}
