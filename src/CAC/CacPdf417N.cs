/*
 * Parses a version "N" Common Access Card PDF417 text into named fields. The constructor registers
 * converters and loads an ordered list of fixed-width elements. Parse then checks the leading
 * version character in ParseHeader, slices the source into those elements in ParseText, and
 * returns null on any exception.
 */
namespace SELVARIA.CAC
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using aamva_parser;

    [CACPDF417Parser("Common Access Card PDF 417", Priority = 1, Guid = "{8007FFD4-3A7C-4E1A-AD7D-A8373B22E504}")]
    sealed class CacPdf417N : BaseCacPaser
    {
        public CacPdf417N() : base("N")
        {
            _traitsFn.Add("Date", date_converter);
            _traitsFn.Add("Base32", Base32ToBase10);
            _elements = DataElementMapEx(CommonAccessCardResources.CacPDF417_TextData_N);
        }

        public override ParserResult Parse(string source, string scannedText)
        {
            _fields = new Dictionary<string, string>();
            _fields_desc = new Dictionary<string, string>();
            _found_bar_codes = new Dictionary<string, string>();

            _fields.Add("FileType", "CAC@" + _version);

            _fields.Add("DocumentType", "Genuine front issued cards");

            _fields.Add("NUMBER_OF_ENTRIES", "Number of entries in this file");

            _source = source;
            
            // The level from before the try is handed to Error, so the caller's indent is known
            // even if a step throws between an increment and its decrement.
            int indent = Debug.IndentLevel;
            try
            {
                Debug.IndentLevel++;
                ParseHeader(source);
                Debug.IndentLevel--;

                Debug.IndentLevel++;
                ParseText();
                Debug.IndentLevel--;

                var presenter = new IdentityCardPresenter(_fields);
                return new ParserResult(presenter, _fields.Keys.ToArray(), _failed.ToArray());
            }
            catch (ParserException e)
            {
                Error(indent, e);
                return null;
            }
            catch (Exception e)
            {
                Error(indent, e);
                return null;
            }
        }

        /// <summary>
        /// Reads elements in list order from offset 0, each taking exactly Size characters, so
        /// sizes 1, 9, 8 cover characters 0, 1–9 and 10–17. The loop stops once pos reaches the
        /// end, but a field running past the end throws in Substring and Parse returns null.
        /// </summary>
        protected override void ParseText()
        {
            string src = _source;
            int pos = 0;
            foreach (var elem in _elements)
            {
                var size = elem.Size;
                if (pos >= src.Length)
                    break;
                string value = src.Substring(pos, size);
                pos += size;
                if (elem.Converter != null)
                {
                    value = elem.Converter(value);
                }
                // A repeated element name makes Add throw, which also ends the parse with null.
                _fields.Add(elem.Name, value);
            }
        }

        protected override void ParseHeader(string source)
        {
            // Only the first character is compared, against the version given to the base
            // constructor.
            if (_version != source.Substring(0, 1))
                throw new ParserException(AamvaParserResources.RecordSeparatorNotFound);
        }

        static string date_converter(string v)
        {
            double days = Base32Helper.FromBase32(v);
            return Base32Helper.DaysToDate(days).ToString("yyyyMMdd");
        }
    }
}
