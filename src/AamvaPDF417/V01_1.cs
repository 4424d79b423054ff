/*
 * Turns an AAMVA PDF417 barcode string into named identity-card fields and returns them in a
 * ParserResult. Parse starts with fresh dictionaries and then runs ParseHeader, which checks the
 * fixed header and reads the separators and entry count. CreateDictionary then finds the subfile
 * and splits it into three-character element codes with values. Finally the mandatory and optional
 * codes are copied into _fields under their mapped names. ParseHeader must run first because
 * CreateDictionary depends on what it sets, and any exception is passed to Error and yields null.
 */
using System;
using Debug = System.Diagnostics.Debug;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Xml.Serialization;
using IdentityCardPresenter = SELVARIA.IdentityCardPresenter;
using AamvaParserResources = SELVARIA.AamvaParserResources;
using ParserException = SELVARIA.aamva_parser.ParserException;

namespace SELVARIA.AamvaPDF417
{
    /// <summary>
    /// AAMVA DL/ID 2000
    /// https://www.aamva.org/DriverLicenseIDCardStandards/
    /// </summary>
    [AamvaPDF417Parser("AAMVA DL/ID 2000", Priority = 1, Guid = "{A1438884-A988-49AF-BE83-1192170A656F}")]
    internal sealed class V01_1 : BaseV01, IParser
    {
        #region Parsers

        /// <summary>
        /// Parser.
        /// </summary>
        /// <param name="barCode">Encoded file content.</param>
        /// <param name="requestId">Request ID.</param>
        /// <returns>Parser results.</returns>
        public ParserResult Parse(string barCode, string requestId)
        {
            // The dictionaries are rebuilt on every call, so nothing from an earlier barcode leaks
            // into this one. DEVISE_COUNTRY is added before parsing, so a mapped field with that
            // name would make a later Add throw.
            _fields = new Dictionary<string, string>();
            fields_desc = new Dictionary<string, string>();
            found_bar_codes = new Dictionary<string, string>();
            _fields.Add("DEVISE_COUNTRY", "USA");
            source = barCode;
            // The starting indent level is captured before the nested steps change it, so Error
            // receives the level that was in force on entry.
            int indent = Debug.IndentLevel;
            
            try
            {
                Debug.IndentLevel++;
                ParseHeader();
                Debug.IndentLevel--;
                CreateDictionary();
                Debug.IndentLevel++;
                Parse(mandatory, true);
                Debug.IndentLevel--;
                Debug.IndentLevel++;
                Parse(optional, false);
                Debug.IndentLevel--;
                IdentityCardPresenter presenter = new IdentityCardPresenter(_fields);
                return new ParserResult(presenter, _fields.Keys.ToArray(), _failed.ToArray());
            }
            catch (ParserException x)
            {
                Error(indent, x);
                return null;
            }
            catch (Exception x)
            {
                // Other exceptions are handled the same way and also give null. Examples are a
                // FormatException from Convert.ToInt32 on non-digit header text and an
                // ArgumentException from a duplicate field name.
                Error(indent, x);
                return null;
            }
        }

        /// <summary>
        /// Create Dictionary (Заполнение полей в соответствии с полями на карте).
        /// </summary>
        protected override void CreateDictionary()
        {
            // пропускаем header
            if (header_length <= 0)
                throw new ParserException(AamvaParserResources.ErrorHeaderSize);

            if (number_of_entries <= 0)
                throw new ParserException(AamvaParserResources.ErrorZeroEntries);

            if (source == null)
                throw new ParserException(AamvaParserResources.ErrorSourceIsNull);

            // Directory entries begin right after the header and are ten characters each: a
            // two-letter subfile type, a four-digit offset and a four-digit length.
            int i = header_length;

            for (int j = 0; j < number_of_entries; j++)
            {
                string strc = source.Substring(i, 2);

                // The scan stops at the first DL, ID or ZC entry, leaving i at that entry for the
                // offset and length reads below.
                if (strc == "ZC" || strc == "DL" || strc == "ID")//is it mandatory subfile designator(DL or ID) or jurisdiction-specific subfile designator(ZC)
                {
                    _fields["FILE_ID"] = strc;
                    break;
                }

                i += 10;
            }

            // The stored offset is one-based, so subtracting 1 gives a string index; for an entry
            // DL00290150, start is 28 and len is 150.
            int start = Convert.ToInt32(source.Substring(i + 2, 4)) - 1;
            int len = Convert.ToInt32(source.Substring(i + 6, 4));

            // A length that runs past the end of the input is clipped; start 28 and len 150 on a
            // 160-character source gives len 132.
            if (start + len > source.Length)
                len = source.Length - start;

            string data = source.Substring(start, len);

            // A leading type designator is dropped so that the first element code starts at index
            // 0.
            if (data.StartsWith("ZC") || data.StartsWith("DL") || data.StartsWith("ID"))
                data = data.Substring(2);

            // Both separators end an element, so each piece is one element such as DAQ123456.
            // Empty pieces and pieces shorter than three characters are skipped.
            string[] pairs = data.Split(new char[] { data_element_separator, segment_terminator });

            foreach (var s in pairs)
            {
                //если не пустая строка     
                if (!String.IsNullOrEmpty(s))
                    if (s.Length >= 3)
                    {
                        var code = s.Substring(0, 3);
                        // The first three characters are the code and the rest, trimmed of spaces,
                        // tabs and line breaks, is the value. DAQ123456 gives code DAQ and value
                        // 123456, and a repeated code keeps its last value.
                        var val = s.Substring(3, s.Length - 3).Trim(new char[] { ' ', '\t', '\r', '\n' });

                        // Такая ситуация возможна при обработки "сырых" данных, поэтому это не ошибка
                        found_bar_codes[code] = val;
                    }
            }

            if (found_bar_codes == null || found_bar_codes.Count == 0)
                throw new ParserException(AamvaParserResources.ErrorBarCodesNullOrEmpty);
        }

        /// <summary>
        /// Transform fields.
        /// </summary>
        void TransformFields()
        {
            string[] vs = { "08", "07", "12" };
            string value;

            foreach (var v in vs)
            {
                if (_fields.TryGetValue(v, out value))
                {
                    if (value != null)
                    {
                        value = (value + value.Substring(0, 4)).Remove(0, 4);
                        _fields[v] = value;
                    }
                }

            }
        }

        /// <summary>
        /// Copy known fields.
        /// </summary>
        /// <param name="codes">Source dict</param>
        void Parse(Dictionary<string, string> codes, bool mandatory)
        {
            if (codes == null)
                throw new ArgumentNullException("codes");

            string val, key;
            
            // A code is copied only when it appears both in the given map and in the barcode, and
            // it is stored under the name the map gives. _fields.Add throws on a name that is
            // already present, which Parse turns into a null result.
            foreach (string k in codes.Keys)
            {
                //если есть данные по ключу
                if (found_bar_codes.ContainsKey(k))
                    if (found_bar_codes.TryGetValue(k, out val))
                    {
                        key = codes[k];
                        _fields.Add(key, val);
                    }
            }
        }

        #endregion

        /// <summary>
        /// Initialize new instance of Aamva DL/ID.
        /// </summary>

        public V01_1() : base(18, 1)
        {
        }

        /// <summary>
        /// Parse header.
        /// </summary>
        void ParseHeader()
        {
            if (source.Length <= header_length)
                throw new ParserException(AamvaParserResources.ErrorHeaderSize);

            if (source[0] != '@') 
                throw new ParserException(AamvaParserResources.ComplianceIndicatorNotFound);

            data_element_separator = source[1];
            record_separator = source[2];
            if (record_separator != '\u001e' && record_separator != '\u001c' && record_separator != '6')
                throw new ParserException(AamvaParserResources.RecordSeparatorNotFound);

            segment_terminator = source[3];
            file_type = source.Substring(4, 4);
             
            if(file_type.Trim() != "ANSI")
                throw new ParserException(AamvaParserResources.ErrorIncorrectFileType);
            
            _fields.Add(AamvaFields.IIN, source.Substring(8, 6));
            // The two-digit version must equal max_aamva_version_number exactly.
            if (max_aamva_version_number != Convert.ToInt32(source.Substring(14, 2))) 
                throw new ParserException(AamvaParserResources.RecordSeparatorNotFound);

            number_of_entries = Convert.ToInt32(source.Substring(16, 2));

            // A count of 00 is raised to 1 so that CreateDictionary still reads one directory
            // entry.
            if (number_of_entries <= 0)
                number_of_entries = 1;
        }
    }
}
