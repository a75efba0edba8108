/*
 * Lower-cases the whole string with invariant rules, then upper-cases the first char with the
 * current culture. For example, hELLO wORLD becomes Hello world. Null or empty input throws
 * ArgumentException.
 */
using System;

namespace Talteto.Shared.Extensions
{
    public static class StringExtensions
    {
        public static string FirstCharToUpper(this string str)
        {
            if (string.IsNullOrEmpty(str))
                throw new ArgumentException("String input is either null or empty");
            str = str.ToLowerInvariant();
            return $"{char.ToUpper(str[0])}{str.Substring(1)}";
        }
    }
}
