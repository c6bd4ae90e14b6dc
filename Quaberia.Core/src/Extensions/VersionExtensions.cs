using System;

namespace Quaberia.Core.Extensions
{
    /// <summary>
    /// Extensions methods for the .NET Version
    /// </summary>
    public static class VersionExtensions
    {
        /// <summary>
        /// Trims a version that has 4 values to one with only 3
        /// </summary>
        /// <param name="v">The version to trim</param>
        /// <returns>A new version object with trimmed values</returns>
        public static Version TrimVersion(this Version v)
        {
            // Going through a string keeps three parts. If Build is undefined (-1), the string
            // "1.2.-1" makes the constructor throw.
            return new Version(string.Format("{0}.{1}.{2}", v.Major, v.Minor, v.Build));
        }
    }
}
