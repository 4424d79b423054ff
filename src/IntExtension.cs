/*
 * Extends string with integer parsing that returns false for malformed text instead of throwing.
 */
using System;

namespace SELVARIA {
    internal static class IntExtension {
        public static bool TryParseInt(this string value, out int result) {
            try {
                result = int.Parse(value);
                return true;
            }
            catch (FormatException) {
                // Overflowing or null input is not caught here and still throws from int.Parse.
                result = 0;
                return false;
            }
        }
    }
}
