/*
 * Builds a parser variant whose mandatory and optional element tables are loaded from two
 * tab-separated resource texts, each turned into a lookup by ReadElements.
 */
using System;
using System.Collections.Generic;

namespace SELVARIA.AamvaPDF417
{
    class BaseV01 : AamvaPDF417
    {
        public BaseV01(int header, int version)
            : base(header, version, 0)
        {
            // A zero or negative header is rejected before any resource is read.
            if (header <= 0)
                throw new ArgumentException("pFacetCount can not be zero.");

            mandatory = ReadElements(AamvaParserResources.Aamva2D01MandatoryElements);

            optional = ReadElements(AamvaParserResources.Aamva2D01OptionalElements);
        }

        Dictionary<String, String> ReadElements(string pResourceKeys)
        {
            if (string.IsNullOrEmpty(pResourceKeys))
                throw new ArgumentException("pResourceKeys");

            var vResult = new Dictionary<String, String>();

            foreach (string line in pResourceKeys.Split('\n'))
            {
                if (string.IsNullOrEmpty(line))
                    continue;
                var strs = line.Split('\t');
                if (strs.Length >= 2)
                {
                    // The second column becomes the key and the first the value, so a line
                    // "X<tab>Y" maps Y to X; a repeated key makes Add throw.
                    vResult.Add(strs[1], strs[0]);
                }
            }
            return vResult;
        }
    }
}
