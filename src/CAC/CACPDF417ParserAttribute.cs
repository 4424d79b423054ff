/*
 * A class-level attribute that labels a parser with a version string, a priority and a Guid, and
 * always reports the CommonAccessCard parser type. CountryCode and JC have private setters only,
 * so they stay null unless this class assigns them.
 */
using System;

namespace SELVARIA.CAC
{
    /// <summary>
    /// Allowed once per class, and subclasses do not inherit it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    public class CACPDF417ParserAttribute : Attribute, IParserAttribute
    {
        readonly string _Version;

        int _Priority = 0;
        string _CountryCode;
        string _jc;
        string _Guid;

        public CACPDF417ParserAttribute(string version)
        {
            _Version = version;
        }

        public string Version { get { return _Version; } }
        public int Priority { get { return _Priority; } set { _Priority = value; } }
        public ParserType ParserType { get { return ParserType.CommonAccessCard; } }

        public string CountryCode { get { return _CountryCode; } private set { _CountryCode = value; } }
        public string JC { get { return _jc; } private set { _jc = value; } }
        public string Guid { get { return _Guid; } set { _Guid = value; } }
    }
}
