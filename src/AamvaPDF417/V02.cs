/*
 * Parses a driver-license text laid out with the AAMVA DL/ID 2003 header, and maps its data
 * elements into named fields for an IdentityCardPresenter. Parse clears the shared dictionaries.
 * CheckHeader then validates the fixed-width header and stores separators, IIN and counts, and
 * CreateDictionary runs. MapCodes copies mandatory and then optional elements, logging missing
 * mandatory ones through AddFailed. Any exception is reported with the starting indent level and
 * yields null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using SELVARIA.aamva_parser;

namespace SELVARIA.AamvaPDF417
{
    [AamvaPDF417Parser("AAMVA DL/ID 2003", Priority=1,Guid="{9789CF01-DAEC-4eba-8D97-FEE4E225D7F3}")]
    sealed class V02 : BaseV02, IParser
    {
        /// <summary>
        /// Two-digit jurisdiction version taken from header indices 17–18.
        /// </summary>
        private int jurisdiction_version_number;

        public ParserResult Parse(string data, string p)
        {
            _fields = new Dictionary<string, string>();
            fields_desc = new Dictionary<string, string>();
            found_bar_codes = new Dictionary<string, string>();
            // Seeded so the DAQ key always exists; a mapped DAQ value overwrites it through the
            // indexer in MapCodes.
            _fields.Add("DAQ", "\xff");
            source = data;
            int level = Debug.IndentLevel;
            try
            {
                ++Debug.IndentLevel;
                CheckHeader();
                --Debug.IndentLevel;
                CreateDictionary();
                ++Debug.IndentLevel;
                MapCodes(mandatory, true);
                --Debug.IndentLevel;
                ++Debug.IndentLevel;
                MapCodes(optional, false);
                --Debug.IndentLevel;
                IdentityCardPresenter presenter = new IdentityCardPresenter(_fields);
          return new ParserResult(presenter, _fields.Keys
                .ToArray(), _failed.ToArray<string>());
            }
            catch (ParserException ex)
            {
                AamvaPDF417.Error(level, ex);
                return null;
            }
            catch (Exception ex)
            {
                AamvaPDF417.Error(level, ex);
                return null;
            }
        }

        private void MapCodes(Dictionary<string, string> codes, bool mandatory)
        {
            // Each key is a data element code read from the bar code, and its value is the field
            // name stored in _fields. A mandatory code that is absent adds its field name to the
            // failures, while an absent optional code is skipped.
            foreach (string k in codes.Keys)
            {
                string v;
                if (found_bar_codes.ContainsKey(k)
                    && found_bar_codes.TryGetValue(k, out v))
                {
                    string n = codes[k];
                    _fields[n] = v;
                }
                else if (mandatory)
                    AddFailed(codes[k]);
            }
        }

        /// <summary>
        /// The first argument, 21, equals the number of header characters CheckHeader reads
        /// (indices 0–20).
        /// </summary>
        public V02() : base(21, 2)
        {
        }

        private void CheckHeader()
        {
            if (source.Length <= header_length)
                throw new ParserException(AamvaParserResources.ErrorHeaderSize);
            if (source[0] != '@')
                throw new ParserException(AamvaParserResources.ComplianceIndicatorNotFound);

            data_element_separator = source[1];
            record_separator = source[2];
            // Unlike the AAMVA36 variant, only 0x1E is accepted here.
            if (record_separator != 0x1E)
                throw new ParserException(AamvaParserResources.RecordSeparatorNotFound);

            segment_terminator = source[3];
            file_type = source.Substring(4, 5);
            // The IIN is the six characters at indices 9–14, stored without any character
            // replacement.
            _fields.Add(AamvaFields.IIN, source.Substring(9, 6));
            // The version is two digits at indices 15–16 and must equal max_aamva_version_number
            // exactly.
            if (max_aamva_version_number != Convert
                .ToInt32(source.Substring(15, 2)))
                throw new ParserException(AamvaParserResources
                    .RecordSeparatorNotFound);

            jurisdiction_version_number = Convert
                .ToInt32(source.Substring(17, 2));
            // Entry count from indices 19–20; zero or less is raised to 1.
            number_of_entries = Convert
                .ToInt32(source.Substring(19, 2));
            if (number_of_entries <= 0) number_of_entries = 1;
        }
    }
}
