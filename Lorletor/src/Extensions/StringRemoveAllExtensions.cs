/*
 * Removes every character that matches a predicate, mirroring the KeepOnly filters. The core
 * method copies each character the predicate rejects into a builder. The other overloads compose
 * predicates from single characters, arrays, letters, digits, spaces or whitespace, with optional
 * extra characters, and then delegate to that core. Null input returns null.
 */
using System;
using System.Text;
using System.Linq;

namespace Lorletor.Extensions
{
    public static class StringRemoveAllExtensions
    {
        /// <summary>
        /// Order is preserved. For example, RemoveAllDigitsAnd on "a-1 b" with '-' gives "a b".
        /// Removing every character yields an empty string rather than null.
        /// </summary>
        public static string RemoveAll(this string text, Func<char, bool> filter)
        {
            if (text.IsNull()) return null;

            var sb = new StringBuilder();
            foreach (var c in text)
                if(!filter(c))
                    sb.Append(c);

            return sb.ToString();
        }

        public static string RemoveAll(this string text, char characterToRemove)
        {
            return text.RemoveAll(c => c == characterToRemove);
        }
        /// <summary>
        /// An empty array removes nothing, so the result equals the input. Empty text never invokes
        /// the predicate.
        /// </summary>
        public static string RemoveAll(this string text, char[] charactersToRemove)
        {
            return text.RemoveAll(c=>charactersToRemove.Contains(c));
        }

        /// <summary>
        /// char.IsLetter covers all Unicode letters, so accented and non-Latin letters are removed
        /// too.
        /// </summary>
        public static string RemoveAllLetters(this string text)
        {
            return text.RemoveAll(c=>char.IsLetter(c));
        }
        public static string RemoveAllLettersAnd(this string text, char additionalCharacterToRemove)
        {
            return text.RemoveAll(c => char.IsLetter(c) || c == additionalCharacterToRemove);
        }
        public static string RemoveAllLettersAnd(this string text, char[] additionalCharactersToRemove)
        {
            return text.RemoveAll(c=>char.IsLetter(c) || additionalCharactersToRemove.Contains(c));
        }

        public static string RemoveAllDigits(this string text)
        {
            return text.RemoveAll(c=>char.IsDigit(c));
        }
        public static string RemoveAllDigitsAnd(this string text, char additionalCharacterToRemove)
        {
            return text.RemoveAll(c => char.IsDigit(c) || c == additionalCharacterToRemove);
        }
        public static string RemoveAllDigitsAnd(this string text, char[] additionalCharactersToRemove)
        {
            return text.RemoveAll(c=>char.IsDigit(c) || additionalCharactersToRemove.Contains(c));
        }

        public static string RemoveAllLettersAndDigits(this string text)
        {
            return text.RemoveAll(c=>char.IsLetterOrDigit(c));
        }
        public static string RemoveAllLettersAndDigitsAnd(this string text, char additionalCharacterToRemove)
        {
            return text.RemoveAll(c => char.IsLetterOrDigit(c) || c == additionalCharacterToRemove);
        }
        public static string RemoveAllLettersAndDigitsAnd(this string text, char[] additionalCharactersToRemove)
        {
            return text.RemoveAll(c=>char.IsLetterOrDigit(c) || additionalCharactersToRemove.Contains(c));
        }

        /// <summary>
        /// Only U+0020 is removed, so tabs and newlines survive. RemoveAllWhitespace covers those.
        /// </summary>
        public static string RemoveAllSpaces(this string text)
        {
            return text.RemoveAll(c => c == ' ');
        }

        public static string RemoveAllWhitespace(this string text)
        {
            return text.RemoveAll(c=>c.IsWhitespaceCharacter());
        }
        public static string RemoveAllWhitespaceAnd(this string text, char additionalCharacterToRemove)
        {
            return text.RemoveAll(c => c.IsWhitespaceCharacter() || c == additionalCharacterToRemove);
        }
        public static string RemoveAllWhitespaceAnd(this string text, char[] additionalCharactersToRemove)
        {
            return text.RemoveAll(c=>c.IsWhitespaceCharacter() || additionalCharactersToRemove.Contains(c));
        }
    }
}
