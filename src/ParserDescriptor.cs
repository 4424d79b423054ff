using System;
using System.Reflection;

namespace SELVARIA {
    public static class ParserDescriptor {
        public static Version GetVersion() {
            Type type = typeof(CommonParser); // we need type of class from this assembly
            Version v = type.Assembly.GetName().Version;
            return v;
        }

        public static string GetName() {
            return Constants.ParserDll;
        }
    }
}
