/*
 * Reads an AAMVA-style PDF417 barcode string and turns it into named identity-card fields. The
 * constructor loads a table of element codes from a tab-separated resource. Each Parse call resets
 * the per-call dictionaries, checks the fixed-position header, calls CreateDictionary, then copies
 * each element code found in found_bar_codes into _fields under that element's name. Because this
 * per-call state lives in instance fields, concurrent Parse calls on one instance would share it.
 */
using System;
using Debug = System.Diagnostics.Debug;
using System.Collections.Generic;
using System.Linq;
using System.Xml.XPath;
using System.Xml.Serialization;
using IdentityCardPresenter = SELVARIA.IdentityCardPresenter;
using AamvaParserResources = SELVARIA.AamvaParserResources;
using ParserException = SELVARIA.aamva_parser.ParserException;

namespace SELVARIA.AamvaPDF417
{
    /// <summary>
    /// AAMVA DL/ID 2014
    /// http://www.aamva.org/uploadedFiles/MainSite/Content/SpecialPrograms/Card_Design_Specifications_for_Driver_Licenses_and_Identification_Cards_(ver_1.1).pdf
    /// </summary>
    [AamvaPDF417Parser("AAMVA DL/ID 2014", Priority = 1, Guid = "{EECEF276-100D-40AD-8E91-BC3CEF1DCCE8}")]
    internal class V08: AamvaPDF417, IParser
    {
        /* ----- declarations ----- */
        readonly Dictionary<string, PDF417Element> aamva_elements;

        /// <summary>
        /// AAMVA jurisdiction version number.
        /// Up to 99 revisions or updates can be recorded.
        /// Please contact jurisdiction for definition of this number.
        /// </summary>
        protected int jurisdiction_version_number;

        /* ----- static functions ----- */

        static Dictionary<string, PDF417Element> LoadElements(string text)
        {
            if (string.IsNullOrEmpty(text))
                throw new ArgumentException("AAMVA Version 8 DataImportResources");
            var trim = new Func<string, string>(x => { return x.Trim(' ', '\t', '\r', '\n'); });
            var result = new Dictionary<string, PDF417Element>();
            // Splitting only on '\n' is enough for CRLF text, because trim later strips the
            // leftover '\r'.
            var lines = text.Split('\n');

            foreach (var line in lines)
            {
                if (string.IsNullOrEmpty(line) || line.StartsWith("//"))
                    continue;

                var columns = line.Split('\t');

                // The break at the end makes this loop act as an if, so rows with fewer than four
                // tab-separated columns are skipped. Column 2 is never read.
                while (columns.Length >= 4)
                {

                    var el_code = trim(columns[0]);
                    var el_name = trim(columns[1]);
                    var el_spec = trim(columns[3]);
                    var pdf_el = PDF417Element.Create(el_code, el_name, el_spec);

                    // If a code appears twice, the first row wins. Rows for which Create returns
                    // null are dropped.
                    if (pdf_el != null && !result.ContainsKey(el_code))
                        result.Add(el_code, pdf_el);

                    break;
                }
            }
            return result;
        }

        /* ----- declarations functions ----- */
        /// <summary>
        /// Parser.
        /// </summary>
        /// <param name="barCode">Encoded file content.</param>
        /// <param name="requestId">Request ID.</param>
        /// <returns>Parser results.</returns>
        public ParserResult Parse(string barCode, string requestId)
        {
            // These fields must be reset before ParseHeader runs, because ParseHeader adds the IIN
            // entry to _fields and reads source.
            _fields = new Dictionary<string, string>();
            fields_desc = new Dictionary<string, string>();
            found_bar_codes = new Dictionary<string, string>();
            _fields.Add("DEVISE_COUNTRY", "USA");
            source = barCode;

            try
            {
                ParseHeader();
                CreateDictionary();
                ProcessElements(aamva_elements);
                IdentityCardPresenter presenter = new IdentityCardPresenter(_fields);
                // The returned field names include DEVISE_COUNTRY and the IIN as well as the
                // mapped elements.
                return new ParserResult(presenter, _fields.Keys.ToArray(), _failed.ToArray());
            }
            catch (ParserException x)
            {
                // Both catch branches report the error at the current debug indent and return
                // null, so callers must check for null rather than catch.
                Error(Debug.IndentLevel, x);
                return null;
            }
            catch (Exception x)
            {
                Error(Debug.IndentLevel, x);
                return null;
            }
        }

        /// <summary>
        /// Initialize new instance of Aamva DL/ID with no mess.
        /// </summary>
        public V08() : base(21, 8, 7)
        {
            // A header of 21 characters, with AAMVA versions 7 through 8 accepted.
            aamva_elements = LoadElements(AamvaParserResources.Aamva2D08Elements);
        }

        protected V08(int header, int max_version, int min_version) : base(header, max_version, min_version)
        {
            aamva_elements = LoadElements(AamvaParserResources.Aamva2D08Elements);
        }

        private void ProcessElements(Dictionary<string, PDF417Element> elements)
        {
            // Where is lazy, so the filter runs during the foreach. Fields are added in the order
            // of the element table, not the order in the barcode.
            var existing_keys = elements.Keys.Where(k => found_bar_codes.ContainsKey(k));
            string text;
            PDF417Element el;
            foreach (var k in existing_keys)
            {
                if (found_bar_codes.TryGetValue(k, out text))
                {
                    el = elements[k];
                    var name = el.Name;
                    text = ProcessText(el, text);

                    // If two codes share a name, only the first value is kept.
                    if (!_fields.ContainsKey(name))
                        _fields.Add(name, text);
                }
            }
        }

        private string ProcessText(PDF417Element element, string text)
        {
            // Returns the text unchanged.
            return text;
        }

        /// <summary>
        /// Parse header.
        /// </summary>
        protected virtual void ParseHeader()
        {
            // The source must be longer than the header, so a string of exactly 21 characters is
            // rejected.
            if (source.Length <= header_length)
                throw new ParserException(AamvaParserResources.ErrorHeaderSize);

            if (source[0] != '@')
                throw new ParserException(AamvaParserResources.ComplianceIndicatorNotFound);

            // Fixed positions: 1–3 separators, 4–8 file type, 9–14 IIN, 15–16 AAMVA version, 17–18
            // jurisdiction version, 19–20 entry count.
            data_element_separator = source[1];
            record_separator = source[2];
            segment_terminator = source[3];
            file_type = source.Substring(4, 5);
            _fields.Add(AamvaFields.IIN, source.Substring(9, 6));
            // With "08" at positions 15–16 this yields 8, which is inside the default range of
            // 7–8. Non-digit text throws FormatException, which Parse handles in its general
            // catch.
            var aamva_version_number = Convert.ToInt32(source.Substring(15, 2));

            if (min_aamva_version_number > aamva_version_number || max_aamva_version_number < aamva_version_number)
                throw new ParserException(AamvaParserResources.RecordSeparatorNotFound);

            jurisdiction_version_number = Convert.ToInt32(source.Substring(17, 2));
            number_of_entries = Convert.ToInt32(source.Substring(19, 2));

            // A count of zero or less is clamped to 1.
            if (number_of_entries <= 0)
                number_of_entries = 1;
        }
    }
}
