using System;
using System.Reflection;

namespace SELVARIA {
    public static class ParserDescriptor {
        /// <summary>
        /// Reads the version from this library's own assembly metadata.
        /// </summary>
        public static Version GetVersion() {
            Type type = typeof(CommonParser); // we need type of class from this assembly
            return type.Assembly.GetName().Version;
        }

        public static string GetName() {
            return Constants.ParserDll;
        }
    }
}
