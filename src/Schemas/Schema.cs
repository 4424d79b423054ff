using System;
using System.Text.RegularExpressions;
using System.CodeDom.Compiler;

namespace SELVARIA.Schemas
{
    abstract class Schema
    {
        protected static readonly string DocumentNumber = SELVARIA.MRZ.MrzFields.DocumentNumber;

        public virtual bool LicenseNumber(IdentityCardPresenter e, ref string p)
        {
            return false;
        }

        public virtual bool FullName(IdentityCardPresenter e, ref string p)
        {
            return false;
        }

        public virtual bool FirstName(IdentityCardPresenter e, ref string p)
        {
            return false;
        }

        public virtual bool LastName(IdentityCardPresenter e, ref string p)
        {
            return false;
        }

        public virtual bool MiddleName(IdentityCardPresenter e, ref string p)
        {
            return false;
        }

        public virtual bool NameSuffix(IdentityCardPresenter e, ref string p)
        {
            return false;
        }

        public virtual bool NamePrefix(IdentityCardPresenter e, ref string p)
        {
            return false;
        }

        protected string Convert(string e)
        {
            if (e.Length < 2)
            {
                return e;
            }
            int i;
            if (IntExtension.TryParseInt(e, out i) && i >= 1 && i <= 26)
            {
                e = System.Convert.ToChar(i + 64).ToString();
                return e;
            }
            return e;
        }

        protected string Trim(string e)
        {
            return Regex.Replace(e, "^[0]*", "");
        }

               public virtual bool Address(IdentityCardPresenter e, ref string p)
        {
            return false;
        }

        public virtual FullName ParseFullName(string e)
        {
            return NameConverter.Default(e);
        }
    }
}
