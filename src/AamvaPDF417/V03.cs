/*
 * Parses the text of an AAMVA PDF417 barcode and maps its data elements into named fields for an
 * identity card presenter. Parse resets the per-call dictionaries and reads the fixed-position
 * header. CreateDictionary then fills found_bar_codes from the body. Found mandatory and optional
 * codes are copied into _fields, and absent mandatory ones are recorded as failed. Any exception
 * along this path is reported through AamvaPDF417.Error and makes the result null, so callers must
 * check for null instead of catching.
 */
namespace SELVARIA.AamvaPDF417
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;

    using SELVARIA.aamva_parser;

    /// <summary>
    /// Разновидность стандарта для других регионов
    /// </summary>
    [AamvaPDF417ParserAttribute("AAMVA DL/ID 2005", Priority = 1, Guid = "{9AA37419-E3E2-478e-81F6-C326313306ED}")]
    internal sealed class V03 : BaseV03, IParser
    {
        #region Fields

        /// <summary>
        /// Two-digit jurisdiction version taken from header characters 17 and 18.
        /// </summary>
        private int jurisdiction_version_number;

        #endregion

        #region Constructors and Destructors

        public V03()
            : base(21, 3)
        {
        }

        #endregion

        #region Public Methods and Operators

        public ParserResult Parse(string source, string other = null)
        {
            // Each call starts from empty dictionaries, so fields from a previous barcode do not
            // appear in this result.
            this._fields = new Dictionary<string, string> { };
            this.fields_desc = new Dictionary<string, string> { };
            this.found_bar_codes = new Dictionary<string, string> { };

            // С этими полями работает словарь, по ним ищется файл-иконка
            // При добавлении новых распознавателей/парсеров указывать в парсерах эти поля очень желательно
            this._fields.Add(Local._AAMVADL_BARCODE_VERSION, Local._AAMVADL_BARCODE_VERSION_VALUE);
            this.source = source;
            // Captured before any increment, because an exception between an increment and its
            // decrement leaves Debug.IndentLevel raised; Error receives the level from entry.
            int parser_indentLevel = Debug.IndentLevel;
            try
            {
                Debug.IndentLevel++;
                // The header is read first because it sets the separators and the entry count
                // taken from the source.
                this.ParseHeader();
                Debug.IndentLevel--;
                this.CreateDictionary();
                Debug.IndentLevel++;
                this.AddFoundCodes(mandatory, true);
                Debug.IndentLevel--;
                Debug.IndentLevel++;
                // Optional codes are added after mandatory ones; because of Add, a name present in
                // both would throw here.
                this.AddFoundCodes(optional, false);
                Debug.IndentLevel--;
                IdentityCardPresenter presenter = new IdentityCardPresenter(this._fields);
                // The keys of _fields include the barcode version and the IIN added before the
                // codes; _failed holds the names of missing mandatory codes.
                return new ParserResult(
                    presenter, 
                    this._fields.Keys.ToArray(), 
                    this._failed.ToArray());
            }
            catch (SELVARIA.aamva_parser.ParserException ex)
            {
                AamvaPDF417.Error(parser_indentLevel, ex);
                return null;
            }
            catch (Exception ex)
            {
                // Besides ParserException, this catches FormatException from non-numeric header
                // digits and ArgumentException from a duplicate field name; the outcome is the
                // same null result.
                AamvaPDF417.Error(parser_indentLevel, ex);
                return null;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Добавляем то, что нашли
        /// </summary>
        /// <param name="codes">словарь известных кодов</param>
        /// <param name="mandatory"></param>
        private void AddFoundCodes(Dictionary<string, string> codes, bool mandatory)
        {
            // Walks the known codes, not the found ones, so elements that the dictionary does not
            // list are dropped.
            foreach (string key in codes.Keys)
            {
                if (this.found_bar_codes.ContainsKey(key))
                {
                    string value;
                    if (this.found_bar_codes.TryGetValue(key, out value))
                    {
                        string name = codes[key];
                        // Stored under the readable name codes[key]; Add throws if that name is
                        // already in _fields, and Parse turns that into null.
                        this._fields.Add(name, value);
                    }
                }
                else if (mandatory)
                {
                    // Only mandatory codes are reported; a missing optional code is skipped.
                    this.AddFailed(codes[key]);
                }
            }
        }

        #endregion

        private void ParseHeader()
        {
            if (source.Length <= header_length)
            {
                throw new ParserException(AamvaParserResources.ErrorHeaderSize);
            }
            if (source[0] != '@')
            {
                throw new ParserException(AamvaParserResources.ComplianceIndicatorNotFound);
            }

            // The three characters right after '@' define the element separator, record separator
            // and segment terminator used to split the rest.
            this.data_element_separator = source[1];
            this.record_separator = source[2];
            this.segment_terminator = source[3];

            // Characters 4-8 are the file type and 9-14 are the six-character IIN, which is stored
            // directly as a field.
            this.file_type = source.Substring(4, 5);
            this._fields.Add(
                CustomDocumentRecognizerResource.f_IIN, source.Substring(9, 6));

            // 08 в соответствии с текущей спецификацией
            if (this.max_aamva_version_number != Convert.ToInt32(
                source.Substring(15, 2)))
            {
                // The two-digit version at characters 15-16 must equal max_aamva_version_number
                // exactly; any other version is rejected.
                throw new ParserException(AamvaParserResources.RecordSeparatorNotFound);
            }

            this.jurisdiction_version_number = Convert.ToInt32(source.Substring(17, 2));
            // Characters 19-20 give the number of entries; for example, "02" yields 2.
            this.number_of_entries = Convert.ToInt32(source.Substring(19, 2));
            if (this.number_of_entries <= 0)
            {
                // Zero or a negative value is raised to 1, so at least one entry is scanned.
                this.number_of_entries = 1;  // Некоторые ТИТАНы почему-то кодируют нолем
            }
        }
    }
}
