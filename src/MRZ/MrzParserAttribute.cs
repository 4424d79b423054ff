using System;

namespace SELVARIA.MRZ
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    sealed class MrzParserAttribute : Attribute, IParserAttribute
    {
        private readonly string _version;
        public MrzParserAttribute(string version)
        {
            _version = version;
        }

        public string Version => _version;
        public int Priority { get; set; }
        public string Guid { get; set; }
        public ParserType ParserType => ParserType.MRZ;
        public string CountryCode { get; set; }
        public string JC { get; set; }
    }
}
