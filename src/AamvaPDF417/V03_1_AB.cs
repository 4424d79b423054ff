/*
 * Parses AAMVA DL/ID barcode text for jurisdiction AB (Canada) into named identity card fields.
 * Parse runs ParseHeader, which reads the separators, IIN, version and entry count from fixed
 * header positions. It then runs this class's own CreateDictionary, which finds the subfile type
 * and splits the body into three-character element codes in found_bar_codes. AddFoundCodes copies
 * the found mandatory and optional codes into _fields under readable names and records absent
 * mandatory ones as failed. An error at any step is logged and gives a null result.
 */
namespace SELVARIA.AamvaPDF417
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;

    using SELVARIA.aamva_parser;

    /// <summary>
    /// См. спецификацию
    /// </summary>
    [AamvaPDF417ParserAttribute("AAMVA DL/ID 2005", Priority = 1, Guid = "{53E0AE70-2EBE-4864-ACDB-30655AC14686}", JC = "AB", 
        CountryCode = "CAN")]
    internal sealed class V03_1_AB : BaseV03, IParser
    {
        #region Fields

        /// <summary>
        /// Field name under which the first DL or ZC subfile type found among the entry designators
        /// is stored.
        /// </summary>
        private const string f_DOCUMENT_TYPE = "DocumentType";

        private int jurisdiction_version_number;

        #endregion

        /// <summary>
        /// </summary>
        /// <param name="source">строка результатов распознования</param>
        /// <param name="other">по идее тут передается имя файла</param>
        /// <returns></returns>
        public ParserResult Parse(string source, string other = null)
        {
            // Fresh dictionaries on every call, so values from an earlier barcode cannot be mixed
            // into this one.
            this._fields = new Dictionary<string, string>();
            this.fields_desc = new Dictionary<string, string>();
            this.found_bar_codes = new Dictionary<string, string>();

            // С этими полями работает словарь, по ним ищется файл-иконка
            // При добавлении новых распознавателей/парсеров указывать в парсерах эти поля очень желательно
            this._fields.Add(Local._AAMVADL_BARCODE_VERSION, Local._AAMVADL_BARCODE_VERSION_VALUE);
            this.source = source;
            // Entry indent level passed to Error, because an exception can skip the matching
            // decrements.
            int parser_indentLevel = Debug.IndentLevel;
            try
            {
                Debug.IndentLevel++;
                this.ParseHeader();
                Debug.IndentLevel--;
                // Dispatches to the override below, which uses the separators and
                // number_of_entries that ParseHeader has just set.
                this.CreateDictionary();
                Debug.IndentLevel++;
                this.AddFoundCodes(mandatory, true);
                Debug.IndentLevel--;
                Debug.IndentLevel++;
                this.AddFoundCodes(optional, false);
                Debug.IndentLevel--;
                IdentityCardPresenter presenter = new IdentityCardPresenter(this._fields);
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
                // Also catches ArgumentOutOfRangeException from Substring on a truncated source
                // and FormatException from non-numeric header digits; both handlers return null.
                AamvaPDF417.Error(parser_indentLevel, ex);
                return null;
            }
        }

        /// <summary>
        /// Парсинг общего текста: фамилию, рост, цвет волос и т.п.
        /// </summary>
        protected override void CreateDictionary()
        {
            // Checks the state left by ParseHeader and Parse before any Substring on the source.
            if (this.header_length <= 0)
            {
                throw new SELVARIA.aamva_parser.ParserException(AamvaParserResources.ErrorHeaderSize);
            }
            if (this.number_of_entries <= 0)
            {
                throw new SELVARIA.aamva_parser.ParserException(AamvaParserResources.ErrorZeroEntries);
            }
            if (this.source == null)
            {
                throw new SELVARIA.aamva_parser.ParserException(AamvaParserResources.ErrorSourceIsNull);
            }

            // Entry designators follow the header at ten characters each, and only their first two
            // characters are read. For example, with header_length 21, entries are checked at 21,
            // 31, 41 and so on, until one reads DL or ZC.
            int offset = this.header_length;
            for (int i = 0; i < this.number_of_entries; i++)
            {
                string file_type2 = this.source.Substring(offset, 2);
                if (file_type2 == Local._AAMVADL_FT_ZC_
                    || file_type2 == Local._AAMVADL_FT_DL_)
                {
                    // The loop stops at the first DL or ZC; if none matches, no document type is
                    // set.
                    this._fields[f_DOCUMENT_TYPE] = file_type2;
                    break;
                }
                offset += 10;
            }

            // Element data is read from the fixed position 32, not from offsets in the
            // designators. A source shorter than 32 makes Substring throw, and one of exactly 32
            // gives empty data that fails the check at the end.
            int start_of_data = 32;
            int data_size = this.source.Length - start_of_data;
            string data = this.source.Substring(start_of_data, data_size);

            // A leading subfile type is dropped so that the first element code starts the first
            // row.
            if (data.StartsWith(Local._AAMVADL_FT_DL_)
                || data.StartsWith(Local._AAMVADL_FT_ZC_))
            {
                data = data.Substring(2);
            }
            // A leading line feed is removed too; otherwise, when the element separator is not a
            // line feed, it would become part of the first key.
            if (data.StartsWith("\n"))
            {
                data = data.Substring(1);
            }

            // The element separator and the segment terminator both end a row, so the last element
            // of a segment is split off as well.
            string[] rows2 = data.Split(this.data_element_separator, this.segment_terminator);
            foreach (string row in rows2)
            {
                // Empty rows and rows too short to hold a three-character element code are
                // skipped.
                if (String.IsNullOrEmpty(row)
                    || row.Length < 3)
                {
                    continue;
                }
                // Each row is a three-character code followed by its value; for example, "ABC 12
                // \r" gives key "ABC" and value "12" after the trim.
                string key = row.Substring(0, 3);
                string value = row.Substring(3, row.Length - 3).Trim(new char[] { ' ', '\t', '\r', '\n' });
                // The indexer is used, so a repeated code keeps its last value instead of
                // throwing.
                found_bar_codes[key] = value;
            }

            // A body with no usable element is treated as a parse failure.
            if (this.found_bar_codes == null
                || this.found_bar_codes.Count == 0)
            {
                throw new ParserException(AamvaParserResources.ErrorBarCodesNullOrEmpty);
            }
        }

        /// <summary>
        /// Добавляем то, что нашли
        /// </summary>
        /// <param name="codes">словарь известных кодов</param>
        /// <param name="mandatory"></param>
        private void AddFoundCodes(Dictionary<string, string> codes, bool mandatory)
        {
            // Iterates the known codes, so found elements that the dictionary does not list are
            // ignored.
            foreach (string key in codes.Keys)
            {
                if (this.found_bar_codes.ContainsKey(key))
                {
                    string value;
                    if (this.found_bar_codes.TryGetValue(key, out value))
                    {
                        string name = codes[key];
                        // Add throws when the readable name is already present, for instance if it
                        // equals DocumentType or the IIN name set earlier; Parse turns that into
                        // null.
                        this._fields.Add(name, value);
                    }
                }
                else if (mandatory)
                {
                    // Absent optional codes are skipped without being reported.
                    this.AddFailed(codes[key]);
                }
            }
        }

        #region Constructors and Destructors

        public V03_1_AB()
            : base(21, 3)
        {
        }

        #endregion

        /// <summary>
        /// Получаем размер заголовка и количество записей
        /// </summary>
        private void ParseHeader()
        {
            // последовательность ASCII символов '@','LF',RS и CR
            if (source.Length <= header_length)
            {
                // Rejects a source too short to hold the header.
                throw new ParserException(AamvaParserResources.ErrorHeaderSize);
            }
            if (source[0] != '@')
            {
                throw new ParserException(AamvaParserResources.ComplianceIndicatorNotFound);
            }

            // The separators come from the barcode itself, at positions 1 to 3 right after '@'.
            this.data_element_separator = source[1];
            this.record_separator = source[2];
            this.segment_terminator = source[3];

            // Characters 4-8 are the file type and 9-14 are the six-character IIN.
            this.file_type = source.Substring(4, 5);
            this._fields.Add(CustomDocumentRecognizerResource.f_IIN, source.Substring(9, 6));

            // 08 в соответствии с текущей спецификацией
            if (this.max_aamva_version_number != Convert.ToInt32(
                source.Substring(15, 2)))
            {
                // Any version at characters 15-16 other than max_aamva_version_number is rejected.
                throw new ParserException(AamvaParserResources.RecordSeparatorNotFound);
            }

            this.jurisdiction_version_number = Convert.ToInt32(source.Substring(17, 2));
            // The entry count at characters 19-20 bounds the designator scan in CreateDictionary.
            this.number_of_entries = Convert.ToInt32(source.Substring(19, 2));
            if (this.number_of_entries <= 0)
            {
                // Zero or a negative count becomes 1, so the designator loop in CreateDictionary
                // runs at least once and its non-positive guard does not fire.
                this.number_of_entries = 1;  // Некоторые ТИТАНы почему-то кодируют нолем
            }
        }
    }
}
