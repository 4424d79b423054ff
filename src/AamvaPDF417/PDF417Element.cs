/*
 * Describes one barcode data element with a code, a name and a format descriptor. Create sets the
 * code and name, then Parse reads the descriptor into the field type, whether the length is fixed,
 * and the length. When the descriptor does not match the pattern, Create returns null.
 */
namespace SELVARIA.AamvaPDF417
{
    using System;
    using System.Text.RegularExpressions;

    using SELVARIA;

    internal partial class PDF417Element
    {
        #region Fields

        /// <summary>
        /// Anchored at both ends, so the whole descriptor must match: group 1 is uppercase letters
        /// naming a FieldType member, then whitespace, then group 2 is F (fixed) or V (variable),
        /// then group 3 is the decimal length.
        /// </summary>
        private static string s_field_length_regexp = @"^([A-Z]+)\s+([FV])(\d+)$";

        private string code;

        private int field_length;

        private FieldType field_type;

        private bool is_length_fixed;

        private string name;

        #endregion

        #region Public Properties

        public string Code
        {
            get
            {
                return this.code;
            }
            set
            {
                this.code = value;
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        public int FieldLength
        {
            get
            {
                return this.field_length;
            }
            set
            {
                this.field_length = value;
            }
        }

        public bool IsLengthFixed
        {
            get
            {
                return this.is_length_fixed;
            }
            set
            {
                this.is_length_fixed = value;
            }
        }

        public FieldType FieldType
        {
            get
            {
                return this.field_type;
            }
            set
            {
                this.field_type = value;
            }
        }

        #endregion

        #region Public Methods and Operators

        public static PDF417Element Create(string _code, string _name, string _desc)
        {
            PDF417Element e = new PDF417Element { Code = _code, Name = _name };
            // On a non-matching descriptor the half-built element is dropped and the caller gets
            // null.
            if (!Parse(ref e, _desc))
            {
                return null;
            }
            return e;
        }

        #endregion

        #region Methods

        private static bool Parse(ref PDF417Element e, string pattern)
        {
            var x = Regex.Match(pattern, s_field_length_regexp, RegexOptions.Compiled);

            if (!x.Success)
            {
                return false;
            }

            // For a descriptor ending in "V35", IsLengthFixed becomes false and FieldLength
            // becomes 35.
            e.IsLengthFixed = x.Groups[2].Value == "F";
            // These parse calls can still throw: int.Parse when the digits exceed the int range,
            // and Enum.Parse when the letters name no FieldType member (the match ignores case).
            // The exception then leaves Create instead of giving null.
            e.FieldLength = int.Parse(x.Groups[3].Value);
            e.FieldType = (FieldType)Enum.Parse(typeof(FieldType), x.Groups[1].Value, true);
            return true;
        }

        #endregion
    }
}
