/*
 * Turns an Arkansas barcode with a variant AAMVA header into named identity-card fields. Parse
 * starts with fresh dictionaries, checks the header with its own ParseHeader and splits the
 * subfile with the base class's CreateDictionary. It then copies the mandatory and optional codes
 * into _fields under their mapped names. ParseHeader must run before CreateDictionary because it
 * sets the separators and the entry count. Any exception ends in a call to Error and a null
 * result.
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
    /// NON STANDARD PARTIALLY BASED ON AAMVA DL/ID 2000
    /// JURISDICTION Arkansas
    /// http://www.aamva.org/WorkArea/DownloadAsset.aspx?id=2725
    /// </summary>
    [AamvaPDF417Parser("NON STANDARD PARTIALLY BASED ON AAMVA DL/ID 2000", Priority = 3, JC = "AR", Guid = "{73322AF3-15AC-4ED3-9B2B-22B89C875FF4}")]
    internal sealed class V01_Aamva10_AR : BaseV01, IParser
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
            // The dictionaries are rebuilt on every call. DEVISE_COUNTRY is added first, so a
            // mapped field with that name would make a later Add throw.
            _fields = new Dictionary<string, string>();
            fields_desc = new Dictionary<string, string>();
            found_bar_codes = new Dictionary<string, string>();
            _fields.Add("DEVISE_COUNTRY", "USA");
            source = barCode;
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
                // Non-parser exceptions also end in a null result, such as a FormatException from
                // a non-numeric version or entry count.
                Error(indent, x);
                return null;
            }
        }

        /// <summary>
        /// Transform fields.
        /// </summary>
        private void TransformFields()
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
        private void Parse(Dictionary<string, string> codes, bool mandatory)
        {
            if (codes == null)
                throw new ArgumentNullException("codes");

            string val, key;

            // Each code found in both the map and the barcode is added under its mapped name. A
            // duplicate name throws ArgumentException, which Parse turns into null.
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

        public V01_Aamva10_AR()
            : base(17, 1)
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

            // In this layout the segment terminator sits at index 2 and index 3 is not read. The
            // file type is the five characters at 4–8 and must be exactly ANSI followed by a
            // space.
            data_element_separator = source[1];
            segment_terminator = source[2];
            file_type = source.Substring(4, 5);

            if (file_type != "ANSI ")
                throw new ParserException(AamvaParserResources.ErrorIncorrectFileType);

            // The version is a single digit at index 9 and must equal max_aamva_version_number.
            if (max_aamva_version_number != Convert.ToInt32(source.Substring(9, 1)))
                throw new ParserException(AamvaParserResources.RecordSeparatorNotFound);

            // The entry count is the two digits at 15–16, and 00 or a negative value is raised to
            // 1.
            number_of_entries = Convert.ToInt32(source.Substring(15, 2));

            if (number_of_entries <= 0)
                number_of_entries = 1;
        }
    }
}
