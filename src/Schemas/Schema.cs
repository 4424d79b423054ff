/*
 * Defines the base field extractors for an identity-card schema. Each virtual method returns false
 * and leaves its value unchanged unless a subclass overrides it to fill the value from the
 * presenter and return true. Subclasses share two helpers: one strips leading zeros and one maps a
 * two-digit number to a letter. Name parsing falls back to a default converter.
 */
using System;
using System.Text.RegularExpressions;
using System.CodeDom.Compiler;

namespace SELVARIA.Schemas
{
    abstract class Schema
    {
        protected static readonly string DocumentNumber = SELVARIA.MRZ.MrzFields.DocumentNumber;

        public virtual bool LicenseNumber(IdentityCardPresenter presenter, ref string value)
        {
            return false;
        }

        public virtual bool FullName(IdentityCardPresenter presenter, ref string value)
        {
            return false;
        }

        public virtual bool FirstName(IdentityCardPresenter presenter, ref string value)
        {
            return false;
        }

        public virtual bool LastName(IdentityCardPresenter presenter, ref string value)
        {
            return false;
        }

        public virtual bool MiddleName(IdentityCardPresenter presenter, ref string value)
        {
            return false;
        }

        public virtual bool NameSuffix(IdentityCardPresenter presenter, ref string value)
        {
            return false;
        }

        public virtual bool NamePrefix(IdentityCardPresenter presenter, ref string value)
        {
            return false;
        }

        /// <summary>
        /// A string of at least two characters that parses as 1 to 26 maps to the letter at that
        /// alphabet position, so "05" gives 69, which is 'E'. Any other input is returned
        /// unchanged.
        /// </summary>
        protected string Convert(string value)
        {
            if (value.Length < 2)
            {
                return value;
            }
            int i;
            if (IntExtension.TryParseInt(value, out i) && i >= 1 && i <= 26)
            {
                return System.Convert.ToChar(i + 64).ToString();
            }
            return value;
        }

        protected string Trim(string value)
        {
            // Removes zeros only at the start, so "0070" becomes "70" and "000" becomes an empty
            // string.
            return Regex.Replace(value, "^[0]*", "");
        }

               public virtual bool Address(IdentityCardPresenter presenter, ref string value)
        {
            return false;
        }

        public virtual FullName ParseFullName(string value)
        {
            return NameConverter.Default(value);
        }
    }
}
