/*
 * Parses the text of a Common Access Card PDF417 barcode, version "1", as consecutive fixed-width
 * fields. The constructor maps the trait names "Date" and "Base32" to converters and loads the
 * element layout from a resource. Parse seeds the version, barcode-type and document-type fields.
 * ParseHeader checks that the first character is the version, and ParseText slices the source
 * field by field. The fields are then wrapped in an IdentityCardPresenter. Any exception is logged
 * and turned into a null result.
 */
namespace SELVARIA.CAC
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;

    using SELVARIA.aamva_parser;

    [CACPDF417ParserAttribute("Common Access Card PDF 417", Priority = 1, Guid = "{2B85CD82-34DD-407B-A7B9-0472CB0AD525}")]
    internal sealed class CacPdf417_1 : BaseCacPaser
    {
        internal const string f_DOCUMENT_TYPE = "DocumentType";

        public CacPdf417_1()
            : base("1")
        {
            this._traitsFn.Add("Date", Base32Converter);
            this._traitsFn.Add("Base32", this.Base32ToBase10);
            this._elements = this.DataElementMapEx(CommonAccessCardResources.CacPDF417_TextData_N);
        }

        #region Public Methods and Operators

        public override ParserResult Parse(string source, string scannedText = null)
        {
            // Fresh dictionaries on each call keep fields from an earlier scan out of the result,
            // and keep the Add calls below from meeting keys that already exist.
            this._fields = new Dictionary<string, string> { };
            this._fields_desc = new Dictionary<string, string> { };
            this._found_bar_codes = new Dictionary<string, string> { };

            // С этими полями работает словарь, по ним ищется файл-иконка
            // При добавлении новых распознавателей/парсеров указывать в парсерах эти поля очень желательно
            this._fields.Add(Local._CAC_BARCODE_VERSION, Local._CAC_BARCODE_VERSION__VALUE + this._version);
            this._fields.Add(CustomDocumentRecognizerResource._key_Pdf417, Local._pdf417);
            this._fields.Add(CacPdf417_1.f_DOCUMENT_TYPE, "DOD_CAC");
            this._source = source;
            // Captured before any increment, so the error handler gets the level Parse started at
            // even when an exception skips the matching decrements.
            int parser_indentLevel = Debug.IndentLevel;

            try
            {
                Debug.IndentLevel++;
                this.ParseHeader(source);
                Debug.IndentLevel--;
                Debug.IndentLevel++;
                this.ParseText();
                Debug.IndentLevel--;
                IdentityCardPresenter presenter = new IdentityCardPresenter(this._fields);
                return new ParserResult(
                    presenter, 
                    this._fields.Keys.ToArray(), 
                    this._failed.ToArray());
            }
            catch (SELVARIA.aamva_parser.ParserException ex)
            {
                BaseCacPaser.Error(parser_indentLevel, ex);
                return null;
            }
            catch (Exception ex)
            {
                BaseCacPaser.Error(parser_indentLevel, ex);
                return null;
            }
        }

        #endregion

        #region Methods

        protected override void ParseText()
        {
            string input = this._source;
            int offset = 0;

            // Elements are consumed in list order and offset moves on by each element's size. With
            // sizes 1 and 4, the first value is source[0..1) and the second is source[1..5).
            foreach (Element element in this._elements)
            {
                int size = element.Size;

                // When the source runs out exactly, the remaining elements are simply absent. When
                // a field only partly fits, Substring throws instead, and Parse returns null.
                if (offset >= input.Length)
                {
                    break;
                }

                string value = input.Substring(offset, size);
                offset += size;

                if (element.Converter != null)
                {
                    value = element.Converter(value);
                }

                // Dictionary.Add throws if an element's name repeats a key already added,
                // including the three seeded fields.
                this._fields.Add(element.Name, value);
            }
        }

        protected override void ParseHeader(string source)
        {
            // Substring(0, 1) throws on an empty source. Both that case and a version mismatch end
            // in Parse returning null.
            if (this._version != source.Substring(0, 1))
            {
                throw new ParserException(AamvaParserResources.RecordSeparatorNotFound);
            }
        }

        /// <summary>
        /// Converts yearsdays from other epoch to DateTime
        /// </summary>
        /// <param name="input"> "XFATM" </param>
        /// <returns> Date string </returns>
        private static string Base32Converter(string input)
        {
            // The base32 text is decoded to a day count, turned into a DateTime, and formatted as
            // eight digits: two for the month, two for the day, four for the year.
            double days = Base32Helper.FromBase32(input);
            DateTime date = Base32Helper.DaysToDate(days);
            return date.ToString("MMddyyyy");
        }

        #endregion
    }
}
