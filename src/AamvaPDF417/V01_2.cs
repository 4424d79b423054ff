/*
 * Parses an AAMVA DL/ID 2000 PDF417 text into named fields. Parse resets per-call state, then
 * Header validates the fixed header and reads the separators and entry count, which
 * CreateDictionary needs to find the ZC or DL subfile and split it into three-character element
 * codes. AddFields then maps those codes through the mandatory and optional tables, recording
 * missing mandatory ones as failures. Any exception makes Parse return null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using AG.Helpers;
using SELVARIA.aamva_parser;

namespace SELVARIA.AamvaPDF417
{
    [AamvaPDF417Parser(version: "AAMVA DL/ID 2000", Priority = 1, Guid = "{DCE2DFDC-4BC5-4199-B714-C52D8CF8FA2D}")]
    sealed class V01_2 : BaseV01, IParser
    {
        /// <summary>
        /// Header reads the first 19 characters (indices 0 to 18), and CreateDictionary starts its
        /// designator scan at header_length.
        /// </summary>
        public V01_2()
            : base(19, 1)
        {
        }

        protected override void CreateDictionary()
        {
            if (header_length <= 0)
                throw new ParserException(AamvaParserResources.ErrorHeaderSize);
            
            if (number_of_entries <= 0)
                throw new ParserException(AamvaParserResources.ErrorZeroEntries);
            
            if (source == null)
                throw new ParserException(AamvaParserResources.ErrorSourceIsNull);

            // Each subfile designator is 10 characters: a 2-character type, a 4-digit offset and a
            // 4-digit length. With header_length 19, the second designator starts at 29, its
            // offset is read from 31 to 34 and its length from 35 to 38.
            var i = header_length;
            for (var j = 0; j < number_of_entries; j++)
            {
                var str = source.Substring(i, 2);
                if (str == "ZC" || str == "DL")
                {
                    _fields[Schema.Country] = str;
                    break;
                }
                i += 10;
            }

            var offset = Convert.ToInt32(source.Substring(i + 2, 4));
            var length = Convert.ToInt32(source.Substring(i + 6, 4));
            // A digit at the stated offset is skipped by moving the start one character forward.
            if (char.IsDigit(source[offset]))
                offset++;
            // Clamps the length so Substring stays in range, e.g. offset 41, length 300 and source
            // length 250 give length 209.
            if ((offset + length) > source.Length)
                length = source.Length - offset;

            var data = source.Substring(offset, length);
            
            if (data.StartsWith("ZC") || data.StartsWith("DL"))
                data = data.Substring(2);
            
            if (data.StartsWith("ANSI"))
                data = data.Substring(1);
            
            // Splits on both the element separator and the segment terminator, so an element
            // ending a segment is split off like any other.
            var elements = data.Split(new[] { data_element_separator, segment_terminator });
            foreach (var item in elements)
                if (!string.IsNullOrEmpty(item))
                    if (item.Length >= 3)
                    {
                        // The first three characters are the element code, e.g. "DCSSMITH " gives
                        // key "DCS" and value "SMITH".
                        var key = item.Substring(0, 3);
                        var value = item.Substring(3, item.Length - 3).Trim(new[] { ' ', '\t', '\r', '\n' });
                        found_bar_codes.ContainsKey(key);
                        // A repeated code overwrites the earlier value, so the last occurrence
                        // wins.
                        found_bar_codes[key] = value;
                    }
            
            if ((found_bar_codes == null) || (found_bar_codes.Count == 0))
                throw new ParserException(AamvaParserResources.ErrorBarCodesNullOrEmpty);
        }

        public ParserResult Parse(string source, string fileName)
        {
            // The dictionaries are rebuilt on each call, so fields from an earlier parse on this
            // instance do not carry over.
            _fields = new Dictionary<string, string>();
            fields_desc = new Dictionary<string, string>();
            found_bar_codes = new Dictionary<string, string>();
            _fields.Add(Schema.JurisdictionCode, Global.DefaultJurisdictionCode);
            
            this.source = source;
            // Saved so Error can restore the indent level when an exception skips a pending
            // decrement.
            var indentLevel = Debug.IndentLevel;

            try
            {
                Debug.IndentLevel++;
                // Must run before CreateDictionary, which relies on the separators and entry count
                // set here.
                Header();
                Debug.IndentLevel--;

                CreateDictionary();

                Debug.IndentLevel++;
                AddFields(mandatory, true);
                Debug.IndentLevel--;

                Debug.IndentLevel++;
                AddFields(optional, false);
                Debug.IndentLevel--;

                var identityCardPresenter = new IdentityCardPresenter(_fields);
                return new ParserResult(identityCardPresenter, _fields.Keys.ToArray(), _failed.ToArray());
            }
            catch (ParserException me)
            {
                Error(indentLevel, me);
                return null;
            }
            catch (Exception me)
            {
                Error(indentLevel, me);
                return null;
            }
        }

        /// <summary>
        /// Rotates each name left by four characters, e.g. "ABCDEFG" becomes "EFGABCD". A value
        /// shorter than four characters makes Substring throw.
        /// </summary>
        void MoveFirstFourCharactersToEnd()
        {
            var keys = new[]
                       {
                            Schema.LastName,
                            Schema.FirstName,
                            Schema.MiddleName,
                       };
            foreach (var key in keys)
            {
                string s;
                
                if (_fields.TryGetValue(key, out s))
                    if (s != null)
                    {
                        s = (s + s.Substring(0, 4)).Remove(0, 4);
                        _fields[key] = s;
                    }
            }
        }

        /// <summary>
        /// codes maps element codes to field names. Because _fields.Add throws on a duplicate field
        /// name, a name already present fails the parse.
        /// </summary>
        void AddFields(Dictionary<string,string> codes, bool check)
        {
            if (codes == null)
                throw new ArgumentNullException("codes");

            foreach (var key in codes.Keys)
            {
                string field;
                if (found_bar_codes.ContainsKey(key) && found_bar_codes.TryGetValue(key, out field))
                {
                    var desc = codes[key];
                    _fields.Add(desc, field);
                }
                else if (check)
                    AddFailed(codes[key]);
            }
        }

        void Header()
        {
            if (source.Length <= header_length)
                throw new ParserException(AamvaParserResources.ErrorHeaderSize);

            if (source[0] != '@')
                throw new ParserException(AamvaParserResources.ComplianceIndicatorNotFound);

            data_element_separator = source[1];

            record_separator = source[2];
            
            // Accepts only character code 30, code 28 or the character '6' as the record
            // separator.
            if ((record_separator != 30) && (record_separator != 28) && (record_separator != '6'))
                throw new ParserException(AamvaParserResources.RecordSeparatorNotFound);

            segment_terminator = source[3];

            // Five characters are read, so a trailing space after "ANSI" passes after Trim.
            file_type = source.Substring(4, 5);
            if (file_type.Trim() != "ANSI")
                throw new ParserException("Wrong file type identifier");

            _fields.Add(Schema.IIN, source.Substring(9, 6));

            // The version must match exactly; non-digit text makes Convert throw, which Parse
            // catches.
            if (max_aamva_version_number != Convert.ToInt32(source.Substring(15, 2)))
                throw new ParserException(AamvaParserResources.RecordSeparatorNotFound);

            number_of_entries = Convert.ToInt32(source.Substring(17, 2));
            // A count of zero is raised to one so CreateDictionary checks at least one designator.
            if (number_of_entries <= 0)
                number_of_entries = 1;
        }
    }
}
