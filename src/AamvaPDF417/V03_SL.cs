namespace SELVARIA.AamvaPDF417 {
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;

    [AamvaPDF417Parser("AAMVA DL/ID 2005", Priority = 1, JC = "SL", Guid = "{CFC1C045-47A4-4D2C-B675-9B100695CE1A}")]
    sealed class V03_SL : BaseV03, IParser {
        int jurisdiction_version_number;

        #region Implementation of DeviceDependencies

        /// <summary>
        /// Locates the DL subfile within the source and collects its data elements by their three-character codes.
        /// </summary>
        protected override void CreateDictionary() {
            if (header_length <= 0)
                throw new SELVARIA.aamva_parser.ParserException(AamvaParserResources.ErrorHeaderSize);
            if (number_of_entries <= 0)
                throw new SELVARIA.aamva_parser.ParserException(AamvaParserResources.ErrorZeroEntries);
            if (source == null)
                throw new SELVARIA.aamva_parser.ParserException(AamvaParserResources.ErrorSourceIsNull);

            int segment_start_position = header_length;

            // 2.2.1 Obtaining data element segments
            // Determine type of data file
            for (var entry = 0; entry < number_of_entries; entry++) {
				var diff_id = source.Substring(segment_start_position, 2);

				if (diff_id == "DL") {
                    _fields[PresenterCodes.kTakenIdJurisdiction] = "DL"; //driver license
                    break;
                }
                segment_start_position += 10;
            }

            // The subfile type is followed by four bytes giving the offset to the start of the
            // subfile, followed by four bytes for the length of the subfile.
            var index = Convert.ToInt32(source.Substring(segment_start_position + 2, 4)) + "DL".Length;

            var file_length = Convert.ToInt32(source.Substring(segment_start_position + 6, 4));

            // Some DL subfiles start off with an extra byte that was chopping off the first char of the file's header
            // hence we detect this manually and increment accordingly
            if (char.IsDigit(source[index]))
                index += 1;

            if (index + file_length > source.Length)
                file_length = source.Length - index;

	        var subfile_data = source.Substring(index, file_length);

            var elements = subfile_data.Split(data_element_separator, segment_terminator);
            foreach (var iter in elements) {
                if (!string.IsNullOrEmpty(iter) && 3 <= iter.Length) {
					var code = iter.Substring(0, 3);
					var value = iter.Substring(3, iter.Length - 3).Trim(' ', '\t', '\r', '\n');
					found_bar_codes[code] = value;
                }
            }

            // Bail if we couldn't parse it or if the result wasn't found
            if (found_bar_codes == null || found_bar_codes.Count == 0)
                throw new SELVARIA.aamva_parser.ParserException(AamvaParserResources.ErrorBarCodesNullOrEmpty);
        }

        #endregion Implementation of DeviceDependencies

        #region Implementation of IParser

        public ParserResult Parse(string source, string locale) {
            _fields = new Dictionary<string, string>();
            fields_desc = new Dictionary<string, string>();
            found_bar_codes = new Dictionary<string, string>();

            this._fields.Add("FileType", "ANSI ");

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
                if (this.found_bar_codes.ContainsKey(key) && this.found_bar_codes.TryGetValue(key, out string key_value)) {
                    // Get the readable version of the key, eg DAA is Full Name, which will
                    // overwrite DAA. This allows us access to the data by a better name
                    // instead of by the abbreviation.
                    var readable_key = codes[key];

                    // Insert the readable key and value into the base fields
                    this._fields.Add(readable_key, key_value);
                }
                else if (report_error) {
                    AddFailed(codes[key]);
                }
            }
            
        }

        #region Constructors

        public V03_SL() : base(21, 3) { }

        #endregion

        void ParseHeader()
        {
            // Pull the header components: compliance indicator, data element termination character, record separator character.

            // Food for thought, should we parse the file differently here based on the source characters
            // so we can possibly enable diff separator types? I mean if 2, then parse..., if 3 do this....
            // etc...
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

            // = "The # of entries in the previous series must TL
            // fall in the range of 01 to 10 decimal."
            number_of_entries = Convert.ToInt32(source.Substring(19, 2));
            // Don't allow zero entries inside a valid record - although
            // possible to not have any subfile or field data, the number of
            // entries must actually be 1 for these cases
            if (0 >= number_of_entries) 
                number_of_entries = 1;
        }
    }
}
