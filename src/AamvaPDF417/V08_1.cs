using System;
using SELVARIA.aamva_parser;

namespace SELVARIA.AamvaPDF417
{
    /// <summary>
    /// Version 8 parser, V1 
    ///     "Jurisdiction Version Number specifies the current revision level of that jurisdiction's Mandatory DL/ID Card Design Specification"
    /// </summary>
    [AamvaPDF417Parser("AAMVA DL/ID 2014", Priority = 1, Guid = "{35D2E324-FE70-4536-BEA0-106B394F5060}")]
    internal sealed class V08_1 : V08
    {
        public V08_1()
            : base(20, 8, 7)
        {
        }

        /// <summary>
        /// Parses the fixed header.
        /// </summary>
        protected override void ParseHeader()
        {
            // AAMVA rules needs at leat one mandatory occurrence in the header + 11 bytes
            if (source.Length <= header_length)
                throw new ParserException(AamvaParserResources.ErrorHeaderSize);

            // Control character ‘@’ (40h)
            if (source[0] != '@')
                throw new ParserException(AamvaParserResources.ComplianceIndicatorNotFound);

            // Data Element Separator
            data_element_separator = source[1];

            // Record Separator
            record_separator = source[2];

            // File Type = ANSI + blank
            file_type = source.Substring(3, 5);

            // Issuer Identification Number (‘IIN’)
            _fields.Add(AamvaFields.IssuerIdentificationNumber, source.Substring(8, 6));

			// The two-digit version at offsets 14-15 must lie within the range this parser
			// accepts; non-digit text throws from Convert rather than as a ParserException.
			var version_number = Convert.ToInt32(source.Substring(14, 2));
			if (min_aamva_version_number > version_number ||
					max_aamva_version_number < version_number)
                throw new ParserException(AamvaParserResources.RecordSeparatorNotFound);

            // The jurisdiction version at offsets 16-17 is stored without any range check.
            jurisdiction_version_number = Convert.ToInt32(source.Substring(16, 2));

            // Number of Entries = 01
            number_of_entries = Convert.ToInt32(source.Substring(18, 2));
            // A zero or negative entry count is treated as one, so later parsing always expects at
            // least one entry.
            if (number_of_entries <= 0)
                number_of_entries = 1;
        }
    }
}
