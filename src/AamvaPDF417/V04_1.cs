using SELVARIA.aamva_parser;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace SELVARIA.AamvaPDF417
{
	[AamvaPDF417Parser("AAMVA DL/ID 2009", Priority = 1, Guid = "{97AA10FA-318C-425D-B59F-54423A2C1BF9}")]
	internal sealed class V04_1 : AamvaPDF417, IParser
	{
		private int jurisdiction_version_number;
        #region IParser Members

        private Dictionary<string, string> GetCodes(string source)
        {
            if (string.IsNullOrEmpty(source))
                throw new ArgumentException("source");

            Dictionary<string, string> res = new Dictionary<string, string>();

            foreach (string line in source.Split('\n'))
            {
                if (string.IsNullOrEmpty(line))
                    continue;

                string[] pair = line.Split('\t');

                if (pair.Length >= 2)
                {
                    string key = pair[0].Trim(new char[] { ' ', '\t', '\r', '\n' });
                    string value = pair[1].Trim(new char[] { ' ', '\t', '\r', '\n' });

                    if (!res.ContainsKey(key))
                        res.Add(key, value);
                }
            }

            return res;
        }



        public ParserResult Parse(string testData, string documentTypeName)
        {
            _fields = new Dictionary<string, string>();
            fields_desc = new Dictionary<string, string>();
            found_bar_codes = new Dictionary<string, string>();

            _fields.Add("DCG", "USA");

            source = testData;

            int identLevel = Debug.IndentLevel;
            try
            {
                Debug.IndentLevel++;
                ParseHeader();
                Debug.IndentLevel--;
                CreateDictionary();
                Debug.IndentLevel++;

                FindData(mandatory, true);

                Debug.IndentLevel--;
                Debug.IndentLevel++;

                FindData(optional, false);

                Debug.IndentLevel--;
                
                IdentityCardPresenter presenter = new IdentityCardPresenter(_fields);

                return new ParserResult(presenter, _fields.Keys.ToArray(), _failed.ToArray());
            }catch(ParserException ex)
            {
                Error(identLevel, ex);
                return null;
            }
            catch (Exception ex)
			{
				Error(identLevel, ex);
				return null;
			}
        }
        private void FindData(Dictionary<string, string> codes, bool fail_flag)
        {
            foreach (string k in codes.Keys)
            {
                string res;
                if (found_bar_codes.ContainsKey(k) && found_bar_codes.TryGetValue(k, out res))
                {
                    string key = codes[k];
                    _fields[key] = res;
                }
                else if (fail_flag)
                    AddFailed(codes[k]);
            }
        }
        #endregion

        public V04_1() : base(20, 4, 0)
        {
            mandatory = GetCodes(AamvaParserResources.Aamva2D04HawaiiMandatoryElements);
            optional = GetCodes(AamvaParserResources.Aamva2D04HawaiiOptionalElements);
        }

        private void ParseHeader()
		{
			const int headerLen = 4;
			if (source.Length <= header_length)
                throw new ParserException(AamvaParserResources.ErrorHeaderSize);

            if (source[0] != '@')
                throw new ParserException(AamvaParserResources.ComplianceIndicatorNotFound);

            data_element_separator = source[1];
            record_separator = source[2];
            file_type = source.Substring(3, headerLen + 1);

            _fields.Add("DBJ", source.Substring(8, 6));

            if (max_aamva_version_number != Convert.ToInt32(source.Substring(14, 2)))
                throw new ParserException(AamvaParserResources.RecordSeparatorNotFound);

            jurisdiction_version_number = Convert.ToInt32(source.Substring(16, 2));
            number_of_entries = Convert.ToInt32(source.Substring(18, 2));

            if (number_of_entries <= 0)
                number_of_entries = 1;
        }

    }
}
