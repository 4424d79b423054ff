/*
 * Date helpers: one clamps a day to the length of its month, and the other wraps ParseExact in a
 * try-style call.
 */
using System;
using System.Globalization;

namespace SELVARIA {
    internal static class DateTimeExtension {
        public static string ValidateDaysInMonth(string year, string month, string day) {
            var daysInMonth = DateTime.DaysInMonth(int.Parse(year), int.Parse(month));
            // Days that are too large are clamped, so year 2023, month 02, day 31 gives '28';
            // valid days come back unchanged, padding included.
            day = int.Parse(day) > daysInMonth ? daysInMonth.ToString(CultureInfo.InvariantCulture) : day;
            return day;
        }
        public static bool TryParseExact(this string value, string format, IFormatProvider provider,
            DateTimeStyles style, out DateTime result) {
            try {
                result = DateTime.ParseExact(value, format, provider, style);
                return true;
            }
            catch (FormatException) {
                result = DateTime.MinValue;
                return false;
            }
        }
    }
}
