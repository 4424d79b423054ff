/*
 * Parses a driver-license text whose header starts with '@' and names the file type AAMVA36, and
 * maps its data elements into named fields for an IdentityCardPresenter. Parse resets the shared
 * dictionaries and then calls CheckHeader, which validates the header and stores the separators,
 * IIN and entry count. It then runs CreateDictionary and calls MapCodes for mandatory and then
 * optional elements, recording missing mandatory ones as failures. AfterParse rejects a NY
 * jurisdiction. Any exception along the way is reported and the result becomes null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using SELVARIA.Functional;

using SELVARIA.aamva_parser;

namespace SELVARIA.AamvaPDF417
{
    [AamvaPDF417Parser("NON STANDARD PARTIALLY BASED ON AAMVA DL/ID 2000",Priority=3,Guid="{A2CCE503-9E92-493d-BDDC-21D8F0FB7C81}")]
    sealed class V01_Aamva36_1 : BaseV01, IParser
    {
        public ParserResult Parse(string data, string p)
        {

            // The dictionaries are recreated on each call, so the header IIN and mapped values of
            // an earlier parse do not carry over.
            _fields = new Dictionary<string, string>();
            fields_desc = new Dictionary<string, string>();
            found_bar_codes = new Dictionary<string, string>();
            // DAQ is seeded before parsing so the key exists even if nothing maps to it; MapCodes
            // writes through the indexer, so a decoded value replaces this one.
            _fields.Add("DAQ", "\xff");
            source = data;
            // The level is captured before any increment, so Error receives the indentation from
            // when Parse began, even if an exception leaves IndentLevel raised.
            int level = Debug.IndentLevel;
            try
            {
                ++Debug.IndentLevel;
                CheckHeader();
                --Debug.IndentLevel;
                CreateDictionary();
                ++Debug.IndentLevel;
                // Mandatory codes are mapped before optional ones, so if both lists point to the
                // same field name, the optional value wins.
                MapCodes(mandatory, true);
                --Debug.IndentLevel;
                ++Debug.IndentLevel;
                MapCodes(optional, false);
                --Debug.IndentLevel;
                IdentityCardPresenter presenter = new IdentityCardPresenter(_fields);
                AfterParse(presenter);
                return new ParserResult(presenter, _fields.Keys.ToArray(), _failed.ToArray());
            }
            catch (ParserException ex)
            {
                AamvaPDF417.Error(level, ex);
                return null;
            }
            catch (Exception ex)
            {
                AamvaPDF417.Error(level, ex);
                return null;
            }
        }

        private void AfterParse(IdentityCardPresenter p)
        {
            // The ParserException thrown here is caught in Parse like any other, so a NY card
            // yields a null result rather than a partial one.
            if (p.JurisdictionCode.EncodedOrInferred()
                .Return(null) == "NY")
            {
                throw new ParserException(
                    "NY является кодом штата для доминикан");
            }
        }

        private void MoveFirstFourCharactersToEnd()
        {
            string[] fields = new string[]{
                "DAK","DAE","DAF"};
            foreach (var field in fields)
            {
                string value;
                if (_fields.TryGetValue(field, out value))
                {
                    value = value + value.Substring(0, 4);
                    value = value.Remove(0, 4);
                    _fields[field] = value;
                }
            }
        }

        private void MapCodes(Dictionary<string,string> codes, bool mandatory)
        {
            foreach (string k in codes.Keys)
            {
                string v;
                if(found_bar_codes.ContainsKey(k)
                    && found_bar_codes.TryGetValue(k, out v))
                {
                    string n=codes[k];
                    _fields[n] = v;
                }
                else if (mandatory)
                    AddFailed(codes[k]);
            }
        }

        private void CheckHeader()
        {
            // The length check runs first because every read below uses a fixed offset, the
            // furthest reaching index 16.
            if (source.Length <= header_length)
                throw new ParserException(AamvaParserResources.ErrorHeaderSize);
            if (source[0] != '@')
                throw new ParserException(
                    AamvaParserResources.ComplianceIndicatorNotFound);

            data_element_separator = source[1];
            record_separator = source[2];
            // This variant accepts either 0x1C or 0x1E as the record separator.
            if(record_separator != 0x1C && record_separator != 0x1E)
                throw new ParserException(AamvaParserResources.RecordSeparatorNotFound);

            segment_terminator = source[3];
            file_type = source.Substring(4, 7);
            if(file_type != "AAMVA36")
                throw new ParserException(
                    "Неверный идентификатор файла (Header)");

            // ugly hack
            string value = source.Substring(8, 6).Replace('A', '6');
            // Trace: indices 8–10 fall inside the required "AAMVA36", so they are "A36" and become
            // "636". Any 'A' among indices 11–13 is also turned into '6'.
            _fields.Add(AamvaFields.IIN, value);
            if(max_aamva_version_number!=Convert
                .ToInt32(source.Substring(14,1)))
                throw new ParserException(AamvaParserResources.RecordSeparatorNotFound);

            // The two digits at indices 15–16 give the entry count, and a value of zero or less
            // becomes 1. A non-digit makes Convert throw, which Parse turns into null.
            number_of_entries = Convert.ToInt32(source.Substring(15, 2));
            if (number_of_entries <= 0) number_of_entries = 1;

        }

        /// <summary>
        /// The first argument, 17, equals the number of header characters CheckHeader reads
        /// (indices 0–16).
        /// </summary>
        public V01_Aamva36_1() : base(17, 0)
        {
        }
    }
}
