/*
 * Reads a North Carolina PDF417 payload. The header is checked and its separators and entry count
 * are kept. The subfile designators are then scanned for the first DL or ID entry, and that
 * subfile is split into three-letter element codes and values in found_bar_codes. Parse runs these
 * steps in a fixed order: it copies mandatory and optional codes into _fields under their mapped
 * names, reorders the dates and requires the jurisdiction to be NC. Any exception along the way
 * goes to Error and makes the result null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using SELVARIA.aamva_parser;
using SELVARIA.Functional;

namespace SELVARIA.AamvaPDF417
{
    /// <summary>
    /// Parser for North Carolina documents.
    /// </summary>
    [AamvaPDF417Parser("NON STANDARD PARTIALLY BASED ON AAMVA DL/ID 2000", Priority = 3, JC = "NC",
        Guid = "{DB544DF4-FD5E-4c16-856D-1B169414EAEB}")]
    internal sealed class V01_Aamva36_NC : BaseV01, IParser
    {
        /// <summary>
        /// fields zone
        /// </summary>
        protected override void CreateDictionary()
        {
            // code zone "DL00"
            const int zone_length = 10;
            // Subfile designators follow the header back to back, each zone_length characters
            // long: two type letters, a four-digit offset and a four-digit length.
            int cursor = header_length;
            int saved_entries = 0;

            // The scan stops at the first DL or ID designator. If none is found within
            // number_of_entries, the cursor is left past the last designator and the offset and
            // length below are read from whatever follows.
            while (saved_entries < number_of_entries)
            {
                string szone = source.Substring(cursor, 2);
                if (szone == "DL" || szone == "ID")
                {
                    _fields[AamvaFields.ZoneIndicator] = szone;
                    break;
                }
                ++saved_entries;
                cursor += zone_length;
            }

            //depending on the datatpe
            var offset = Convert.ToInt32(source.Substring(cursor + 2, 4)) + 1;
            // For a designator DL00410278 the offset becomes 42 (the four digits plus one) and the
            // length is 278.
            var lenght = Convert.ToInt32(source.Substring(cursor + 6, 4));
			//safety check
			if (offset + lenght > source.Length)
			{
				// Clamping keeps Substring inside the source. An offset already past the end gives
				// a negative length, which still throws and ends the parse with null.
				lenght = source.Length - offset;
			}
			var subfile_data = source.Substring(offset, lenght);

            // A leading DL or ID is dropped so that the first element starts with its own
            // three-letter code.
            if (subfile_data.StartsWith("DL") || subfile_data.StartsWith("ID"))
                subfile_data = subfile_data.Substring(2);

            // Both the element separator and the segment terminator end an element, so empty
            // pieces can appear and are skipped below.
            var strings = subfile_data.Split(new[] {data_element_separator, segment_terminator});

            foreach (string element in strings)
            {
				string code, data;

				if (!String.IsNullOrEmpty(element) && element.Length >= 3)
				{
					code = element.Substring(0, 3);

					// For an element DAQ0123456 the code is DAQ and the data is 0123456, with
					// surrounding spaces, tabs and line breaks removed.
					data = element.Substring(3, element.Length - 3).Trim(' ', '\t', '\r', '\n');

					// A repeated code replaces its earlier value, so the last occurrence wins.
					if (found_bar_codes.ContainsKey(code))
						found_bar_codes.Remove(code);
					found_bar_codes.Add(code, data);
				}
            }
        }

        /// <summary>
        /// Implementation of parse process of a PDF417 barcode.
        /// </summary>
        /// <param name="source">Source string.</param>
        /// <param name="rawHexDump">Raw hex dump of the source.</param>
        /// <returns>Parsing result.</returns>
        public ParserResult Parse(string source, string rawHexDump)
        {
            // initialize standard comptabilities fields

            // Standard AAMVA fields
            _fields = new Dictionary<string, string>();
			fields_desc = new Dictionary<String, String>();
            found_bar_codes = new Dictionary<string, string>();

            // The jurisdiction key is filled before any code is mapped, so a mapped code with the
            // same field name would make Add in ProcessCodes throw and the parse return null.
            _fields.Add(AamvaFields.JurisdictionCode, "NC");

            this.source = source;
            // The level is saved so that Error gets the level from before the increments below,
            // even when a step throws midway.
            int indent = Debug.IndentLevel;

            try
            {
                // init Indent 
                ++Debug.IndentLevel;

                // Order matters: ParseHeader sets the separators and entry count that
                // CreateDictionary needs, and ProcessCodes reads the found_bar_codes that
                // CreateDictionary fills.
                ParseHeader();
                --Debug.IndentLevel;
                CreateDictionary();
                ++Debug.IndentLevel;
                ProcessCodes(mandatory, true);
                --Debug.IndentLevel;
                ++Debug.IndentLevel;
                ProcessCodes(optional, false);
                --Debug.IndentLevel;
                ProcessDates();
                var idPresenter = new IdentityCardPresenter(_fields);
                // PostProcess throws for any jurisdiction other than NC, and the catch below turns
                // that into a null result.
                PostProcess(idPresenter);
                return new ParserResult(idPresenter, _fields.Keys.ToArray(), _failed.ToArray());
            }
            catch (ParserException e)
            {
                Error(indent, e);
                return null;
            }
            catch (Exception ex)
            {
                Error(indent, ex);
                return null;
            }
        }

	    private void PostProcess(IdentityCardPresenter idPresenter)
	    {
		    // jc
		    var jc = IDCardHelper.Return<string>(IDCardHelper.EncodedOrInferred<string>(idPresenter.JurisdictionCode), null);
			// A jurisdiction that is neither encoded nor inferred comes back as null, which also
			// fails this test.
			if (jc != "NC")
			{
				throw new ParserException("unexpected jc");
			}

		}

	    /// <summary>
        /// remove the separators from dates and move the leading four characters to the end
        /// </summary>
        private void ProcessDates()
        {        
            string[] ldates = new[] {
                AamvaFields.BirthdayDate,
                AamvaFields.ExpirationDate,
                AamvaFields.IssueDate
            };

        
            foreach (string zone_date in ldates)
            {
                string date;
                if (_fields.TryGetValue(zone_date, out date))
                {
                    // Example: 1985-03-15 becomes 19850315, then 198503151985, then 03151985. A
                    // value shorter than four characters after the hyphens are removed makes
                    // Substring throw, so the parse returns null.
                    date = date.Replace("-", "");
                    date = date + date.Substring(0,4);
                    date = date.Remove(0, 4);
                    _fields[zone_date] = date;
                }
            }
        }

        private void ProcessCodes(Dictionary<string, string> codes, bool mandatory)
        {
            foreach (string c in codes.Keys)
            {
                string found_description;
                // Found codes are added with Add, so a field name already in _fields throws.
                // Missing codes are recorded as failed only when mandatory is true.
                if (found_bar_codes.ContainsKey(c) && found_bar_codes.TryGetValue(c, out found_description))
                {
                    string name = codes[c];
                    _fields.Add(name, found_description);
                }
                else if (mandatory)
                    AddFailed(codes[c]);
            }
        }

	    private void ParseHeader()
	    {
            // AAMVA rules needs at leat one mandatory occurrence in the header + 11 bytes
            if (source.Length <= header_length)
                throw new ParserException(AamvaParserResources.ErrorHeaderSize);

            // Control character ‘@’ (40h)
            if (source[0] != '@')
                throw new ParserException( AamvaParserResources.ComplianceIndicatorNotFound);

            // Data Element  ‘LF’ (0Ah)
            data_element_separator = source[1];

            // Record Separator ‘RS’ (1Eh)
            record_separator = source[2];

            // Either 0x1E or 0x1C is accepted as the record separator.
            if (record_separator != 0x001E && record_separator != 0x001C)
                throw new ParserException(AamvaParserResources.RecordSeparatorNotFound);

            // Segment Terminator ‘CR’ (0Dh)
            segment_terminator = source[3];

            // File Type ‘AAMVA’. Position 00084-00086 
            file_type = source.Substring(4, 7);
            
            // The seven characters from index 4 must read exactly ANSI 63.
            if (file_type != "ANSI 63") 
                throw new ParserException("This barcode is not ANSI-63 issuer identification number.");

            // normalize IIN in order to be fully compliant with DLPLib
            string iin = source.Substring(8, 6).Replace('A', '6');

            // The stored issuer number has every A replaced by 6.
            _fields.Add(AamvaFields.IssuerIdentificationNumber, iin);

            // Aamva Version number
			var aamva_version = Convert.ToInt32(source.Substring(14, 1));
            // Only a single-digit version at index 14 that equals max_aamva_version_number is
            // accepted.
            if (max_aamva_version_number != aamva_version)
                throw new ParserException(AamvaParserResources.RecordSeparatorNotFound);
             
            // Number of Entries = 00 Indicates no subfile designators are present
            number_of_entries = Convert.ToInt32(source.Substring(15, 2));
            // An entry count of 00 is treated as one, so the scan in CreateDictionary still reads
            // at least one designator.
            if (number_of_entries <= 0)
                number_of_entries = 1;
        }

        public V01_Aamva36_NC()
            : base(17, 0)
        {
        }
    }
}
