/*
 * Parses AAMVA PDF417 licence or ID data whose header has a data element separator and a segment
 * terminator but no record separator. Parse clears the per-call dictionaries. CheckCompliance then
 * reads the fixed-width header, CreateDictionary finds the DL, ID or ZF subfile and splits it into
 * three-character codes, and ParseFields maps those codes to field names. Each step reads state
 * that the step before it sets, and any exception ends the parse with a null result.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using SELVARIA.aamva_parser;

namespace SELVARIA.AamvaPDF417 {
    [AamvaPDF417Parser(
            "PARTIAL AAMVA DL/ID 2000",
            Priority = 3,
            Guid = "{F30C6B20-FC0A-4dff-B2E5-53B8A0E4435D}")]
    internal sealed class V01_woRS : BaseV01, IParser {
        public ParserResult Parse(string s_data, string raw_data) {
            _fields = new Dictionary<string, string>();
            fields_desc = new Dictionary<string, string>();
            found_bar_codes = new Dictionary<string, string>();
            _fields.Add(Constants.NameOfFormat, Constants.NameOfFormatAAMVA);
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
                // Error gets the indent level saved before the increments, because an exception
                // can leave Debug.IndentLevel raised.
                Error(indent, ex);
                return null;
            }
            catch (Exception ex) {
                Error(indent, ex);
                return null;
            }
        }

        private void MoveFirstFourCharactersToEnd() {
            string[] arr_fields = { "DDB_01", "DDB_02", "DDB_03" };
            string s;
            foreach (string f in arr_fields) {
                if (_fields.TryGetValue(f, out s)) {
                    // Rotates the first four characters to the end, so 'ABCDEFGH' becomes
                    // 'EFGHABCD'; a value shorter than four characters makes Substring throw.
                    s = s + s.Substring(0, 4);
                    s = s.Remove(0, 4);
                    _fields[f] = s;
                }
            }
        }

        private void ParseFields(Dictionary<string, string> codes, bool is_mandatory) {
            string s;
            foreach (string key in codes.Keys) {
                if (found_bar_codes.ContainsKey(key) && found_bar_codes.TryGetValue(key, out s)) {
                    var field_key = codes[key];
                    // Add throws if the field name is already present, and Parse turns that into a
                    // null result.
                    _fields.Add(field_key, s);
                }
                else if (is_mandatory) {
                    AddFailed(codes[key]);
                }
            }
        }
        protected override void CreateDictionary() {
            int pos = header_length;
            string original_id_code = null;
            // Each directory entry is ten characters: a two-letter subfile type, a four-digit
            // offset and a four-digit length. If no DL, ID or ZF entry matches, pos ends just past
            // the last entry.
            for (int i = 0; i < number_of_entries; i++) {
                original_id_code = source.Substring(pos, 2);
                if (original_id_code == "ZF" || original_id_code == "DL" || original_id_code == "ID") {
                    _fields["OriginalID"] = original_id_code;
                    break;
                }
                pos += 10;
            }
            // The stored offset is one-based, so entry 'DL00410278' gives offset 40 and length
            // 278. A digit at that position, or a repeat of the subfile type, is skipped before
            // the elements.
            int offset = Convert.ToInt32(source.Substring(pos + 2, 4)) - 1;
            if (Char.IsDigit(source[offset])) {
                offset++;
            }
            if (source.Substring(offset, 2) == original_id_code) {
                offset += 2;
            }
            int len = Convert.ToInt32(source.Substring(pos + 6, 4));
            // Length is clamped to what is left, so a truncated scan still yields the elements
            // present instead of Substring throwing.
            if ((offset + len) > source.Length) {
                len = source.Length - offset;
            }
            string[] temp = source.Substring(offset, len).Split(data_element_separator);
            foreach (string pair in temp) {
                // Pieces shorter than three characters are skipped, and a repeated code keeps its
                // last value.
                if (string.IsNullOrEmpty(pair) || pair.Length < 3) {
                    continue;
                }
                string code1 = pair.Substring(0, 3);
                string value = pair.Substring(3, pair.Length - 3).Trim(new[] { ' ', '\t', '\r', '\n' });
                found_bar_codes[code1] = value;
            }
        }

        public V01_woRS() : base(18, 1) {
        }

        private void CheckCompliance() {
            // Header layout: '@', data element separator, segment terminator, five-character file
            // type, six-digit issuer number, two-digit version and two-digit entry count.
            if (source.Length <= header_length) {
                throw new ParserException(AamvaParserResources.ErrorHeaderSize);
            }

            if (source[0] != '@') {
                throw new ParserException(AamvaParserResources.ComplianceIndicatorNotFound);
            }

            data_element_separator = source[1];
            segment_terminator = source[2];
            file_type = source.Substring(3, 5);

            _fields.Add(Constants.IssuerIdentificationNumber, source.Substring(8, 6));

            if (max_aamva_version_number != Convert.ToInt32(source.Substring(14, 2))) {
                throw new ParserException(AamvaParserResources.RecordSeparatorNotFound);
            }

            number_of_entries = Convert.ToInt32(source.Substring(16, 2));

            // A zero or negative count is raised to 1, so the directory scan still reads one
            // entry.
            if (number_of_entries <= 0) {
                number_of_entries = 1;
            }
        }
    }
}
