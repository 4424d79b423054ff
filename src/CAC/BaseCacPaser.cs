/*
 * Parses the text record of a card PDF417 barcode into a dictionary of named fields. The
 * dependent-card parser builds a fixed-width element layout from a tab-separated resource chosen
 * by version. Each Parse call resets the field dictionaries, checks the "PDF417" prefix and the
 * version character, then slices the text after the first nine characters into elements in layout
 * order. It then rejects sponsor records, adds a formatted height and rewrites the organ donor
 * field before wrapping the fields in an IdentityCardPresenter. Any exception ends the parse with
 * null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using SELVARIA.aamva_parser;


namespace SELVARIA.CAC
{
    public abstract class BaseCacPaser : IParser
    {
        /// <summary>
        /// Fixed-width layout that ParseText reads in list order, with each element's Size moving
        /// the read position forward.
        /// </summary>
        internal  List<Element> _elements;

        protected string _source;

        /// <summary>
        /// Maps a trait key from the third column of a DataElementMapEx line to a value converter;
        /// it starts empty.
        /// </summary>
        protected Dictionary<string, Func<string, string>> _traitsFn;
       
        /// <summary>
        /// Parse results keyed by element name; they are filled with Add, so a repeated name
        /// throws.
        /// </summary>
        protected Dictionary<string, string> _fields;
        protected Dictionary<string, string> _fields_desc;
        protected Dictionary<string, string> _found_bar_codes;

        protected List<string> _failed;

        protected readonly string _version;

        protected int _pdf417_size;
        protected int _chk_sum;
        protected int _rsize;

        /// <summary>
        /// Three-letter month abbreviation to two-digit month number, used by ConvertDate.
        /// </summary>
        protected static readonly Dictionary<string, string> _months = new Dictionary<string, string>
        {
            {"JAN","01"},
            {"FEB","02"},
            {"MAR","03"},
            {"APR","04"},
            {"MAY","05"},
            {"JUN","06"},
            {"JUL","07"},
            {"AUG","08"},
            {"SEP","09"},
            {"OCT","10"},
            {"NOV","11"},
            {"DEC","12"},
        };

        /// <summary>
        /// Each non-empty line holds a name, a description and a size separated by tabs, so
        /// "X\tName\t20" yields an element of size 20. Lines with fewer than three columns are
        /// skipped, and a non-numeric size makes Int32.Parse throw.
        /// </summary>
        internal virtual List<Element> DataElementMap(string s)
        {
            List<Element> fields;
            fields = new List<Element>();

            if (string.IsNullOrEmpty(s))
                throw new ArgumentException("s");

            foreach (string line in s.Split('\n'))
            {
                if (string.IsNullOrEmpty(line))
                    continue;
                var strs = line.Split('\t');
                if (strs.Length >= 3)
                {
                    fields.Add(new Element { Name = strs[0], Description = strs[1], Size = Int32.Parse(strs[2]) });
                }
            }
            return fields;
        }

        /// <summary>
        /// The columns are name, size and an optional trait key. A key that is missing from
        /// _traitsFn leaves Converter unset, so converters attach only for keys registered before
        /// this call.
        /// </summary>
        internal List<Element> DataElementMapEx(string s)
        {
            var fields = new List<Element>();

            if (string.IsNullOrEmpty(s))
                throw new ArgumentException("s");

            foreach (string line in s.Split('\n'))
            {
                if (string.IsNullOrEmpty(line))
                    continue;
                var strs = line.Split('\t');
                if (strs.Length < 2)
                    continue;

                var element = new Element
                {
                    Name = strs[0],
                    Size = Int32.Parse(strs[1])
                };

                Func<string, string> fn;
                if (strs.Length > 2)
                {
                    if (_traitsFn.TryGetValue(strs[2], out fn))
                        element.Converter = fn;
                }

                fields.Add(element);
            }
            return fields;
        }

        /// <summary>
        /// This sets up only the converter table and the failure list; Parse creates _fields on
        /// each call.
        /// </summary>
        protected BaseCacPaser(string version)
        {
            _traitsFn = new Dictionary<string, Func<string, string>>();
            _failed = new List<string>();

            _version = version;
        }

        /// <summary>
        /// Puts the debug indent back to the level saved before parsing; a null exception throws
        /// instead.
        /// </summary>
        protected static void Error(int debugIndentLevel, Exception e)
        {
            if (e == null)
                throw new ArgumentNullException("e");

            Debug.IndentLevel = debugIndentLevel;
        }

        /// <summary>
        /// The record must start with "PDF417" and have the parser's version at index 6, so
        /// "PDF4172..." passes only for version "2". A string shorter than seven characters makes
        /// Substring throw.
        /// </summary>
        protected virtual void ParseHeader(string s)
        {
            if (!s.StartsWith("PDF417"))
            {
                throw new SELVARIA.aamva_parser.ParserException(AamvaParserResources.ComplianceIndicatorNotFound);
            }

            if (_version != s.Substring(6, 1))
            {
                throw new SELVARIA.aamva_parser.ParserException(AamvaParserResources.RecordSeparatorNotFound);
            }
        }

        /// <summary>
        /// EA "01" marks a sponsor record and "02" a dependent one; a missing or other value
        /// throws, and Parse turns that into null.
        /// </summary>
        protected bool IsSponsor()
        {
            string type;
            if (_fields.TryGetValue("EA", out type))
            {
                if (type == "01")
                    return true;
                if (type == "02")
                    return false;
            }

            throw new SELVARIA.aamva_parser.ParserException("IsSpon");
        }

        /// <summary>
        /// Adds a display copy of the height, so DAU "510" becomes DAU_TEXT "5-10 in."; an empty
        /// DAU makes Insert throw.
        /// </summary>
        protected void ModifyHeight()
        {
            string value;
            if (_fields.TryGetValue("DAU", out value))
            {
                _fields["DAU_TEXT"] = value.Insert(1, "-") + " in.";
            }
        }

        protected virtual void ParseText()
        {
                // Skips the nine header characters whose start ParseHeader checks.
                string s = _source.Substring(9, _source.Length - 9);

                int chk_pos = 0;
                foreach (var element in _elements)
                {
                    // Elements are read back to back, so sizes that add up to more than the
                    // remaining text make Substring throw.
                    var size = element.Size;
                    var value = s.Substring(chk_pos, size);
                    chk_pos += size;

                    if (element.Name.Contains("Date"))
                    {
                        value = ConvertDate(value);
                    }

                    _fields.Add(element.Name, value);
                }
        }

        /// <summary>
        /// The month abbreviation sits at positions 4-6, so "1990JAN15" becomes "19900115". An
        /// unknown abbreviation returns the value unchanged, and a value shorter than seven
        /// characters throws.
        /// </summary>
        protected virtual string ConvertDate(string value)
        {
            string month;
            string key = value.Substring(4, 3);

            if (!_months.TryGetValue(key, out month))
                return value;

            return value.Replace(key, month);
        }

        /// <summary>
        /// Decodes through Base32Helper, truncates the double to an unsigned 32-bit integer and
        /// formats it with the invariant culture.
        /// </summary>
        protected string Base32ToBase10(string id)
        {
            double number = Base32Helper.FromBase32(id);
            return ((UInt32)(number)).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        public abstract ParserResult Parse(string source, string scannedText);
    }

    public abstract class DependantBaseCacPaser : BaseCacPaser
    {
        protected DependantBaseCacPaser(string version)
            : base(version)
        {
            // Versions "1" and "2" each have their own layout; any other version string falls back
            // to the v3 layout.
            switch (version)
            {
                case "1":
                    _elements = DataElementMap(CommonAccessCardResources.CacPDF417_TextData_Dependent_v1);
                    break;
                case "2":
                    _elements = DataElementMap(CommonAccessCardResources.CacPDF417_TextData_Dependent_v2);
                    break;
                default:
                    _elements = DataElementMap(CommonAccessCardResources.CacPDF417_TextData_Dependent_v3);
                    break;
            }
        }

        public override ParserResult Parse(string source, string scannedText)
        {
            // New dictionaries on each call keep the fields of an earlier parse out of this one.
            _fields = new Dictionary<string, string>();
            _fields_desc = new Dictionary<string, string>();
            _found_bar_codes = new Dictionary<string, string>();

            // These seeded keys would collide with an element of the same name when ParseText adds
            // it.
            _fields.Add("K0", "PDF417 Ver:" + _version);
            _fields.Add("A3", "Dependent");
            _fields.Add("A13", "1");

            _source = source;
            int debugIndentLevel = Debug.IndentLevel;
            try
            {
                Debug.IndentLevel++;
                ParseHeader(source);
                Debug.IndentLevel--;
                Debug.IndentLevel++;
                ParseText();

                // A sponsor record yields null, with the indent level put back first.
                if (IsSponsor())
                {
                    Debug.IndentLevel = debugIndentLevel;
                    return null;
                }

                ModifyHeight();
                FixOrganDonor();

                Debug.IndentLevel--;

                var presenter = new IdentityCardPresenter(_fields);

                return new ParserResult(presenter, _fields.Keys.ToArray(), _failed.ToArray());
            }
            catch (ParserException pe)
            {
                // Header and sponsor-type errors end here with the indent level restored.
                Error(debugIndentLevel, pe);
                return null;
            }
            catch (Exception e)
            {
                // Other failures, such as a record too short for the layout, also yield null.
                Error(debugIndentLevel, e);
                return null;
            }
        }

        /// <summary>
        /// Replaces each NUL character in DAW with "None found", so a DAW of "\0" reads "None
        /// found".
        /// </summary>
        private void FixOrganDonor()
        {
            string organDonor;
            if (_fields.TryGetValue("DAW", out organDonor))
            {
                _fields["DAW"] = organDonor.Replace("\0", "None found");
            }
        }
    }
}
