/*
 * Parses the sponsor variant of a Common Access Card barcode. The constructor picks a data element
 * map from the version string. Parse then resets the per-call dictionaries, seeds fixed values,
 * and parses the header and then the text. If the card is a sponsor card, it calls ModifyHeight
 * and wraps the fields in a presenter. It returns null for a non-sponsor card or when any
 * exception is thrown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using SELVARIA.aamva_parser;

namespace SELVARIA.CAC
{
    public abstract class SponsorBaseCacPaser : BaseCacPaser
    {
        protected SponsorBaseCacPaser(string version)
            : base(version)
        {
            // Only "1.101" and "2.103" get their own maps; every other version string falls back
            // to the V3 map.
            switch (version)
            {
                case "1.101":
                    _elements = DataElementMap(CommonAccessCardResources.CacPDF417_TextData_Sponsor_V1);
                    break;
                case "2.103":
                    _elements = DataElementMap(CommonAccessCardResources.CacPDF417_TextData_Sponsor_V2);
                    break;
                default:
                    _elements = DataElementMap(CommonAccessCardResources.CacPDF417_TextData_Sponsor_V3);
                    break;
            }
        }

        public override ParserResult Parse(string source, string scannedText)
        {
            _fields = new Dictionary<string, string>();
            _fields_desc = new Dictionary<string, string>();
            _found_bar_codes = new Dictionary<string, string>();
            // BACKGROUND joins "Blue" and the version, e.g. "Blue2.103".
            _fields.Add("BACKGROUND", "Blue" + _version);
            _fields.Add("IIN", "636059");
            _fields.Add("Country", "US");
            _source = source;
            int dblevel = Debug.IndentLevel;

            try
            {
                Debug.IndentLevel++;
                ParseHeader(source);
                Debug.IndentLevel--;

                Debug.IndentLevel++;
                ParseText();
                // This return skips the later decrement, so the indent level is set straight back
                // to the value saved at the start.
                if (!IsSponsor()) { Debug.IndentLevel = dblevel; return null; }
                ModifyHeight();
                Debug.IndentLevel--;
                var pres = new IdentityCardPresenter(_fields);
                return new ParserResult(pres, _fields.Keys.ToArray(), _failed.ToArray());
            }
            catch (ParserException ex)
            {
                Error(dblevel, ex);
                return null;
            }
            catch (Exception ex)
            {
                Error(dblevel, ex);
                return null;
            }
        }
    }
}
