/*
 * String helpers that shorten text or test it for content, treating null as having no data instead
 * of throwing.
 */
using System;

namespace Bririrex.Helpers
{
    public static class StringExtensions
    {
        public static string LimitTo(this string s, int maxLength, bool appendTripleDots = true)
        {
            // This runs before the maxLength check, so null, empty or whitespace strings come back
            // unchanged even when maxLength is negative.
            if (string.IsNullOrWhiteSpace(s))
            {
                return s;
            }
            if (maxLength < 0)
            {
                throw new ArgumentException("maxLength musnt'b be negative");
            }
            if (s.Length <= maxLength)
            {
                return s;
            }

            string result = s.Substring(0, maxLength);
            // The dots come after the cut, so the result can be longer than maxLength: with 5,
            // "abcdefgh" becomes "abcde..." of length 8.
            if (appendTripleDots)
            {
                result += "...";
            }

            return result;
        }

        public static bool HasData(this string s)
        {
            return !string.IsNullOrEmpty(s);
        }

        public static bool HasNonWhiteData(this string s)
        {
            return !string.IsNullOrWhiteSpace(s);
        }
    }
}
