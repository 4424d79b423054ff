/*
 * Parses the text of an AAMVA 2000 PDF417 barcode into named identity fields. Parse resets the
 * per-call dictionaries and then runs ParseHeader, which checks the fixed header and stores the
 * separators and entry count. It then calls the base CreateDictionary and runs PreParseCodes over
 * the mandatory code map and then the optional one, copying each found code's value under its
 * field name. The result wraps _fields in an IdentityCardPresenter, and any exception is passed to
 * Error and yields null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using SELVARIA.aamva_parser;
using DLPLibCE.Properties;

namespace SELVARIA.AamvaPDF417
{
    [AamvaPDF417Parser("AAMVA DL/ID 2000", Priority = 1, Guid = "{18F65553-5CC7-4fc0-A3F1-EEAD2FB9690A}")]
    internal sealed class V01 : BaseV01, IParser
    {
        public ParserResult Parse(string source, string filename)
        {
            // Fresh dictionaries on every call let one instance parse many inputs, since a
            // leftover key would make a later Add throw.
            _fields = new Dictionary<string, string>();
            fields_desc = new Dictionary<string, string>();
            found_bar_codes = new Dictionary<string, string>();
            _fields.Add("BACKGROUND", "White");
            this.source = source;
            // The level is captured before any increment, because an exception skips the matching
            // decrement; the catch blocks pass this level to Error.
            int dblevel = Debug.IndentLevel;

            try
            {
                Debug.IndentLevel++;
                ParseHeader();
                Debug.IndentLevel--;

                CreateDictionary();

                Debug.IndentLevel++;
                PreParseCodes(mandatory, true);
                Debug.IndentLevel--;

                Debug.IndentLevel++;
                PreParseCodes(optional, false);
                Debug.IndentLevel--;

                IdentityCardPresenter pres = new IdentityCardPresenter(_fields);
                return new ParserResult(pres, _fields.Keys.ToArray(), _failed.ToArray());
            }
            catch (ParserException ex)
            {
                Error(dblevel, ex);
                return null;
            }
            catch (Exception ex)
            {
                Error(dblevel, ex);
                return null;
            }
        }

        /// <summary>
        /// Moves the first four characters to the end, so "20301231" becomes "12312030". A non-null
        /// value shorter than four characters makes Substring throw.
        /// </summary>
        private void MoveFirstFourCharactersToEnd()
        {
            string[] modifyKeys = new string[] { AamvaFields.ExpirationDate, AamvaFields.Birthdate, AamvaFields.IssueDate };
            string val = null;
            foreach (string key in modifyKeys)
            {
                if (_fields.TryGetValue(key, out val))
                {
                    if (val != null)
                    {
                        val = val + val.Substring(0, 4);
                        val = val.Remove(0, 4);
                        _fields[key] = val;
                    }
                }
            }
        }

        /// <summary>
        /// Maps each barcode code in the codes dictionary to its field name. A found code stores
        /// its value under that name, and a missing mandatory code adds the field name through
        /// AddFailed. A field name already in _fields makes Add throw, which Parse turns into null.
        /// </summary>
        private void PreParseCodes(Dictionary<string, string> codes, bool mandatory)
        {
            if (codes == null)
                throw new ArgumentNullException("codes");
            foreach (var code in codes.Keys)
            {
                string value;
                if (found_bar_codes.ContainsKey(code) && found_bar_codes.TryGetValue(code, out value))
                {
                    var key = codes[code];
                    _fields.Add(key, value);
                }
                else if (mandatory)
                    AddFailed(codes[code]);
            }
        }

        public V01()
            : base(19, 1)
        {

        }

        /// <summary>
        /// Header layout: '@' at 0, the element separator at 1, the record separator at 2, the
        /// segment terminator at 3, a five-character file type at 4, a six-character IIN at 9, a
        /// two-digit version at 15 and a two-digit entry count at 17.
        /// </summary>
        private void ParseHeader()
        {
            if (source.Length <= header_length)
                throw new ParserException(AamvaParserResources.ErrorHeaderSize);
            if (source[0] != '@')
                throw new ParserException(AamvaParserResources.ComplianceIndicatorNotFound);
            data_element_separator = source[1];
            record_separator = source[2];
            // The record separator may only be 0x1E, 0x1C or the character '6'.
            if (record_separator != '\x1e' && record_separator != '\x1c' && record_separator != '6')
                throw new ParserException(AamvaParserResources.RecordSeparatorNotFound);
            segment_terminator = source[3];
            file_type = source.Substring(4, 5);
            if (file_type.Trim() != "ANSI")
                throw new ParserException("File type not found");
            _fields.Add(AamvaFields.IIN, source.Substring(9, 6));
            // Non-digit text here makes Convert.ToInt32 throw a FormatException, which the general
            // catch in Parse turns into null.
            if (max_aamva_version_number != Convert.ToInt32(source.Substring(15, 2)))
                throw new ParserException(AamvaParserResources.RecordSeparatorNotFound);
            number_of_entries = Convert.ToInt32(source.Substring(17, 2));
            // A count of zero or less is raised to 1.
            if (number_of_entries <= 0)
                number_of_entries = 1;
        }
    }
}
