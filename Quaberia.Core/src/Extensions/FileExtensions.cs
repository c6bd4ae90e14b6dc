/*
 * Strips or replaces characters the platform rejects, using the file name set for names and the
 * path set for directories. Each Remove method calls its Replace counterpart with an empty
 * replacement. Each Replace method first checks whether any invalid character occurs, and only
 * then replaces each invalid character in turn.
 */
using System;
using System.IO;
using System.Linq;

namespace Quaberia.Core.Extensions
{
    public static class FileExtensions
    {
        /// <summary>
        /// Strings are immutable, so the cleaned name is returned and the caller's string is left
        /// unchanged.
        /// </summary>
        public static string RemoveInvalidCharactersFromFilename(this string filename)
        {
            return ReplaceInvalidCharactersInFilename(filename, "");
        }

        public static string ReplaceInvalidCharactersInFilename(this string filename, string replacement)
        {
            // Each invalid char becomes a one-character string so string.Replace can substitute
            // text of any length, including an empty string.
            var invalidCharacters = Path.GetInvalidFileNameChars().Select(c => c.ToString());

            if (filename.Any(c => invalidCharacters.Contains(c.ToString())))
            {
                foreach (var invalidCharacter in invalidCharacters)
                {
                    // For example "a/b" with replacement "_" becomes "a_b", since '/' is in the
                    // invalid set on every platform.
                    filename = filename.Replace(invalidCharacter, replacement);
                }
            }

            return filename;
        }

        /// <summary>
        /// Uses path rules, so separators are kept, and returns the cleaned directory.
        /// </summary>
        public static string RemoveInvalidCharactersFromDirectory(this string directory)
        {
            return ReplaceInvalidCharactersInDirectory(directory, "");
        }

        public static string ReplaceInvalidCharactersInDirectory(this string directory, string replacement)
        {
            // Same steps as for file names, but with the smaller invalid path set.
            var invalidCharacters = Path.GetInvalidPathChars().Select(c => c.ToString());

            if (directory.Any(c => invalidCharacters.Contains(c.ToString())))
            {
                foreach (var invalidCharacter in invalidCharacters)
                {
                    directory = directory.Replace(invalidCharacter, replacement);
                }
            }

            return directory;
        }
    }
}
