/*
 * Base class for parsers that take raw PDF417 text in source and split its data elements into
 * found_bar_codes, keyed by three-character element IDs. A subclass passes the header length and
 * version bounds to the constructor. It must then set source, number_of_entries and the separator
 * characters before calling CreateDictionary. CreateDictionary checks those fields, scans the
 * fixed-width directory after the header for a matching subfile type, reads that entry's offset,
 * and splits everything from that point on. AddFailed collects entries in _failed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using SELVARIA.aamva_parser;

namespace SELVARIA.AamvaPDF417
{
    abstract class AamvaPDF417
    {
        #region Members

        protected Dictionary<string, string> mandatory;
        protected Dictionary<string, string> optional;
        protected List<string> _failed;
        protected Dictionary<string, string> _fields;
        protected Dictionary<string, string> fields_desc;
        /// <summary>
        /// Maps each three-character element ID to its trimmed value. If an ID repeats, the later
        /// value overwrites the earlier one.
        /// </summary>
        protected Dictionary<string, string> found_bar_codes;
        protected string source;
        protected char data_element_separator;
        protected char record_separator;
        protected char segment_terminator;
        protected string file_type;
        /// <summary>
        /// Number of 10-character directory entries that CreateDictionary scans. It must be
        /// positive, or CreateDictionary throws.
        /// </summary>
        protected int number_of_entries;

        /// <summary>
        /// Position in source where the directory begins. The constructor rejects values of zero or
        /// less.
        /// </summary>
        protected readonly int header_length;
        protected readonly int max_aamva_version_number;
        protected readonly int min_aamva_version_number;

        #endregion

        #region Protected Methods

        protected void AddFailed(string e)
        {
            
            this._failed.Add(e);
        }

        /// <summary>
        /// Checks header_length, number_of_entries and source before any use of Substring. It
        /// throws a ParserException if any check fails, and again if no element is parsed.
        /// </summary>
        protected virtual void CreateDictionary()
        {
            if (this.header_length <= 0)
            {
                throw new ParserException(AamvaParserResources.ErrorHeaderSize);
            }
            else if (this.number_of_entries <= 0)
            {
                throw new ParserException(AamvaParserResources.ErrorZeroEntries);
            }
            else if (this.source == null)
            {
                throw new ParserException(AamvaParserResources.ErrorSourceIsNull);
            }

            // Each directory entry is 10 characters wide: a 2-character type code, then a 4-digit
            // offset at idx+2.
            int idx = this.header_length;
            string key = String.Empty;

            for (int i = 0; i < this.number_of_entries; i++)
            {	// deal with data elements
                key = this.source.Substring(idx, 2);
                // On a match, the type is stored in _fields and the loop stops, so idx keeps that
                // entry's position. With no match, idx ends one entry past the last one scanned.
                // Example: header 21 with a match on the second entry gives idx 31, so the offset
                // is read from source[33..36].
                if (key == ProtectedStrings.Get(9564) || key == ProtectedStrings.Get(714))
                {
                    this._fields[ProtectedStrings.Get(4148)] = key;
                    break;
                }
                idx += 10;	// skip to next data element
            }

            // The offset digits are parsed as an int, so "0041" gives 41. Convert.ToInt32 throws a
            // FormatException if those four characters are not a number.
            int data = Convert.ToInt32(this.source.Substring(idx + 2, 4));
            
            if(Char.IsDigit(source[data])){
                data++;
            }
            // Steps back one position when the character just before data is not a digit, the one
            // before that is a digit, and those two characters are not the type code.
            if (data >= 2 && !source.Substring(data - 2, 2).Equals(key) && !Char.IsDigit(source[data - 1]) && Char.IsDigit(source[data - 2]))
                data--;

            int size = this.source.Length - data;
            string values = this.source.Substring(data, size);

            // Drops a leading type code, and then one more leading character when the second
            // prefix matches, so the split starts at the first element.
            if (values.StartsWith(ProtectedStrings.Get(9564)) || values.StartsWith(ProtectedStrings.Get(714)))
                values = values.Substring(2);

            if (values.StartsWith(ProtectedStrings.Get(9572)))
                values = values.Substring(1);

            // Splits on both separators. Adjacent separators produce empty pieces, and the check
            // below discards those along with pieces shorter than three characters.
            string[] codes = values.Split(new char[] { this.data_element_separator, this.segment_terminator });
            foreach (string code in codes)
            {
                if (!string.IsNullOrEmpty(code) && code.Length >= 3)
                {
                    string k = code.Substring(0, 3);
                    // Example: "DCSSMITH \r" gives key "DCS" and value "SMITH".
                    string v = code.Substring(3, code.Length - 3).Trim(new char[] { ' ', '\t', '\r', '\n' });

                    found_bar_codes[k] = v;
                }
            }

            if ((this.found_bar_codes == null) || (this.found_bar_codes.Count == 0))
            {
                throw new ParserException(AamvaParserResources.ErrorBarCodesNullOrEmpty);
            }
        }

        #endregion

        /// <summary>
        /// Creates the collections before validating header, so they exist for every instance that
        /// is built. The version bounds are stored without any check.
        /// </summary>
        protected AamvaPDF417(int header, int max_version, int min_version)
        {
            this._failed = new List<string>();
            this._fields = new Dictionary<string, string>();
            this.fields_desc = new Dictionary<string, string>();
            this.found_bar_codes = new Dictionary<string, string>();

            if (header <= 0)
                throw new ArgumentException(AamvaParserResources.ErrorHeaderSize);

            this.header_length = header;
            this.max_aamva_version_number = max_version;
            this.min_aamva_version_number = min_version;
        }

        /// <summary>
        /// Throws an ArgumentNullException when e is null. Otherwise it sets the process-wide
        /// Debug.IndentLevel to n, which affects every later Debug output.
        /// </summary>
        protected static void Error(int n, Exception e)
        {
            if (e == null)
            {
                throw new ArgumentNullException(ProtectedStrings.Get(9578));
            }

            Debug.IndentLevel = n;
            
        }

    }
}
