/*
 * Parses AAMVA PDF417 text whose header carries only a data element separator and a segment
 * terminator. CheckHeader reads the fixed-position header and must run first, because it sets the
 * separators and number_of_entries that CreateDictionary relies on. CreateDictionary finds the
 * first DL or ID subfile entry, slices out that subfile and splits it into three-character element
 * codes with their values. Fill then maps those codes to field names through the mandatory and
 * optional tables. Any exception along the way makes Parse return null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using SELVARIA.aamva_parser;

namespace SELVARIA.AamvaPDF417
{
    [AamvaPDF417Parser("AAMVA DL/ID 2005", Priority = 1, Guid="{68AF4F18-CF9A-435b-B480-1A9151B2A350}")]
    sealed internal class V03_woRS : BaseV03, IParser
    {
        int jurisdiction_version_number = 0;

        protected override void CreateDictionary()
        {
            // Subfile designator entries follow the header and are 10 characters each: a
            // 2-character type, a 4-digit offset and a 4-digit length. If no entry matches, offset
            // is left just past the last entry examined, and the lines below read from there.
            int offset = header_length;
            string subfile;
            for (int i = 0; i < number_of_entries; ++i)
            {
                subfile = source.Substring(offset, 2);
                if (subfile == "DL" || subfile == "ID")
                {
                    _fields["ObjectType"] = subfile;
                    break;
                }
                offset += 10;
            }

            // The stored offset is 1-based. For example, entry "DL00410278" gives subfile_offset
            // 40 and subfile_length 278. Non-digit text makes Convert.ToInt32 throw, and Parse
            // turns that into null.
            int subfile_offset = Convert.ToInt32(source.Substring(offset + 2, 4)) - 1;
            int subfile_length = Convert.ToInt32(source.Substring(offset + 6, 4));
            // Clamps a length that runs past the end of the data; with offset 40, length 278 and a
            // 300-character source, the length becomes 260.
            if ((subfile_offset + subfile_length) > source.Length)
                subfile_length = source.Length - subfile_offset;

            string subfile_data = source.Substring(subfile_offset, subfile_length);
            // The subfile may repeat its own designator; dropping it keeps the first element code
            // aligned at position 0.
            if (subfile_data.StartsWith("DL") || subfile_data.StartsWith("ID"))
                subfile_data = subfile_data.Substring(2);

            // Splitting on both characters means the trailing terminator and adjacent separators
            // produce empty items, which the loop skips.
            string[] fields = subfile_data.Split(new char[] { data_element_separator, segment_terminator });

            foreach (string item in fields)
            {
                if (string.IsNullOrEmpty(item))
                    continue;
                // Items shorter than three characters are dropped. When a code repeats, the later
                // value overwrites the earlier one.
                if (item.Length >= 3)
                {
                    string key = item.Substring(0, 3);
                    string value = item.Substring(3, item.Length - 3).Trim(new char[] { ' ', '\t', '\r', '\n' });
                    found_bar_codes[key] = value;
                }
            }
        }

        public ParserResult Parse(string data, string fileName)
        {
            // The dictionaries are rebuilt on every call, so a value from a previous Parse does
            // not leak into the next result.
            _fields = new Dictionary<string, string>();
            fields_desc = new Dictionary<string, string>();
            found_bar_codes = new Dictionary<string, string>();
            _fields.Add("SchemaVersion", "3 (w/o RS)");
            source = data;
            // The saved level lets Error restore Debug indentation when an exception interrupts
            // one of the increment/decrement pairs.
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
                // The keys include the SchemaVersion, IIN and ObjectType entries added outside
                // Fill.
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
        /// codes maps element code to field name. A missing mandatory code is recorded through
        /// AddFailed; a missing optional code is ignored. Dictionary.Add throws if the field name
        /// is already in _fields, and Parse catches that and returns null.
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
                _fields.Add(key_value, value);
            }
        }

        public V03_woRS()
            : base(20, 3)
        {
        }

        private void CheckHeader()
        {
            // The check requires strictly more than header_length characters, so every
            // fixed-position Substring below stays in range.
            if (source.Length <= header_length)
                throw new ParserException(AamvaParserResources.ErrorHeaderSize);
            if (source[0] != '@')
                throw new ParserException(AamvaParserResources.ComplianceIndicatorNotFound);
            
            // After the '@' indicator, position 1 is the data element separator and position 2 the
            // segment terminator.
            data_element_separator = source[1];
            segment_terminator = source[2];

            // Layout: file type at 3–7, IIN at 8–13, version at 14–15, jurisdiction version at
            // 16–17 and entry count at 18–19.
            file_type = source.Substring(3, 5);

            _fields.Add(AamvaFields.IIN, source.Substring(8, 6));

            if (max_aamva_version_number != Convert.ToInt32(source.Substring(14, 2)))
                throw new ParserException(AamvaParserResources.RecordSeparatorNotFound);

            jurisdiction_version_number = Convert.ToInt32(source.Substring(16, 2));
            number_of_entries = Convert.ToInt32(source.Substring(18, 2));
            // A zero or negative count is forced to 1, so CreateDictionary always examines at
            // least one entry.
            if (number_of_entries <= 0)
                number_of_entries = 1;
        }
    }
}
