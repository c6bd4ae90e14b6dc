/*
 * Trims a string and collapses null, empty or whitespace-only input to null.
 */
namespace Lorletor.Extensions
{
    public static class StringTrimExtensions
    {
        public static string TrimToNull(this string text)
        {
            if (text.IsNull()) return null;

            var trimmed = text.Trim();
            return trimmed == string.Empty ? null : trimmed;
        }
    }
}
