namespace SELVARIA.AamvaPDF417 {
    using System;
    using System.Collections.Generic;

    class BaseV02 : AamvaPDF417 {
        #region Constructors

        public BaseV02(int size_sign_and_version_header, int aamva_version_number)
            : base(size_sign_and_version_header, aamva_version_number, 0) {
                // The base constructor has already run with this value before the check rejects
                // zero or negative sizes.
                if (size_sign_and_version_header <= 0) {
                    throw new ArgumentException(AamvaParserResources.ErrorHeaderVersionSizeTooSmall);
                }

            // Set up the codes for this version
            mandatory = CreateCodes(AamvaParserResources.Aamva2D03MandatoryElements);
            optional = CreateCodes(AamvaParserResources.Aamva2D03OptionalElements);
        }

        #endregion

        #region Utility Methods

        /// <summary>
        /// Builds a code-to-element map from the resource text, one entry per usable line.
        /// </summary>
        Dictionary<string, string> CreateCodes(string src) {
            // The string src is expected to be a string that contains tab-delimited code/element pairs 
            // separated by new lines
            // eg:
            //  DAA  -  customer full name
            //  DAD  -  middle names if any

            Dictionary<string, string> codes = null;
            if (!string.IsNullOrEmpty(src)) {
                codes = new Dictionary<string, string>();
                // Only '\n' separates lines, so CRLF text leaves a trailing '\r' on each element
                // value.
                var lines = src.Split('\n');
                foreach (var line in lines) {
                    if (!string.IsNullOrEmpty(line)) {
                        string[] sides = line.Split('\t');

                        // Lines without a tab are skipped, and any fields after the second are
                        // ignored.
                        if (2 <= sides.Length) {
                            // A repeated code makes Add throw, which aborts construction of the
                            // parser.
                            codes.Add(sides[0], sides[1]);
                        }
                    }
                }
            }
            else {
                // Null and empty input both end up here, so a returned map is never null.
                throw new ArgumentException(AamvaParserResources.ErrorStringIsNull);
            }

            // This can possible return an empty set
            return codes;
        }

        #endregion
    }
}
