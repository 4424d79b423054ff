/*
 * Marks a class as a country-specific parser. The version is fixed when the attribute is applied,
 * and ParserType is always CountrySpecial. Priority, Guid, CountryCode and JC are set as named
 * arguments.
 */
using System;

namespace SELVARIA.CountrySpecial
{
    /// <summary>
    /// Valid on classes only, once per class, and not passed on to subclasses.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    sealed class CountrySpecialParserAttribute : Attribute, IParserAttribute
    {
        private readonly string _version;
        public CountrySpecialParserAttribute(string version)
        {
            _version = version;
        }

        public string Version => _version;
        public int Priority { get; set; }
        public string Guid { get; set; }
        public ParserType ParserType => ParserType.CountrySpecial;
        public string CountryCode { get; set; }
        public string JC { get; set; }
    }
}
