/*
 * Base class for civilian CAC barcode parsers. The constructor loads the element map. Parse resets
 * the state, then runs ParseHeader, ParseText and ModifyHeight in that order, and finally adds
 * fixed identity fields. Any exception makes Parse return null.
 */
using SELVARIA.aamva_parser;
using System.Collections.Generic;
using System.Linq;

namespace SELVARIA.CAC
{
    public abstract class CivilBaseCacPaser : BaseCacPaser
    {
        /// <summary>
        /// Character at source offset 4, set by ParseHeader and appended to the IIN, so ParseHeader
        /// must run first.
        /// </summary>
        private string _headerVersion;
        protected CivilBaseCacPaser(string type) : base(type)
        {
            // All three branches load the same resource, so type does not change the element map
            // here.
            switch (type)
            {
                case "IndividualDependent":
                    _elements = DataElementMap(CommonAccessCardResources.CacPDF417_TextData_DoD_Civilian_ID_Card);
                    break;
                case "FamilyDependent":
                    _elements = DataElementMap(CommonAccessCardResources.CacPDF417_TextData_DoD_Civilian_ID_Card);
                    break;
                default:
                    _elements = DataElementMap(CommonAccessCardResources.CacPDF417_TextData_DoD_Civilian_ID_Card);
                    break;
            }
        }

        public override ParserResult Parse(string source, string scannedText)
        {
            _fields = new Dictionary<string, string>();
            _fields_desc = new Dictionary<string, string>();
            _found_bar_codes = new Dictionary<string, string>();
            _source = source;
            int indent = System.Diagnostics.Debug.IndentLevel;
            try
            {
                System.Diagnostics.Debug.IndentLevel++;
                ParseHeader(source);
                System.Diagnostics.Debug.IndentLevel--;

                System.Diagnostics.Debug.IndentLevel++;
                ParseText();
                ModifyHeight();
                System.Diagnostics.Debug.IndentLevel--;
                // For example, a header character '5' gives "6360495". If _fields already holds
                // any of these three keys, Add throws and Parse returns null.
                _fields.Add("iin", "636049" + _headerVersion);
                _fields.Add("issuer_country", "USA");
                _fields.Add("document_type", "IDRC");
                IdentityCardPresenter result = new IdentityCardPresenter(_fields);
                return new ParserResult(result, _fields.Keys.ToArray(), _failed.ToArray());
            }
            catch (ParserException ex)
            {
                Error(indent, ex);
                return null;
            }
            catch (System.Exception ex)
            {
                Error(indent, ex);
                return null;
            }
        }

        protected virtual void ParseHeader(string source)
        {
            // A source shorter than five characters makes Substring throw, and Parse returns null.
            if (!source.StartsWith("02")) throw new ParserException(AamvaParserResources.ComplianceIndicatorNotFound);
            _headerVersion = source.Substring(4, 1);
        }

    }
}
