using System;
using System.IO;
using System.Linq;

namespace Quaberia.Core.Helpers
{
    /// <summary>
    /// Checks and normalises file paths, which may hold the wildcards * and ? in their file name.
    /// </summary>
    public static class FilePathHelper
    {
        private static readonly char[] Wildcards = { '*', '?' };

        public static bool PathContainsWildcards(string path)
        {
            return path != null && path.IndexOfAny(Wildcards) >= 0;
        }

        /// <summary>
        /// True when the path has no invalid characters and can be made absolute. Wildcards are
        /// allowed only when asked for.
        /// </summary>
        public static bool IsValidPath(string path, bool allowPathsWithWildcards)
        {
            if (string.IsNullOrWhiteSpace(path) || path.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
            {
                return false;
            }

            if (PathContainsWildcards(path))
            {
                if (!allowPathsWithWildcards)
                {
                    return false;
                }
                path = new string(path.Select(c => Wildcards.Contains(c) ? '_' : c).ToArray());
            }

            try
            {
                Path.GetFullPath(path);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The absolute form of the path without a trailing separator, so two spellings of one file
        /// compare equal.
        /// </summary>
        public static string NormalisePath(string path)
        {
            return Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        }
    }
}
