namespace SELVARIA.AamvaPDF417 {
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using aamva_parser;

    [AamvaPDF417Parser("AAMVA DL/ID 2000", Priority = 1, Guid = "{CFD5A65E-BF67-4990-803F-BF60F1F313B4}", CountryCode = "CAN")]
    sealed class V01_CAN : BaseV02, IParser {
        int jurisdiction_version_number;

        #region Implementation of IParser

        public ParserResult Parse(string source, string locale) {
            _fields = new Dictionary<string, string>();
            fields_desc = new Dictionary<string, string>();
            found_bar_codes = new Dictionary<string, string>();

            this._fields.Add(PresenterCodes.kTakenIdFileType, "ANSI_SS ");

            this.source = source;

            var indent = Debug.IndentLevel;
            try {
                Debug.IndentLevel++;
                ParseHeader();
                Debug.IndentLevel--;

                CreateDictionary();

                Debug.IndentLevel++;
                DecodeElements(mandatory, true);
                Debug.IndentLevel--;
                                
                Debug.IndentLevel++;
                DecodeElements(optional, false);
                Debug.IndentLevel--;

                var presenter = new IdentityCardPresenter(_fields);
                return new ParserResult(presenter, _fields.Keys.ToArray(), _failed.ToArray());
            }
            catch (aamva_parser.ParserException e) {
                Error(indent, e);
                return null;
            }
            catch (Exception e) {
                Error(indent, e);
                return null;
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Individual notes about how to decode data start with the first three characters being the 
        /// 
        /// DAA - Full name
        /// DAD - Middle names
        /// 
        /// Subfile designators. Following these six characters is the length of the 
        /// definition field in progress, and then the actual data.
        /// 
        /// ANSI 636001040003DL
        /// D
        /// LN0 followed by length 48
        /// 
        /// DBAOF*OF 10250DBB38771103
        /// 
        /// Note: If the end of the field is found up front, no single elements will be read, and we'll never
        /// get to the other bar code types that might be contained within the subfile!
        /// </summary>
        /// <param name="codes">Holds the list of codes for this jurisdiction</param>
        /// <param name="report_error">Flags whether or not to report an Exception to the error handler</param>
        void DecodeElements(Dictionary<string, string> codes, bool report_error) {
            foreach (var key in codes.Keys) {
                if (found_bar_codes.ContainsKey(key) && found_bar_codes.TryGetValue(key, out string key_value)) {
                    // Get the readable version of the key, eg DAA is Full Name, which will
                    // overwrite DAA. This allows us access to the data by a better name
                    // instead of by the abbreviation.
                    var readable_key = codes[key];

                    // Insert the readable key and value into the base fields
                    this._fields.Add(readable_key, key_value);
                }
            }
            
        }

        #endregion

        #region Constructors

        public V01_CAN() : base(21, 1) { }

        #endregion

        #region Utility methods

        void ParseHeader()
        {
            // Pull the header components: compliance indicator, data element termination character, record separator character.
            if (this.source.Length <= this.header_length)
                throw new SELVARIA.aamva_parser.ParserException(AamvaParserResources.ErrorHeaderSize);
            
            if (source[0] != '@')
                throw new SELVARIA.aamva_parser.ParserException(AamvaParserResources.ComplianceIndicatorNotFound);
            
            data_element_separator = source[1];
            record_separator = source[2];
            segment_terminator = source[3];

            // This will give us a string of the format "DL00" for driver's license records and 
            // "ID00" for ID records.
            file_type = source.Substring(4, 5);

            // Extract base file version from header
            this._fields.Add(PresenterCodes.kTakenIdIssuerIdentificationNumber, source.Substring(9, 6));

            // Make sure the file version being parsed matches what was specified on the device
            if (max_aamva_version_number != Convert.ToInt32(source.Substring(15, 2)))
                throw new SELVARIA.aamva_parser.ParserException(AamvaParserResources.RecordSeparatorNotFound);

            jurisdiction_version_number = Convert.ToInt32(source.Substring(17, 2));

            // = "The number of entries in the previous series must TL
            // fall in the range of 01 to 10 decimal."
            number_of_entries = Convert.ToInt32(source.Substring(19, 2));
            // Don't allow zero entries inside a valid record - although
            // possible to not have any subfile or field data, the number of
            // entries must actually be 1 for these cases
            if (0 >= number_of_entries) 
                number_of_entries = 1;
        }

        #endregion
    }
}
