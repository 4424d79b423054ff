/*
 * Parses AAMVA PDF417 data against mandatory and optional element tables, which the constructor
 * loads from resources. Parse clears the per-call dictionaries, CheckCompliance reads the header
 * including the record separator and jurisdiction version, and the inherited CreateDictionary runs
 * next. ParseFields then copies matching codes into named fields and records missing mandatory
 * ones as failed. Any exception ends the parse with a null result.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using SELVARIA.aamva_parser;

namespace SELVARIA.AamvaPDF417 {
    [AamvaPDF417Parser(
            "AAMVA DL/ID 2009",
            Priority = 1,
            Guid = "{C9D3E112-9B11-4E8A-92A7-EE54B3ACF421}")]
    internal sealed class V05_SA : AamvaPDF417, IParser {
        private int jurisdiction_version;

        /// <summary>
        /// Builds a code-to-name table from text with one entry per newline-separated line and a
        /// tab between code and name, so 'ABC\tName' gives ret['ABC'] = 'Name'. Lines without a tab
        /// are skipped, whitespace and carriage returns are trimmed, and the first entry for a code
        /// wins. Null or empty text throws ArgumentException.
        /// </summary>
        private Dictionary<string, string> InitialiseCodes(string cc) {
            Dictionary<string, string> ret = null;
            if (string.IsNullOrEmpty(cc)) {
                throw new ArgumentException("Codes can not be empty");
            }
            ret = new Dictionary<string, string>();
            foreach (string pair in cc.Split('\n')) {
                if (string.IsNullOrEmpty(pair)) {
                    continue;
                }
                var kv = pair.Split('\t');
                if (kv.Length >= 2) {
                    var code = kv[0].Trim(new[] { ' ', '\t', '\r', '\n' });
                    var v = kv[1].Trim(new[] { ' ', '\t', '\r', '\n' });
                    if (!ret.ContainsKey(code)) {
                        ret.Add(code, v);
                    }
                }
            }
            return ret;
        }
        public ParserResult Parse(string s_data, string raw_data) {
            _fields = new Dictionary<string, string>();
            fields_desc = new Dictionary<string, string>();
            found_bar_codes = new Dictionary<string, string>();
            _fields.Add(Constants.NameOfFormat, Constants.NameOfFormatHawaiiAAMVA2D04);
            source = s_data;
            int indent = Debug.IndentLevel;
            try {
                Debug.IndentLevel++;
                CheckCompliance();
                Debug.IndentLevel--;
                CreateDictionary();
                Debug.IndentLevel++;
                ParseFields(mandatory, true);
                Debug.IndentLevel--;
                Debug.IndentLevel++;
                ParseFields(optional, false);
                Debug.IndentLevel--;
                var presenter = new IdentityCardPresenter(_fields);
                return new ParserResult(presenter, _fields.Keys.ToArray(), _failed.ToArray());
            }
            catch (ParserException ex) {
                Error(indent, ex);
                return null;
            }
            catch (Exception ex) {
                Error(indent, ex);
                return null;
            }
        }
        private void ParseFields(Dictionary<string, string> codes, bool mendatory) {
            string s;
            foreach (string key in codes.Keys) {
                if (found_bar_codes.ContainsKey(key) && found_bar_codes.TryGetValue(key, out s)) {
                    var field_key = codes[key];
                    // The first value for a field name is kept, so two codes that map to one name,
                    // or a name already set from the header, cause no duplicate-key exception.
                    if (!_fields.ContainsKey(field_key)) {
                        _fields.Add(field_key, s);
                    }
                }
                else if (mendatory) {
                    // Only mandatory codes that are absent are recorded as failed; absent optional
                    // codes are ignored.
                    AddFailed(codes[key]);
                }
            }
        }

        /// <summary>
        /// The tables are parsed once per instance, and empty or missing resource text makes the
        /// constructor throw.
        /// </summary>
        public V05_SA() : base(19, 5, 0) {
            mandatory = InitialiseCodes(AamvaParserResources.Aamva2D04HawaiiMandatoryElements);
            optional = InitialiseCodes(AamvaParserResources.Aamva2D04HawaiiOptionalElements);
        }

        private void CheckCompliance() {
            if (source.Length <= header_length) {
                throw new ParserException(AamvaParserResources.ErrorHeaderSize);
            }

            if (source[0] != '@') {
                throw new ParserException(AamvaParserResources.ComplianceIndicatorNotFound);
            }

            // Positions 1 to 3 hold three control characters, so the file type starts at 4 and the
            // issuer number at 9.
            data_element_separator = source[1];
            record_separator = source[2];
            segment_terminator = source[3];
            file_type = source.Substring(4, 5);

            _fields.Add(Constants.IssuerIdentificationNumber, source.Substring(9, 6));

            // A version other than max_aamva_version_number rejects the data; non-digit characters
            // make Convert.ToInt32 throw FormatException, which Parse also turns into null.
            if (max_aamva_version_number != Convert.ToInt32(source.Substring(13, 2))) {
                throw new ParserException(AamvaParserResources.RecordSeparatorNotFound);
            }

            jurisdiction_version = Convert.ToInt32(source.Substring(15, 2));
            number_of_entries = Convert.ToInt32(source.Substring(17, 2));

            // A zero or negative entry count is treated as one entry.
            if (number_of_entries <= 0) {
                number_of_entries = 1;
            }
        }
    }
}
