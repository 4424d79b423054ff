/*
 * Tags a parser class with a version fixed at construction and the AamvaPDF417 parser type, plus
 * optional priority, country code, JC and Guid given as named arguments.
 */
using System;

namespace SELVARIA
{
    /// <summary>
    /// Allowed once per class and not inherited, so each derived parser class needs its own tag.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    internal sealed class AamvaPDF417ParserAttribute : Attribute, IParserAttribute
    {
        private readonly string _version;
        /// <summary>
        /// Stays 0 when the usage leaves it unset.
        /// </summary>
        private int _priority;
        private string _countrycode;
        private string _JC;
        private string _Guid;       


        public AamvaPDF417ParserAttribute(string version)
        {
            _version = version;
        }

        public string Version => _version;

        public int Priority
        {
            get { return _priority; }
            set { _priority = value; }
        }

        /// <summary>
        /// Fixed for every use of this attribute.
        /// </summary>
        public ParserType ParserType => ParserType.AamvaPDF417;

        public string CountryCode
        {
            get { return _countrycode; }
            set { _countrycode = value; }
        }

        public string JC
        {
            get { return _JC; }
            set { _JC = value; }
        }
        public string Guid
        {
            get { return _Guid; }
            set { _Guid = value; }
        }

    }
}
