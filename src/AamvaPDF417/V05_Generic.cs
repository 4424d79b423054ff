/*
 * Parses an AAMVA PDF417 driver-licence barcode string into named identity fields. Parse resets
 * the per-call dictionaries, reads the fixed-position header, then calls CreateDictionary, then
 * maps the mandatory element codes and afterwards the optional ones onto field names. Both code
 * tables come from tab-separated resource text loaded in the constructor. Any exception during
 * parsing is passed to Error and the call returns null instead of a result.
 */
using SELVARIA.aamva_parser;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace SELVARIA.AamvaPDF417
{
    [AamvaPDF417Parser("AAMVA DL/ID 2009", Priority = 1, Guid = "{50939890-9F36-4DB0-BE4B-1450CA39C04A}")]
    sealed class V05_Generic : AamvaPDF417, IParser
    {
        /// <summary>
        /// Two-digit value read from header offset 17; it is stored but not used further in this
        /// class.
        /// </summary>
        private int jurisdiction_version_number;

        /// <summary>
        /// Each non-empty line has the form code, tab, name, and both parts are trimmed of spaces,
        /// tabs and line breaks. Lines with no tab are skipped, extra columns are ignored, and when
        /// a code repeats, the first line wins.
        /// </summary>
        private Dictionary<string, string> parseCodes(string codes)
        {
            if (string.IsNullOrEmpty(codes)) throw new ArgumentException(nameof(codes));
            Dictionary<string, string> dic = new Dictionary<string, string>();
            string[] lines = codes.Split(new char[] { '\n' });
            foreach (string line in lines)
            {
                if (string.IsNullOrEmpty(line)) continue;
                string[] fields = line.Split('\t');
                if (fields.Length < 2) continue;
                string key = fields[0].Trim(new[] { ' ', '\t', '\r', '\n' });
                string value = fields[1].Trim(new[] { ' ', '\t', '\r', '\n' });
                if (!dic.ContainsKey(key))
                    dic.Add(key, value);
            }
            return dic;
        }

        public ParserResult Parse(string source, string reservedForFutureUse)
        {
            // All result dictionaries are created anew on each call, so one instance can parse
            // several sources in turn.
            _fields = new Dictionary<string, string>();
            fields_desc = new Dictionary<string, string>();
            found_bar_codes = new Dictionary<string, string>();
            _fields.Add("iin", "636026");
            this.source = source;
            int indent = Debug.IndentLevel;
            try
            {
                Debug.IndentLevel++;
                // The header is read before CreateDictionary, so the separators and entry count it
                // sets are available to that step.
                HeaderHandler();
                Debug.IndentLevel--;
                CreateDictionary();

                Debug.IndentLevel++;
                // Mandatory codes are copied before optional ones, and existing keys are never
                // overwritten, so a mandatory value wins when both tables map to the same field
                // name.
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
                // The indent level saved before the try is passed on, because the decrements
                // inside the try are skipped once an exception is thrown.
                Error(indent, ex);
                return null;
            }
            catch (Exception ex)
            {
                Error(indent, ex);
                return null;
            }
        }

        /// <summary>
        /// For each code, a value read from the barcode is stored under that code's field name. If
        /// the code is absent and the table is required, the field name is recorded through
        /// AddFailed.
        /// </summary>
        private void SegmentHandler(Dictionary<string, string> codes, bool required)
        {
            foreach (string code in codes.Keys)
            {
                if (found_bar_codes.ContainsKey(code))
                {
                    found_bar_codes.TryGetValue(code, out string val);
                    var key = codes[code];
                    if(!_fields.ContainsKey(key))
                        _fields.Add(key, val);
                }
                else if (required)
                    AddFailed(codes[code]);
            }
        }

        public V05_Generic() : base(21, 5, 0)
        {
            mandatory = parseCodes(AamvaParserResources.Aamva2D04HawaiiMandatoryElements);
            optional = parseCodes(AamvaParserResources.Aamva2D04HawaiiOptionalElements);
        }

        private void HeaderHandler()
        {
            // The layout is fixed: '@', three separator characters, a 5-character file type, a
            // 6-digit IIN, then three 2-digit numbers at offsets 15, 17 and 19.
            if (source.Length <= header_length) throw new ParserException(AamvaParserResources.ErrorHeaderSize);

            if (source[0] != '@') throw new ParserException(AamvaParserResources.ComplianceIndicatorNotFound);
            this.data_element_separator = source[1];
            this.record_separator = source[2];
            this.segment_terminator = source[3];
            this.file_type = source.Substring(4, 5);
            _fields.Add(AamvaFields.IIN, source.Substring(9, 6));

            // Non-numeric digits make Convert.ToInt32 throw a FormatException, which Parse
            // catches.
            if (max_aamva_version_number != Convert.ToInt32(source.Substring(15, 2))) throw new ParserException(AamvaParserResources.RecordSeparatorNotFound);
            jurisdiction_version_number = Convert.ToInt32(source.Substring(17, 2));
            number_of_entries = Convert.ToInt32(source.Substring(19, 2));
            // An entry count of "00" is treated as 1.
            if (number_of_entries <= 0)
            {
                number_of_entries = 1;
            }
        }
    }
}
