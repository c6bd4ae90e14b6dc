using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Lorletor.Extensions
{
    public static class StringExtensions
    {
        public static string[] Split(this string text, string separator)
        {
            return text.Split(new[] { separator }, StringSplitOptions.None);
        }

        /// <summary>
        /// Splits a text at the separators, keeping each separator as an element of its own.
        /// </summary>
        public static string[] SplitWithSeparators(this string text, string[] separators)
        {
            var parts = new List<string>();
            var current = new StringBuilder();
            int i = 0;
            while (i < text.Length)
            {
                var separator = separators.Where(s => !string.IsNullOrEmpty(s) && string.CompareOrdinal(text, i, s, 0, s.Length) == 0)
                                          .OrderByDescending(s => s.Length).FirstOrDefault();
                if (separator == null)
                {
                    current.Append(text[i]);
                    i++;
                    continue;
                }
                if (current.Length > 0) parts.Add(current.ToString());
                current.Clear();
                parts.Add(separator);
                i += separator.Length;
            }
            if (current.Length > 0) parts.Add(current.ToString());
            return parts.ToArray();
        }

        /// <summary>
        /// The lines of a text, each with its line ending ("\r\n", "\n" or "\r").
        /// </summary>
        public static IEnumerable<string> LinesWithEndings(this string text)
        {
            int start = 0;
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] != '\n' && text[i] != '\r') continue;
                if (text[i] == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
                yield return text.Substring(start, i + 1 - start);
                start = i + 1;
            }
            if (start < text.Length) yield return text.Substring(start);
        }

        public static string RemoveDiacritics(this string text)
        {
            var decomposed = text.Normalize(NormalizationForm.FormD);
            var kept = new StringBuilder();
            foreach (var c in decomposed)
                if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark) kept.Append(c);
            return kept.ToString().Normalize(NormalizationForm.FormC);
        }

        public static string FormatWith(this string format, params object[] args)
        {
            return string.Format(format, args);
        }

        public static bool ContainsOnlyLettersAndDigitsAnd(this string text, params char[] additionalCharacters)
        {
            return text.All(c => char.IsLetterOrDigit(c) || additionalCharacters.Contains(c));
        }

        public static bool IsWithin(this int value, int minimum, int maximum)
        {
            return value >= minimum && value <= maximum;
        }
    }
}
