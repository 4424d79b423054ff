/*
 * Parses AAMVA PDF417 text whose header has data element, record and segment separators at
 * positions 1–3. The mandatory and optional code-to-field tables are built once, in the
 * constructor, from tab-separated resource text. Parse resets the per-call dictionaries and runs
 * CheckHeader. It then runs the base class's CreateDictionary, and finally Fill over both tables.
 * Any exception returns null after Error restores the Debug indent.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using SELVARIA.aamva_parser;

namespace SELVARIA.AamvaPDF417
{
    [AamvaPDF417Parser("AAMVA DL/ID 2009", Priority = 1, Guid = "{6BE67AD0-D9DF-49D6-822F-55FBCD154786}")]
    sealed internal class V04_Generic : AamvaPDF417, IParser
    {
        int jurisdiction_version_number = 0;

        /// <summary>
        /// Each line has the form "code&lt;TAB&gt;field"; columns after the second are ignored.
        /// Blank lines and lines without a tab are skipped, and for a repeated code the first line
        /// wins. For example, "XYZ\tField Name\r" yields ("XYZ", "Field Name") because Trim removes
        /// the '\r' left over from splitting on '\n'. Empty input throws, and since the constructor
        /// calls this, construction fails.
        /// </summary>
        Dictionary<string, string> Read(string s)
        {
            if (string.IsNullOrEmpty(s))
                throw new ArgumentException("Argument is null or empty");
            Dictionary<string, string> d = new Dictionary<string, string>();
            string[] lines = s.Split(new[] { '\n' });
            for (int i = 0; i < lines.Length; ++i)
            {
                string line = lines[i];
                if (string.IsNullOrEmpty(line))
                    continue;
                string[] parts = line.Split(new[] { '\t' });
                if (parts.Length >= 2)
                {
                    string key = parts[0].Trim(new char[] { ' ', '\t', '\r', '\n' });
                    string value = parts[1].Trim(new char[] { ' ', '\t', '\r', '\n' });
                    if (!d.ContainsKey(key))
                        d.Add(key, value);
                }
            }
            return d;
        }
        public ParserResult Parse(string data, string fileName)
        {
            _fields = new Dictionary<string, string>();
            fields_desc = new Dictionary<string, string>();
            found_bar_codes = new Dictionary<string, string>();
            _fields.Add("SchemaVersion", "4");
            source = data;
            // Saved so Error can reset indentation if an exception escapes between an increment
            // and its decrement.
            int indent = Debug.IndentLevel;
            try
            {
                Debug.IndentLevel++;
                CheckHeader();
                Debug.IndentLevel--;

                CreateDictionary();

                Debug.IndentLevel++;
                Fill(mandatory, true);
                Debug.IndentLevel--;

                Debug.IndentLevel++;
                Fill(optional, false);
                Debug.IndentLevel--;

                IdentityCardPresenter card = new IdentityCardPresenter(_fields);
                return new ParserResult(card, _fields.Keys.ToArray(), _failed.ToArray());
            }
            catch (ParserException e)
            {
                Error(indent, e);
                return null;
            }
            catch (Exception e)
            {
                Error(indent, e);
                return null;
            }
        }
        /// <summary>
        /// A missing mandatory code is reported through AddFailed; a missing optional code is
        /// skipped. A field name already present is left alone, so the first mapping to reach it
        /// wins and duplicates do not throw.
        /// </summary>
        void Fill(Dictionary<string, string> codes, bool IsMandatoryCodes)
        {
            string value;
            string key_value;
            foreach (string key in codes.Keys)
            {
                if (found_bar_codes.ContainsKey(key) == false)
                {
                    if (IsMandatoryCodes)
                        AddFailed(codes[key]);
                    continue;
                }
                if (found_bar_codes.TryGetValue(key, out value) == false)
                    continue;
                key_value = codes[key];
                if (!_fields.ContainsKey(key_value))
                    _fields.Add(key_value, value);
            }
        }
        public V04_Generic()
            : base(21, 4, 0)
        {
            // The tables are loaded per instance, before any Parse call, so Fill always has both
            // dictionaries.
            mandatory = Read(AamvaParserResources.Aamva2D04HawaiiMandatoryElements);
            optional = Read(AamvaParserResources.Aamva2D04HawaiiOptionalElements);
        }
        private void CheckHeader()
        {
            // The header must be longer than header_length, so the Substring calls up to position
            // 20 stay in range.
            if (source.Length <= header_length)
                throw new ParserException(AamvaParserResources.ErrorHeaderSize);
            if (source[0] != '@')
                throw new ParserException(AamvaParserResources.ComplianceIndicatorNotFound);
            data_element_separator = source[1];
            record_separator = source[2];
            segment_terminator = source[3];
            // Layout: file type at 4–8, IIN at 9–14, version at 15–16, jurisdiction version at
            // 17–18 and entry count at 19–20.
            file_type = source.Substring(4, 5);
            _fields.Add(AamvaFields.IIN, source.Substring(9, 6));

            if (max_aamva_version_number != Convert.ToInt32(source.Substring(15, 2)))
                throw new ParserException(AamvaParserResources.RecordSeparatorNotFound);

            jurisdiction_version_number = Convert.ToInt32(source.Substring(17, 2));

            number_of_entries = Convert.ToInt32(source.Substring(19, 2));
            // A zero or negative entry count becomes 1, so at least one subfile entry is read.
            if (number_of_entries <= 0)
                number_of_entries = 1;
        }
    }
}
