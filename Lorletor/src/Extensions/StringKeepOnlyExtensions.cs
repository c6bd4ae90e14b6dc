/*
 * Filters a string down to the characters that pass a predicate. A single core method walks the
 * string and copies each accepted character into a builder. The other overloads only build a
 * predicate (one character, a set, digits, letters, both, spaces or whitespace, optionally plus
 * extra characters) and delegate to that core. Null input passes through as null.
 */
using System;
using System.Linq;
using System.Text;

namespace Lorletor.Extensions
{
    public static class StringKeepOnlyExtensions
    {
        /// <summary>
        /// Kept characters stay in their original order. For example, KeepOnlyDigits on "a1b2"
        /// gives "12", and text with no matching character gives an empty string, not null.
        /// </summary>
        public static string KeepOnly(this string text, Func<char, bool> filter)
        {
            if (text.IsNull()) return null;

            var sb = new StringBuilder();
            foreach (var c in text)
                if (filter(c))
                    sb.Append(c);

            return sb.ToString();
        }

        public static string KeepOnly(this string text, char characterToKeep)
        {
            return text.KeepOnly(c => c == characterToKeep);
        }

        /// <summary>
        /// Contains is the LINQ extension over the array, so every character costs a linear scan of
        /// charactersToKeep.
        /// </summary>
        public static string KeepOnly(this string text, char[] charactersToKeep)
        {
            return text.KeepOnly(c=>charactersToKeep.Contains(c));
        }

        /// <summary>
        /// char.IsDigit accepts any Unicode decimal digit, not only 0 to 9.
        /// </summary>
        public static string KeepOnlyDigits(this string text)
        {
            return text.KeepOnly(c=>char.IsDigit(c));
        }
        public static string KeepOnlyDigitsAnd(this string text, char additionalCharacterToKeep)
        {
            return text.KeepOnly(c => char.IsDigit(c) || c == additionalCharacterToKeep);
        }
        public static string KeepOnlyDigitsAnd(this string text, char[] additionalCharactersToKeep)
        {
            return text.KeepOnly(c=>char.IsDigit(c) || additionalCharactersToKeep.Contains(c));
        }

        public static string KeepOnlyLetters(this string text)
        {
            return text.KeepOnly(c=>char.IsLetter(c));
        }
        public static string KeepOnlyLettersAnd(this string text, char additionalCharacterToKeep)
        {
            return text.KeepOnly(c => char.IsLetter(c) || c == additionalCharacterToKeep);
        }
        public static string KeepOnlyLettersAnd(this string text, char[] additionalCharactersToKeep)
        {
            return text.KeepOnly(c=>char.IsLetter(c) || additionalCharactersToKeep.Contains(c));
        }

        public static string KeepOnlyLettersAndDigits(this string text)
        {
            return text.KeepOnly(c=>char.IsLetterOrDigit(c));
        }
        public static string KeepOnlyLettersAndDigitsAnd(this string text, char additionalCharacterToKeep)
        {
            return text.KeepOnly(c => char.IsLetterOrDigit(c) || c == additionalCharacterToKeep);
        }
        public static string KeepOnlyLettersAndDigitsAnd(this string text, char[] additionalCharactersToKeep)
        {
            return text.KeepOnly(c=>char.IsLetterOrDigit(c) || additionalCharactersToKeep.Contains(c));
        }

        /// <summary>
        /// Only the U+0020 space counts here, so tabs and line breaks are dropped, unlike in
        /// KeepOnlyWhitespace.
        /// </summary>
        public static string KeepOnlySpaces(this string text)
        {
            return text.KeepOnly(c => c == ' ');
        }

        public static string KeepOnlyWhitespace(this string text)
        {
            return text.KeepOnly(c=>c.IsWhitespaceCharacter());
        }
    }
}
