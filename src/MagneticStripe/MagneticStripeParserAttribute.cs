/*
 * Marks a class as an AAMVA magnetic stripe parser for IParserAttribute lookups: the version is
 * fixed at construction, priority, Guid, country code and JC are named arguments, and ParserType
 * is always AamvaMagneticStripe.
 */
using System;

namespace SELVARIA.MagneticStripe
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    sealed class MagneticStripeParserAttribute : Attribute, IParserAttribute
    {
        readonly string verion;

        public MagneticStripeParserAttribute(string version)
        {
            this.verion = version;
        }

        #region IParserAttribute Members

        public string Version { get { return verion; } }

        public int Priority{get;set;}

        public string Guid { get; set; }

        public ParserType ParserType { get { return ParserType.AamvaMagneticStripe; } }

        public string CountryCode { get; set; }

        public string JC { get; set; }

        #endregion

    }

}
