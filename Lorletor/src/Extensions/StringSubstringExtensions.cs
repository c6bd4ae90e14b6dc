/*
 * Strips a known prefix or suffix, and cuts text at the first occurrence of a marker. The left and
 * right extractors each come in three forms sharing one core. On no match they return null, the
 * whole text, or a caller-chosen value. Null text yields null in every method here.
 */
namespace Lorletor.Extensions
{
    public static class StringSubstringExtensions
    {
        public static string RemoveEndingIfPresent(this string text, string ending)
        {
            if (text.IsNull()) return null;

            // EndsWith and StartsWith use current-culture comparison, and only one occurrence is
            // removed: "a.txt.txt" minus ".txt" gives "a.txt".
            return text.EndsWith(ending)
                ? text.Substring(0, text.Length - ending.Length)
                : text;
        }

        public static string RemoveBeginningIfPresent(this string text, string beginning)
        {
            if (text.IsNull()) return null;

            return text.StartsWith(beginning)
                ? text.Substring(beginning.Length)
                : text;
        }

        public static string SubstringRightOf(this string text, string match)
        {
            return text.SubstringRightOfMatchOrAlternateValue(match, null);
        }
        public static string PossibleSubstringRightOf(this string text, string match)
        {
            return text.SubstringRightOfMatchOrAlternateValue(match, text);
        }
        public static string SubstringRightOfMatchOrAlternateValue(this string text, string match, string defaultValueIfNoMatchIsMade)
        {
            if (text.IsNull()) return null;
            // Only the first occurrence counts: right of "=" in "a=b=c" gives "b=c". A match at
            // the end gives an empty string.
            var i = text.IndexOf(match);
            return i < 0 ? defaultValueIfNoMatchIsMade : text.Substring(i + match.Length);
        }

        public static string SubstringLeftOf(this string text, string match)
        {
            return text.SubstringLeftOfMatchOrAlternateValue(match, null);
        }
        public static string PossibleSubstringLeftOf(this string text, string match)
        {
            return text.SubstringLeftOfMatchOrAlternateValue(match, text);
        }
        public static string SubstringLeftOfMatchOrAlternateValue(this string text, string match, string alternateValue)
        {
            if (text.IsNull()) return null;
            var i = text.IndexOf(match);
            // Left of "=" in "a=b=c" gives "a". A match at index 0 gives an empty string, not the
            // alternate value.
            return i < 0 ? alternateValue : text.Substring(0, i);
        }
    }
}
