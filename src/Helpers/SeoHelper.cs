/*
 * Turns free text into a lowercase, hyphen-separated URL segment.
 */
using System.Text.RegularExpressions;

namespace Kodlarim.Helpers
{
    public static class SeoHelper
    {
        public static string ToSeoUrl(this string text)
        {
            // "Hello, World!" becomes "hello-world"; accented letters count as separators, and
            // null text throws.
            return Regex.Replace(text.ToLowerInvariant(), "[^a-z0-9]+", "-").Trim('-');
        }
    }
}
