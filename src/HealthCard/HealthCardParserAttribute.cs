/*
 * Class-level attribute that marks a parser as a health card parser, keeping the version string it
 * was given along with a settable priority and identifier.
 */
namespace SELVARIA.HealthCard
{
    using System;
    using SELVARIA.aamva_parser;

	[AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
	sealed class HealthCardParserAttribute : Attribute, IParserAttribute
	{
	    readonly string ParserVersion;
        public HealthCardParserAttribute(string Version){ ParserVersion = Version; }

        public string Version { get { return ParserVersion; }}
        public int Priority { get; set; }
        public string Guid { get; set; }
        /// <summary>
        /// Fixed to HealthCard whatever the constructor receives.
        /// </summary>
        public ParserType ParserType { get { return ParserType.HealthCard; }}
        public string CountryCode { get; private set; }
        public string JC { get; private set; }
    }
}
