using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;

namespace Lorletor.Extensions
{
    /// <summary>
    /// Extensions for manipulating the case of strings.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1725:ParameterNamesShouldMatchBaseDeclaration", MessageId = "1", Justification = "This is intentional and it makes the parameter more readable.")]
    public static class StringCasingExtensions
    {
        /// <summary>
        /// Converts a text to its PascalCased version. Diacritics will always be removed.
        /// </summary>
        /// <param name="text">The text to convert.</param>
        /// <returns>A modified version of the text.</returns>
        public static String ToPascalCase(this String text)
        {
            // Insignificant text is returned as is.
            if (text.IsInsignificant()) return text;
            // Capitalising before the characters are stripped keeps the word boundaries, e.g.
            // "hello world" gives "Hello World" and then "HelloWorld".
            return text.RemoveDiacritics().ToCapitalCase().KeepOnlyLettersAndDigitsAnd('_');
        }

        /// <summary>
        /// Converts a text to its camelCased version. Diacritics will always be removed.
        /// </summary>
        /// <param name="text">The text to convert.</param>
        /// <returns>A modified version of the text.</returns>
        public static String ToCamelCase(this String text)
        {
            if (text.IsInsignificant()) return text;
            var pascalCased = text.RemoveDiacritics().ToCapitalCase().KeepOnlyLettersAndDigitsAnd('_');
            // Only the first character is lowered, e.g. "hello world" gives "helloWorld"; a
            // one-character result is lowered whole.
            return pascalCased.Length > 1 ? pascalCased.Substring(0, 1).ToLower() + pascalCased.Substring(1) : pascalCased.ToLower();
        }

        /// <summary>
        /// Converts a text to its idex-appropriate title-cased version.
        /// </summary>
        /// <param name="text">The text to convert.</param>
        /// <returns>A modified version of the text.</returns>
        public static String ToIndexCase(this String text)
        {
            return text.ToTitleCase(TitleCaseConfiguration.AlphabeticalIndex);
        }

        /// <summary>
        /// Converts a text to its title-cased version. Diacritics will always be to lower case.
        /// </summary>
        /// <param name="text">The text to convert.</param>
        /// <returns>A modified version of the text.</returns>
        public static String ToTitleCase(this String text)
        {
            return text.ToTitleCase(TitleCaseConfiguration.Standard);
        }

        /// <summary>
        /// Converts a text to its title-cased version based on a configuration setting. 
        /// Diacritics will always be to lower case.
        /// </summary>
        /// <param name="text">The text to convert.</param>
        /// <param name="configuration">A configuration telling the mehtod how to modify the text.</param>
        /// <returns>A modified version of the text.</returns>
        public static String ToTitleCase(this String text, TitleCaseConfiguration configuration)
        {
            // String library reminders:
            // 1) strings cannot be mutated
            // 2) strings begin with zero-indexing
            if (text.IsInsignificant()) return text;
            String[] lineSeparators = configuration.LineSeparators;
            // The split keeps each separator as its own element; the loop skips those elements and
            // the join puts them back in place.
            var lines = text.ToLower().SplitWithSeparators(lineSeparators);
            for (int i = 0; i < lines.Length; i++)
            {
                if (!lineSeparators.Contains(lines[i]))
                {
                    lines[i] =  convertLineToTitleCase(lines[i], configuration);
                }
            }
            // Joining with an empty string rebuilds the text, because the separators are still
            // among the elements.
            return string.Join("", lines);
        }

        /// <summary>
        /// The first and last words are found per line, so forced capitals apply at the start and
        /// end of every line, not only of the whole text.
        /// </summary>
        private static String convertLineToTitleCase(this String text, TitleCaseConfiguration configuration)
        {
            // get simple type information
            String[] wordSeparators = configuration.WordSeparators;
            Boolean alwaysCapitalizeFirstWordInLine = configuration.AlwaysCapitalizeFirstWordInLine;
            Boolean alwaysCapitalizeLastWordInLine = configuration.AlwaysCapitalizeLastWordInLine;

            // split the text into words and separators, converting all letters to lower case
            String[] splitText = text.ToLower().SplitWithSeparators(wordSeparators);

            // search for the index of the first word
            int indexOfFirstWord = -1;
            // The index stays -1 when the flag is off or the line has no word, and -1 matches no
            // loop index.
            if (alwaysCapitalizeFirstWordInLine)
            {
                for (int i = 0; i < splitText.Length; i++)
                {
                    if (wordSeparators.Contains(splitText[i]))
                        continue;

                    indexOfFirstWord = i;
                    break;
                }
            }

            // search for the index of the last word
            int indexOfLastWord = -1;
            if (alwaysCapitalizeLastWordInLine)
            {
                for (int i = splitText.Length - 1; i >= 0; i--)
                {
                    if (wordSeparators.Contains(splitText[i]))
                        continue;

                    indexOfLastWord = i;
                    break;
                }
            }

            // convert each word int he collection
            for (int i = 0; i < splitText.Length; i++)
            {
                if (wordSeparators.Contains(splitText[i]))
                    continue;

                // A forced word skips the exclusion list, so an excluded word is still capitalised
                // when it opens or closes the line.
                var forceCapitalization = (alwaysCapitalizeFirstWordInLine && i == indexOfFirstWord) || (alwaysCapitalizeLastWordInLine && i == indexOfLastWord);
                splitText[i] = convertWordToTitleCase(splitText[i], configuration, forceCapitalization);
            }
            return string.Join("", splitText);
        }

        private static String convertWordToTitleCase(this String text, TitleCaseConfiguration configuration, Boolean forceCapitalization)
        {
            var lowercaseConvertedText = text.ToLower();
            String[] wordsWhichShouldNotBeCapitalized = configuration.WordsWhichShouldNotBeCapitalized;
            // Excluded words are matched on their lower-case form.
            if (!forceCapitalization && wordsWhichShouldNotBeCapitalized.Contains(lowercaseConvertedText))
                return lowercaseConvertedText;

            // split the word into sub-words and separators
            String[] subWordSeparators = configuration.SubWordSeparators;
            // Each piece between sub-word separators is capitalised on its own.
            String[] splitWord = lowercaseConvertedText.SplitWithSeparators(subWordSeparators);
            for (int i = 0; i < splitWord.Length; i++)
            {
                if (subWordSeparators.Contains(splitWord[i]))
                    continue;

                splitWord[i] = ToCapitalCase(splitWord[i]);
            }
            lowercaseConvertedText = string.Join("", splitWord);

            String[] wordEndingsWhichForbidCapitals = configuration.WordEndingsWhichForbidCapitals;
            // Endings are tested on a lower-case copy, so capitals just added don't block a match.
            // The ending is then written back exactly as configured, e.g. with an ending "'s",
            // "john's" becomes "John'S" and then "John's".
            String workingText = lowercaseConvertedText.ToLower();
            foreach (var wordEnding in wordEndingsWhichForbidCapitals)
            {
                // The working copy is not updated inside the loop, so every ending is tested
                // against the same text and several can apply.
                if (workingText.EndsWith(wordEnding))
                    lowercaseConvertedText = lowercaseConvertedText.Substring(0, lowercaseConvertedText.Length - wordEnding.Length) + wordEnding;
            }

            String[] wordBeginningsWhichRequireASubsequentCapitalization = configuration.WordBeginningsWhichRequireASubsequentCapitalization;
            foreach(var wordBeginning in wordBeginningsWhichRequireASubsequentCapitalization)
            {
                // The test is case-sensitive against the already capitalised word, e.g. a
                // beginning "Xy" turns "Xyabc" into "XyAbc".
                if (lowercaseConvertedText.StartsWith(wordBeginning))
                    lowercaseConvertedText = lowercaseConvertedText.Substring(0, wordBeginning.Length) + ToCapitalCase(lowercaseConvertedText.Substring(wordBeginning.Length));
            }
            return lowercaseConvertedText;
        }

        /// <summary>
        /// Converts the very first letter of each word to upper-case and converts the rest of the text to lower-case.
        /// </summary>
        /// <param name="text">The text to convert.</param>
        /// <returns>A modified version of the text.</returns>
        public static String ToCapitalCase(this String text)
        {
            var stringBuilder = new StringBuilder();
            // Starts true so the first letter is raised. Any non-letter, such as a digit, space or
            // apostrophe, re-arms it, e.g. "rock'n roll 2nd" gives "Rock'N Roll 2Nd".
            var convertNextLetterToUpper = true;
            foreach (char letter in text)
            {
                if (!Char.IsLetter(letter))
                {
                    stringBuilder.Append(letter);
                    convertNextLetterToUpper = true;
                }
                else
                {
                    if (convertNextLetterToUpper)
                    {
                        stringBuilder.Append(letter.ToUpper());
                        convertNextLetterToUpper = false;
                    }
                    else
                    {
                        stringBuilder.Append(letter.ToLower());
                    }
                }
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Converts the very first letter of the string to be uppercase.
        /// </summary>
        /// <param name="text">The string to modify.</param>
        /// <returns>The converted string.</returns>
        public static String FirstLetterToUpper(this String text)
        {
            if (text == null) throw new ArgumentException("Cannot work with a null string.");
            // Only the first character changes; an empty string passes through unchanged. Null
            // throws ArgumentException, not ArgumentNullException.
            return text.Length > 1 ? text[0].ToUpper() + text.Substring(1) : text.ToUpper();
        }

        /// <summary>
        /// Converts the very first letter of the string to be lowercase.
        /// </summary>
        /// <param name="text">The string to modify.</param>
        /// <returns>The converted string.</returns>
        public static String FirstLetterToLower(this String text)
        {
            if (text == null) throw new ArgumentException("Cannot work with a null string.");
            return text.Length > 1 ? text[0].ToLower() + text.Substring(1) : text.ToLower();
        }

    }
}
