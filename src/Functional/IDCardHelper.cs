/*
 * Wraps values as IDCardField instances tagged Encoded, Inferred or Nothing, filters fields by
 * that ValueTrait, and unwraps them with a fallback. The filters return null on mismatch through
 * FuncHelper.If, so field.Encoded().Return(x) yields x unless the field is Encoded.
 */
using System;
using System.Text.RegularExpressions;

namespace SELVARIA.Functional
{
    public static class IDCardHelper
    {
        /// <summary>
        /// A suffix matches only between a delimiter ($, whitespace, @ or comma) and another
        /// delimiter or the string end; group 1 keeps the leading delimiter.
        /// </summary>
        const string suffix_regex = "([\\$\\s@,])(?<suffix>JR|SR|JR\\.|SR\\.|III|II|IV|MD|PHD|PH\\.D|M\\.D\\.|4TH|2ND|3RD|1ST|4TH|IV|5TH|6TH|7TH|VIII|VII|8TH|VI|9TH)([\\$\\s@,]|$)";
        
        public static IDCardField<T> AsEncoded<T>(this T value)
        {
            return IDCardField<T>.Encoded(value);
        }
        
        public static IDCardField<T> AsInferred<T>(this T value)
        {
            return IDCardField<T>.Inferred(value);
        }
        
        public static IDCardField<T> AsNothing<T>(this T value)
        {
            return IDCardField<T>.Nothing();
        }

        /// <summary>
        /// Null and empty strings become Nothing fields rather than Encoded ones.
        /// </summary>
        internal static IDCardField<string> AsEncodedOrEmpty(this string value)
        {
            return !string.IsNullOrEmpty(value) ? value.AsEncoded() : value.AsNothing();
        }

        internal static IDCardField<string> AsInferredOrEmpty(this string value)
        {
            return !string.IsNullOrEmpty(value) ? value.AsInferred() : value.AsNothing();
        }
        
        internal static IDCardField<T> AsEncodedOrNothing<T>(this T value, Predicate<T> predicate)
        {
            return predicate(value) ? value.AsEncoded() : value.AsNothing();
        }

        public static IDCardField<T> Encoded<T>(this IDCardField<T> field)
        {
            return field.If(x => x.ValueTrait == FieldValueTrait.Encoded);
        }

        public static IDCardField<T> EncodedOrInferred<T>(this IDCardField<T> field)
        {
            return field.If(x => x.ValueTrait != FieldValueTrait.Nothing);
        }

        internal static string RemoveSuffix(this string value)
        {
            // Matching ignores case. For example, "SMITH JR MARY" becomes "SMITH MARY", because
            // the match " JR " is replaced by its leading space.
            value = Regex.Replace(value, suffix_regex, "$1", RegexOptions.IgnoreCase);
            return value;
        }

        public static T Return<T>(this IDCardField<T> field, T failureValue)
        {
            return field != null ? field.Value : failureValue;
        }
    }
}
