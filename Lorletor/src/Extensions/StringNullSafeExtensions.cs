namespace Lorletor.Extensions
{
    /// <summary>
    /// Invariant casing keeps results independent of the thread culture; under Turkish culture, 'i'
    /// still becomes 'I'.
    /// </summary>
    public static class StringNullSafeExtensions
    {
        /// <summary>
        /// Like String.ToLowerInvariant(), but returns null instead of throwing an exception if the string is null.
        /// </summary>
        public static string NullSafeToLowerInvariant(this string text) { return text == null ? null : text.ToLowerInvariant(); }

        /// <summary>
        /// Like String.ToUpperInvariant(), but returns null instead of throwing an exception if the string is null.
        /// </summary>
        public static string NullSafeToUpperInvariant(this string text) { return text == null ? null : text.ToUpperInvariant(); }
    }
}
