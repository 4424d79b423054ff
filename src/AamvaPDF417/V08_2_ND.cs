/*
 * Checks the fixed header of an AAMVA PDF417 barcode for the V08 base class and stores the
 * separators, the issuer identification number and the subfile entry count.
 */
using System;
using Debug = System.Diagnostics.Debug;
using IdentityCardPresenter = SELVARIA.IdentityCardPresenter;
using AamvaParserResources = SELVARIA.AamvaParserResources;
using ParserException = SELVARIA.aamva_parser.ParserException;

namespace SELVARIA.AamvaPDF417
{
    /// <summary>
    /// AAMVA DL/ID 2014
    /// http://www.aamva.org/uploadedFiles/MainSite/Content/SpecialPrograms/Card_Design_Specifications_for_Driver_Licenses_and_Identification_Cards_(ver_1.1).pdf
    /// </summary>
    [AamvaPDF417Parser("AAMVA DL/ID 2014", Priority = 1, Guid = "{4B1047F3-D32E-414B-A84C-9AC929E27A22}")]
    internal sealed class V08_2_ND : V08
    {
        /// <summary>
        /// Initialize new instance of Aamva DL/ID with no mess.
        /// </summary>
        public V08_2_ND() : base(19, 8, 7)
        { }


        /// <summary>
        /// Parse header.
        /// </summary>
        protected override void ParseHeader()
        {
            if (source.Length <= header_length)
                throw new ParserException(AamvaParserResources.ErrorHeaderSize);

            if (source[0] != '@')
                throw new ParserException(AamvaParserResources.ComplianceIndicatorNotFound);

            // Indexes 1, 2 and 3 hold the data element separator, the record separator and the
            // segment terminator. They are followed by five file-type characters at 4–8 and the
            // six-character IIN at 9–14.
            data_element_separator = source[1];
            record_separator = source[2];
            segment_terminator = source[3];
            file_type = source.Substring(4, 5);
            _fields.Add(AamvaFields.IIN, source.Substring(9, 6));
            int aamva_version_number = Convert.ToInt32(source.Substring(15, 2));

            // The two-digit version at 15–16 is accepted when it lies between
            // min_aamva_version_number and max_aamva_version_number inclusive.
            if (min_aamva_version_number > aamva_version_number || max_aamva_version_number < aamva_version_number)
                throw new ParserException(AamvaParserResources.RecordSeparatorNotFound);

            number_of_entries = Convert.ToInt32(source.Substring(17, 2));

            // The entry count at 17–18 is raised to 1 when it is 00.
            if (number_of_entries <= 0)
                number_of_entries = 1;
        }
    }
}
