using System;
using System.Text;
using System.Collections.Generic;

namespace Quaberia.Core.Extensions {
    public static class StringExtensions {
        /// <summary>
        /// Each wildcard in the mask takes the next input character; e.g. "12345" with "??-??"
        /// gives "12-345", since input left over is appended at the end. Once input runs out, later
        /// wildcards are dropped but literals remain.
        /// </summary>
        public static String FormatWithMask(this String input, String mask, char wildcard = '?') {
            //No mask?  Bleh!  No mask, no problem.  Return the input as it was passed in.
            if (String.IsNullOrEmpty(mask))
                return input;

            var result = String.Empty;

            //Use StringBuild to be efficient.
            var concat = new StringBuilder(8);

            //Used to track the progress of the input/swap operation.
            int strIndex = 0;

            foreach (var c in mask) {
                if (c == wildcard) {
                    //Only perform the swap if we're not at the end of the input
                    if (strIndex < input.Length) {
                        concat.Append(input[strIndex]);
                        strIndex++;
                    }
                } else
                    concat.Append(c);
            }

            //If the input contained more content than the mask projection capacity, add it.
            while (strIndex < input.Length) {
                concat.Append(input[strIndex]);
                strIndex++;
            }

            result = concat.ToString();

            return result;
        }

        /// <summary>
        /// Counts the literal characters in the mask, i.e. how many the formatting will add.
        /// </summary>
        public static int GetMaskConstants(this String mask, char wildcard = '?') {
            var result = 0;
            if (!String.IsNullOrEmpty(mask))
                foreach (var c in mask)
                    if (c != wildcard)
                        result++;
            return result;
        }

        /// <summary>
        /// Returns one mask character per input character, or an empty string for null or empty
        /// input.
        /// </summary>
        public static string MaskPassword(this String password, char mask) {
            var result = String.Empty;
            if (!String.IsNullOrEmpty(password)) {
                result = new String(mask, password.Length);
            }
            return result;
        }

        /// <summary>
        /// charsToShow characters stay visible at the tail, or at the head when maskHead is false;
        /// e.g. "secret" with 2 gives "****et". Strings no longer than charsToShow are returned
        /// unmasked.
        /// </summary>
        public static string PartiallyMaskPassword(this String password, char mask, int charsToShow, bool maskHead = true) {
            if (password.Length <= charsToShow) {
                return password;
            }

            String headPart;
            String tailPart;

            if (maskHead) {
                headPart = password.Substring(0, password.Length - charsToShow).MaskPassword(mask);
                tailPart = password.Substring(password.Length - charsToShow);
            } else {
                headPart = password.Substring(0, charsToShow);
                tailPart = password.Substring(charsToShow).MaskPassword(mask);
            }

            return String.Format("{0}{1}", headPart, tailPart);
        }

        public static int CountStringOccurences(String text, String pattern) {
            // Loop through all instances of the string 'text'.
            int count = 0;
            int i = 0;
            // Matches do not overlap: "aaaa" with "aa" counts 2. An empty pattern never advances
            // and loops forever.
            while ((i = text.IndexOf(pattern, i)) != -1) {
                i += pattern.Length;
                count++;
            }
            return count;
        }

        /// <summary>
        /// Replaces last occurrence of the string in the original value with the specified new string.
        /// </summary>
        /// <param name="source">String to find/replace.</param>
        /// <param name="find">String to locate.</param>
        /// <param name="replace">Replace a match insertead of find.</param>
        /// <returns>A modified string with the requested replace operation.</returns>
        /// <remarks>If the search string is not found, no operation is performed.</remarks>
        /// <example>string s = "My first string  string";
        ///          s = s.ReplaceLastOccurrence("string", "text");
        /// 
        /// Original Value: "My first string string test"
        /// New Value: "My first string text test"</example>
        public static String ReplaceLastOccurrence(this String source, String find, String replace) {
            // Ordinal comparison is not forced, so LastIndexOf uses the current culture.
            int place = source.LastIndexOf(find);

            String result;
            if (place > -1) {
                result = source.Remove(place, find.Length).Insert(place, replace);
            } else {
                result = source;
            }
            return result;
        }

        public static string FirstLetterToUpper(this String str) {
            if (String.IsNullOrEmpty(str)) {
                return str;
            }
            return str.Length > 1 ? Char.ToUpper(str[0]) + str.Substring(1) : str.ToUpper();
        }

        public static string Base64Encode(this String plainText) {
            if (plainText == null) {
                return null;
            }
            var plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
            return Convert.ToBase64String(plainTextBytes);
        }

        /// <summary>
        /// Throws FormatException for text that is not valid Base64.
        /// </summary>
        public static string Base64Decode(this String base64EncodedData) {
            if (base64EncodedData == null) {
                return null;
            }
            var base64EncodedBytes = Convert.FromBase64String(base64EncodedData);
            return System.Text.Encoding.UTF8.GetString(base64EncodedBytes);
        }

        public static string Unescape(this String txt) {
            if (String.IsNullOrEmpty(txt)) {
                return txt;
            }
            StringBuilder retval = new StringBuilder(txt.Length);
            // Each step copies text up to the next backslash, then handles the backslash and the
            // character after it, skipping both.
            for (int ix = 0; ix < txt.Length; ) {
                int jx = txt.IndexOf('\\', ix);
                // A trailing lone backslash is kept as plain text, so txt[jx + 1] is never read
                // past the end.
                if (jx < 0 || jx == txt.Length - 1) jx = txt.Length;

                retval.Append(txt, ix, jx - ix);
                if (jx < txt.Length) {
                    switch (txt[jx + 1]) {
                        case 'n':  // Line feed
                            retval.Append('\n');
                            break;
                        case 'r':  // Carriage return
                            retval.Append('\r');
                            break;
                        case 't':  // Tab
                            retval.Append('\t');
                            break;
                        case '\\':  // Don't escape
                            retval.Append('\\');
                            break;
                        default:   // Add char verbatim
                            // Unknown escapes are kept whole, e.g. "\x" stays "\x".
                            retval.Append('\\').Append(txt[jx + 1]);
                            break;
                    }
                }
                ix = jx + 2;
            }
            return retval.ToString();
        }

        /// <summary>
        /// This method handles all the white space handling used by XSLT. All white space characters that occur within character data 
        /// are replaced by a single space, so long as there is only one whitespace character. If more whitespace characters happen to appear right next to 
        /// one another (i.e., contiguous), only the first White­space character is used, and all the rest are discarded. 
        /// </summary>
        /// <returns>An 'XSLT compatible' normalized xPath String</returns>
        /// <description>If this is initially called with a null or String.Empty value, String.Empty is returned.</description>
        public static string NormalizeWhiteSpace(this String input, char normalizeTo = ' ') {
            if (String.IsNullOrEmpty(input)) {
                return String.Empty;
            }
            StringBuilder cleanBuilder = new StringBuilder();
            // Leading and trailing whitespace is trimmed first, so only inner runs become single
            // normalizeTo characters.
            input = input.Trim();
            bool normalized = false;
            foreach (char c in input) {
                if (Char.IsWhiteSpace(c)) {
                    if (!normalized) {
                        cleanBuilder.Append(normalizeTo);
                        normalized = true;
                    }
                } else {
                    normalized = false;
                    cleanBuilder.Append(c);
                }
            }
            return cleanBuilder.ToString();
        }

        /// <summary>
        /// Join a given string array into a string with each element separated by comma's, with the exception
        /// of the last element that is separated by the final 'and': "Apple, Banana, and Cherry".
        /// </summary>
        /// <param name="stringArray">String array to join.</param>
        /// <returns>A grammatically friendly string-joined string.</returns>
        public static String FriendlyJoin(this String[] stringArray) {
            if (stringArray == null) {
                return String.Empty;
            }
            if (stringArray.Length == 0) {
                return String.Empty;
            }
            var result = new StringBuilder();
            // Joins all but the last item; three or more items get a serial comma, e.g. "A, B, and
            // C", while two give "A and B".
            result.Append(String.Join(", ", stringArray, 0, stringArray.Length - 1));
            if (stringArray.Length > 2) {
                result.Append(",");
            }
            if (stringArray.Length > 1) {
                result.Append(" and ");
            }
            result.Append(stringArray[stringArray.Length - 1]);
            return result.ToString();
        }

        /// <summary>
        /// Returns the substring before the first occurrence of the specified String.
        /// </summary>
        /// <param name="input">String to find/replace.</param>
        /// <param name="match">String to locate.</param>
        /// <returns>A modified string containing the input string until the match value is matched.</returns>
        /// <example>string s = "SELECT * FROM [my table] WHERE value = 'SOMEVALUE'";
        ///          s = s.SubstringBefore("WHERE");
        /// 
        /// Original Value: "SELECT * FROM [my table] WHERE value = 'SOMEVALUE'"
        /// New Value: "SELECT * FROM [my table]"</example>
        public static String SubstringBefore(this String input, String match) {
            // Null is returned both for null input and when match is not found, so the caller
            // cannot tell them apart.
            if (input != null) {
                var matchIndex = input.IndexOf(match);
                if (matchIndex >= 0) {
                    return input.Substring(0, matchIndex);
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the substring after the first occurrence of the specified String.
        /// </summary>
        /// <param name="input">String to find/replace.</param>
        /// <param name="match">String to locate.</param>
        /// <returns>A modified string containing the input string after the match value is matched.</returns>
        /// <example>string s = "SELECT * FROM [my table] WHERE value = 'SOMEVALUE'";
        ///          s = s.SubstringAfter("WHERE");
        /// 
        /// Original Value: "SELECT * FROM [my table] WHERE value = 'SOMEVALUE'"
        /// New Value: "value = 'SOMEVALUE'"</example>
        public static String SubstringAfter(this String input, String match) {
            // Returns the text after the match, including any leading space; null when input is
            // null or the match is absent.
            if (input != null) {
                int matchIndex = input.IndexOf(match);
                if (matchIndex >= 0) {
                    return input.Substring(matchIndex + match.Length);
                }
            }
            return null;
        }
    }
}
