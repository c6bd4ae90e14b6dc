/*
 * Overwrites the start or end of a string with a replacement string while keeping the original
 * length when the replacement is shorter.
 */
namespace Lorletor.Extensions
{
    public static class StringOverwriteExtensions
    {
        /// <summary>
        /// Ex: "ted".OverwriteFromLeftWith("re") => "red"
        /// </summary>
        public static string OverwriteFromLeftWith(this string text, string replacementString)
        {
            // A null text becomes empty, so the result is just the replacement string.
            if (text == null) text = string.Empty;
            // A replacement as long as or longer than the text replaces it entirely: "ab" with
            // "xyz" gives "xyz".
            if (replacementString.Length >= text.Length) return replacementString;
            return replacementString + text.Substring(replacementString.Length);
        }

        /// <summary>
        /// Ex: "ted".OverwriteFromRightWith("re") => "tre"
        /// </summary>
        public static string OverwriteFromRightWith(this string text, string replacementString)
        {
            if (text == null) text = string.Empty;
            if (replacementString.Length >= text.Length) return replacementString;
            // For "ted" and "re", 3 minus 2 keeps 1 leading character, which gives "t" + "re".
            return text.Substring(0, (text.Length - replacementString.Length)) + replacementString;
        }
    }
}
