/*
 * Ordinal, culture-independent string helpers: prefix tests by character or by string, and a split
 * at the first occurrence of a separator.
 */
using System;

namespace Burst.Compiler.IL.Helpers
{
    /// <summary>
    /// Helper that optimize some string functions comparing to generic <see cref="string"/> operations.
    /// </summary>
    public static class StringExtensions
    {
        public static bool StartsWithFast(this string str, char prefix) =>
            str.Length > 0 && str[0] == prefix;

        public static bool StartsWithFast(this string str, string prefix)
        {
            var minLength = Math.Min(str.Length, prefix.Length);
            int i;
            for (i = 0; i < minLength; i++)
            {
                if (str[i] != prefix[i])
                {
                    return false;
                }
            }

            // i reaches prefix.Length only when the whole prefix matched inside str. For example,
            // "WR" against "WRN" stops at 2 and returns false, and an empty prefix returns true.
            return i == prefix.Length;
        }

        /// <summary>
        /// Splits at the first separator only, so "a.b.c" with '.' gives ("a", "b.c"). With no
        /// separator the second part is null; a trailing separator gives an empty second part.
        /// </summary>
        public static (string, string?) SplitInTwo(this string str, char seperator)
        {
            for (var i = 0; i < str.Length; i++)
            {
                if (seperator == str[i])
                {
                    return (str.Substring(0, i), str.Substring(i + 1));
                }
            }

            var firstPart = str;
            string? secondPart = null;
            return (firstPart, secondPart);
        }
    }
}
