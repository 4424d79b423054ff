/*
 * Parses a PDF417 payload whose header names the file type AAMVA36 into identity-card fields.
 * Parse clears the per-call dictionaries and seeds the IIN code. It then runs CheckFormat on the
 * fixed-position header and CreateDictionary. Two ProcessCodes passes follow, copying found
 * element values into _fields under the names given by the mandatory and optional tables.
 * ProcessCodes reports only absent mandatory elements as failed. Any exception in these steps is
 * logged and gives a null result instead of a partial one.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SELVARIA.aamva_parser;

namespace SELVARIA.AamvaPDF417
{
    [AamvaPDF417Parser("NON STANDARD PARTIALLY BASED ON AAMVA DL/ID 2000", Priority = 3, Guid = "{B54100D6-2B35-40c1-9E71-9214958CD695}")]
    internal sealed class V01_Aamva36 : BaseV01, IParser
    {
        const string FieldIin = "IINCode";
        const string FileType = "AAMVA36";

        public V01_Aamva36() : base(16, 0)
        {
        }

        /// <summary>
        /// The field, description and found-element maps are replaced at the start of every call,
        /// so values from an earlier scan cannot reach this result. The type argument is not read
        /// here.
        /// </summary>
        public ParserResult Parse(string source, string type)
        {
            _fields = new Dictionary<string, string>();
            fields_desc = new Dictionary<string, string>();

            found_bar_codes = new Dictionary<string, string>();

            _fields.Add(FieldIin, ((int)Code.AAMVA36).ToString());
            this.source = source;

            // The level is saved before any increment, so Error gets the starting level even when
            // a step throws between an increment and its matching decrement.
            int indent_value = System.Diagnostics.Debug.IndentLevel;

            try
            {
                System.Diagnostics.Debug.IndentLevel++;

                CheckFormat();

                System.Diagnostics.Debug.IndentLevel--;

                CreateDictionary();

                System.Diagnostics.Debug.IndentLevel++;

                // Mandatory pass: every mapped element missing from found_bar_codes is reported
                // through AddFailed. The optional pass below only copies values that are present.
                ProcessCodes(mandatory, true);

                System.Diagnostics.Debug.IndentLevel--;

                System.Diagnostics.Debug.IndentLevel++;

                ProcessCodes(optional, false);

                System.Diagnostics.Debug.IndentLevel--;

                IdentityCardPresenter res = new IdentityCardPresenter(_fields);
                return new ParserResult(res, _fields.Keys.ToArray(), _failed.ToArray());
            }
            catch (ParserException ex)
            {
                // Header rejections arrive here as ParserException. Other failures, such as a
                // duplicate key in _fields or a non-digit version, reach the next handler. Both
                // handlers log and return null.
                AamvaPDF417.Error(indent_value, ex);
                return null;
            }
            catch(Exception ex)
            {

                AamvaPDF417.Error(indent_value, ex);
                return null;
            }


        }

        /// <summary>
        /// codes maps element identifiers to output field names. Each identifier present in
        /// found_bar_codes has its value added to _fields under the mapped name. _fields.Add throws
        /// if that name already exists, and Parse turns that into null.
        /// </summary>
        private void ProcessCodes(Dictionary<string, string> codes, bool mandatory)
        {

            if (codes == null)
                throw new ArgumentNullException(nameof(codes));

            foreach (string name in codes.Keys)
            {
                string val;
                if (found_bar_codes.ContainsKey(name) && found_bar_codes.TryGetValue(name, out val))
                {

                    string key = codes[name];

                    _fields.Add(key, val);
                }
                else if (mandatory)
                    AddFailed(codes[name]);
            }
        }

        /// <summary>
        /// Reads the fixed-position header: '@' at index 0, the element separator at 1, the segment
        /// terminator at 2, seven file-type characters from 3, six issuer characters from 7, one
        /// version digit at 13 and a two-digit entry count at 14 and 15.
        /// </summary>
        private void CheckFormat()
        {


            if (source.Length <= header_length)
                throw new ParserException(AamvaParserResources.ErrorHeaderSize);

            if (source[0] != '@')
                throw new ParserException(AamvaParserResources.ComplianceIndicatorNotFound);

            data_element_separator = source[1];
            segment_terminator = source[2];

            file_type = source.Substring(3, 7);

            if (file_type != FileType)
                throw new ParserException(AamvaParserResources.ExpectedFileType);

            // The file-type check fixes indices 7 to 9 as "A36", so this slice starts "A36". After
            // each 'A' becomes '6', it starts "636", followed by indices 10 to 12.
            string issuer_identification = source.Substring(7, 6);
            issuer_identification = issuer_identification.Replace('A', '6');

            _fields.Add(AamvaFields.IIN, issuer_identification);

            // A non-digit makes Convert.ToInt32 throw FormatException, which Parse catches. A
            // digit that differs from max_aamva_version_number raises ParserException.
            if (max_aamva_version_number != System.Convert.ToInt32(source.Substring(13, 1)))
                throw new ParserException(AamvaParserResources.RecordSeparatorNotFound);

            // Zero or a negative count such as "-1" is raised to 1, so number_of_entries is at
            // least 1 after this step.
            number_of_entries = System.Convert.ToInt32(source.Substring(14, 2));

            if (number_of_entries <= 0)
                number_of_entries = 1;
        }
    }
}
