/*
 * Turns one barcode text in AAMVA layout into a dictionary of named fields for the jurisdiction in
 * the attribute. Parse clears the instance state and calls HeaderHandler, which reads the
 * separators, the IIN, the version and the entry count. CreateDictionary then uses those values to
 * split the data into three-character codes and their values in found_bar_codes. Two
 * SegmentHandler passes then copy the mandatory and optional codes into _fields. The order is
 * required, because CreateDictionary depends on the separators and number_of_entries set by
 * HeaderHandler. Any exception goes to Error, and Parse then returns null.
 */
using SELVARIA.aamva_parser;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace SELVARIA.AamvaPDF417
{
    [AamvaPDF417Parser("AAMVA DL/ID 2005", Priority = 1, Guid = "{AEA4F8EB-F4D8-412C-9366-77A7205A6CD9}", CountryCode = "CAN", JC = "AB")]
    internal sealed class V03_AB : BaseV03, IParser
    {
        /// <summary>
        /// Two-digit value read from header offset 17; a non-numeric value makes Convert.ToInt32
        /// throw, and Parse returns null.
        /// </summary>
        private int jurisdiction_version_number;

        public ParserResult Parse(string source, string reservedForFutureUse)
        {
            // New dictionaries on each call, so fields from an earlier parse on the same instance
            // cannot carry over into this result.
            _fields = new Dictionary<string, string>();
            fields_desc = new Dictionary<string, string>();
            found_bar_codes = new Dictionary<string, string>();
            _fields.Add("iin", "600503");
            this.source = source;
            // Saved so that Error can restore the indent level when an exception skips the
            // matching decrements.
            int indent = Debug.IndentLevel;
            try
            {
                Debug.IndentLevel++;
                HeaderHandler();
                Debug.IndentLevel--;
                CreateDictionary();

                Debug.IndentLevel++;
                // The mandatory pass records each missing code with AddFailed, while the optional
                // pass below skips missing codes without a record.
                SegmentHandler(mandatory, true);
                Debug.IndentLevel--;

                Debug.IndentLevel++;
                SegmentHandler(optional, false);
                Debug.IndentLevel--;

                var resultPresenter = new IdentityCardPresenter(_fields);
                return new ParserResult(resultPresenter, _fields.Keys.ToArray(), _failed.ToArray());
            }
            catch (ParserException ex)
            {
                Error(indent, ex);
                return null;
            }
            catch (Exception ex)
            {
                Error(indent, ex);
                return null;
            }
        }

        protected override void CreateDictionary()
        {
            if (header_length <= 0) throw new ParserException(AamvaParserResources.ErrorHeaderSize);
            if (number_of_entries <= 0) throw new ParserException(AamvaParserResources.ErrorZeroEntries);
            if (source == null) throw new ParserException(AamvaParserResources.ErrorSourceIsNull);

            int offset = header_length;
            int entry = 0;
            // Checks subfile designators in 10-character steps after the header, for example at
            // offsets 21, 31 and 41 when header_length is 21. The first one of type "02" or "03"
            // sets document_type; if there is none, the key is never set.
            while (entry < number_of_entries)
            {
                string subfileType = source.Substring(offset, 2);
                if (subfileType == "02" || subfileType == "03")
                {
                    _fields["document_type"] = subfileType;
                    break;
                }
                entry++;
                offset += 10;
            }

            // The data start at fixed offset 27 whatever the scan found; a leading "02" or "03"
            // and then one newline are removed.
            int headerLen = 27;
            int dataLen = source.Length - headerLen;
            string data = source.Substring(headerLen, dataLen);
            if (data.StartsWith("02") || data.StartsWith("03"))
            {
                data = data.Substring(2);
            }
            if (data.StartsWith("\n"))
            {
                data = data.Substring(1);
            }
            // Each piece is a code and its value, so "DAQ123 \r" gives code "DAQ" and value "123";
            // pieces shorter than three characters are skipped, and a repeated code keeps its last
            // value.
            var datas = data.Split(new[] { this.data_element_separator, this.segment_terminator });
            foreach (var item in datas)
            {
                if (string.IsNullOrEmpty(item)) continue;
                if (item.Length < 3) continue;
                var code = item.Substring(0, 3);
                var value = item.Substring(3, item.Length - 3).Trim(new[] { ' ', '\t', '\r', '\n' });
                found_bar_codes[code] = value;
            }
            if (found_bar_codes == null || found_bar_codes.Count == 0) throw new ParserException(AamvaParserResources.ErrorBarCodesNullOrEmpty);
        }

        private void SegmentHandler(Dictionary<string, string> codes, bool required)
        {
            foreach (string code in codes.Keys)
            {
                if (found_bar_codes.ContainsKey(code))
                {
                    found_bar_codes.TryGetValue(code, out string val);
                    var key = codes[code];
                    // Add throws if two codes map to the same name or the key already exists, and
                    // Parse then returns null.
                    _fields.Add(key, val);
                }
                else if (required)
                    AddFailed(codes[code]);
            }
        }

        public V03_AB() : base(21, 3)
        {
        }
        
        private void HeaderHandler()
        {
            // The header must be longer than header_length, because fixed positions up to offset
            // 20 are read below.
            if (source.Length <= header_length) throw new ParserException(AamvaParserResources.ErrorHeaderSize);

            if (source[0] != '@') throw new ParserException(AamvaParserResources.ComplianceIndicatorNotFound);
            this.data_element_separator = source[1];
            this.record_separator = source[2];
            this.segment_terminator = source[3];
            this.file_type = source.Substring(4, 5);
            _fields.Add(AamvaFields.IIN, source.Substring(9, 6));

            // The two digits at offset 15 must equal max_aamva_version_number, otherwise parsing
            // stops with an exception.
            if (max_aamva_version_number != Convert.ToInt32(source.Substring(15, 2)))
                throw new ParserException(AamvaParserResources.RecordSeparatorNotFound);

            jurisdiction_version_number = Convert.ToInt32(source.Substring(17, 2));

            this.number_of_entries = Convert.ToInt32(source.Substring(19, 2));

            // A count of zero or less becomes 1, so CreateDictionary's own check passes and at
            // least one designator is scanned.
            if (number_of_entries <= 0)
                number_of_entries = 1;
        }
    }
}
