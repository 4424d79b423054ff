/*
 * Null-propagating extension helpers: With maps an object through a getter and If keeps it only
 * when a predicate holds, each yielding null for null input.
 */
using System;

namespace SELVARIA.Functional
{
    public static class FuncHelper
    {
        public static TResult With<T, TResult>(this T obj, Func<T, TResult> getter)
            where TResult : class
        {
            if (obj == null)
                return null;
            return getter(obj);
        }

        public static T If<T>(this T obj, Predicate<T> predicate) where T : class
        {
            if (obj == null)
                return null;
            return predicate(obj) ? obj : null;
        }
    }
}
