/*
 * Parses a jurisdiction AB barcode string into identity-card fields, using a header that
 * HeaderParse reads from the first 19 characters. Parse resets the per-call maps and then calls
 * HeaderParse, CreateDictionary and AAMVASetFields in that order. CreateDictionary needs the
 * separators and entry count that HeaderParse sets. It splits the body into three-character
 * element codes and values in found_bar_codes. AAMVASetFields then copies each code that the
 * mandatory and optional tables list into _fields, under the table's field name, and those fields
 * feed the presenter. Any exception ends the parse with a null result.
 */
using SELVARIA.aamva_parser;
using System;
using System.Collections.Generic;
using System.Linq;
namespace SELVARIA.AamvaPDF417
{
    [AamvaPDF417Parser("AAMVA DL/ID 2005", Priority = 1, Guid = "{AEC348D1-8A75-4318-9B9F-98A50263FB85}", JC = "AB", CountryCode = "CAN")]
    sealed class V01_AB : BaseV03, IParser
    {
        public ParserResult Parse(string source, string input)
        {
            // Fresh maps on each call keep an earlier parse's codes and fields out of this one.
            _fields = new Dictionary<string, string>();
            fields_desc = new Dictionary<string, string>();
            this.found_bar_codes = new Dictionary<string, string>();
            _fields.Add(AamvaFields.JurisdictionCode, "AB");

            this.source = source;

            // The level is captured before the try because a throw skips the matching decrement;
            // the saved level is handed to Error.
            int _debug_indent = System.Diagnostics.Debug.IndentLevel;
            try
            {
                System.Diagnostics.Debug.IndentLevel++;
                HeaderParse();
                System.Diagnostics.Debug.IndentLevel--;

                this.CreateDictionary();

                System.Diagnostics.Debug.IndentLevel++;
                AAMVASetFields(this.mandatory, true);
                System.Diagnostics.Debug.IndentLevel--;

                System.Diagnostics.Debug.IndentLevel++;
                AAMVASetFields(this.optional, false);
                System.Diagnostics.Debug.IndentLevel--;

                var presenter = new IdentityCardPresenter(_fields);
                return new ParserResult(presenter, _fields.Keys.ToArray(), this._failed.ToArray());
            }
            catch (ParserException ex)
            {
                // Both handlers log through AamvaPDF417.Error and return null. Callers therefore
                // get null for every failure, including FormatException from Convert.ToInt32 or
                // ArgumentOutOfRangeException from Substring on short input.
                AamvaPDF417.Error(_debug_indent, ex);
                return null;
            }
            catch (Exception ex)
            {
                AamvaPDF417.Error(_debug_indent, ex);
                return null;
            }
        }

        protected override void CreateDictionary()
        {
            if (this.header_length <= 0)
                throw new ParserException(AamvaParserResources.ErrorHeaderSize);

            if (number_of_entries <= 0)
                throw new ParserException(AamvaParserResources.ErrorZeroEntries);


            if (this.source == null)
                throw new ParserException(AamvaParserResources.ErrorSourceIsNull);


            // Scans subfile designators that start right after the header and sit 10 characters
            // apart; header_length 19 gives positions 19, 29, 39. The first ZA or DL found becomes
            // DocumentType. If none matches within number_of_entries, DocumentType stays unset,
            // and a position past the end of source makes Substring throw.
            int pos = this.header_length;
            int i = 0;
            while (i < this.number_of_entries)
            {
                string sub_type = this.source.Substring(pos, 2);
                if (sub_type == "ZA" || sub_type == "DL")
                {
                    _fields[AamvaFields.DocumentType] = sub_type;
                    break;
                }
                i++;
                pos += 10; // each subfile header is 10 characters;
            }
            // The body is read from the fixed offset 41 to the end, regardless of where the scan
            // above stopped. A source shorter than 41 characters makes Substring throw.
            int subfile_size = source.Length - 41;
            string subfile_body = source.Substring(41, subfile_size);
            // A leading ZA or DL designator, and then one leading 0x1E character, are removed so
            // that the first split piece starts with an element code.
            if (subfile_body.StartsWith("ZA") || subfile_body.StartsWith("DL"))
                subfile_body = subfile_body.Substring(2);

            if (subfile_body.StartsWith('\x1E'))
                subfile_body = subfile_body.Substring(1);

            // Splitting on both the data element separator and the segment terminator turns a
            // piece such as "DCSSMITH" into code "DCS" and value "SMITH". Pieces shorter than
            // three characters are dropped, and a later piece with the same code replaces the
            // earlier value.
            string[] split_by_bars = subfile_body.Split(new char[] { this.data_element_separator, this.segment_terminator });
            foreach (string b in split_by_bars)
            {
                if (!string.IsNullOrEmpty(b))
                    if (b.Length >= 3)
                    {
                        string bar_code = b.Substring(0, 3);
                        string value = b.Substring(3, b.Length - 3).Trim(new char[] { ' ', '\t', '\r', '\n' });
                        if (found_bar_codes.ContainsKey(bar_code))
                        {
                            found_bar_codes[bar_code] = value;
                        }
                        else
                        {
                            found_bar_codes[bar_code] = value;
                        }
                    }
                    else
                        continue;
            }

            // An empty map means no piece had at least three characters, which is treated as a
            // parse failure.
            if (found_bar_codes == null || found_bar_codes.Count == 0)
                throw new ParserException(AamvaParserResources.ErrorBarCodesNullOrEmpty);
        }
        /// <summary>
        /// Walks the table's codes rather than the found ones, so only codes the table knows reach
        /// _fields; codes missing from the barcode are skipped. A field name already in _fields,
        /// such as one added during HeaderParse or by the other table, makes Add throw, and Parse
        /// returns null.
        /// </summary>
        private void AAMVASetFields(Dictionary<string, string> codes, bool mandatory)
        {
            string value;
            string field;
            foreach (string code in codes.Keys)
            {
                if (found_bar_codes.ContainsKey(code))
                {
                    if (this.found_bar_codes.TryGetValue(code, out value))
                    {
                        field = codes[code];
                        _fields.Add(field, value);
                    }
                }
            }
        }
        /// <summary>
        /// The value 19 passed to the base matches the header span HeaderParse reads, offsets 0
        /// through 18.
        /// </summary>
        public V01_AB()
            : base(19, 1)
        {
        }

        private void HeaderParse()
        {
            // The source must be longer than header_length so that every fixed-offset read below
            // stays in range.
            if (source.Length <= header_length)
                throw new ParserException(AamvaParserResources.ErrorHeaderSize);

            if (this.source[0] != '@')
                throw new ParserException(AamvaParserResources.ComplianceIndicatorNotFound);

            // Characters 1 to 3 define the separators that CreateDictionary splits on later.
            this.data_element_separator = source[1];
            this.record_separator = source[2];
            this.segment_terminator = source[3];

            // The header fields sit at fixed offsets: file type 4-8, IIN 9-14, version 15-16 and
            // entry count 17-18.
            file_type = source.Substring(4,5);
            _fields.Add(AamvaFields.IINNumber, source.Substring(9, 6));

            // NUL or space padding is trimmed first, so "1 " reads as 1. A version different from
            // max_aamva_version_number throws ParserException.
            if (max_aamva_version_number != Convert.ToInt32(source.Substring(15, 2).Trim(new char[] { '\0', ' ' })))
                throw new ParserException(AamvaParserResources.RecordSeparatorNotFound);

            this.number_of_entries = Convert.ToInt32(source.Substring(17, 2).Trim(new char[] { '\0', ' ' }));
            // A zero count becomes 1 so that the designator scan still checks the first subfile.
            if (this.number_of_entries <= 0)
                this.number_of_entries = 1;
        }

    }
}
