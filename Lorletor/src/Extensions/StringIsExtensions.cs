using System;

namespace Lorletor.Extensions
{
    /// <summary>  
    /// Contains extensions relating to the type bool (System.Boolean) that allow testing  
    /// different string value conditions.  
    /// </summary>  
    public static class StringIsExtensions
    {
        /// <summary>  
        /// Indicates whether the specified <see cref="string"/> is either null or an Empty string. 
        /// (This method acts just like the standard <see cref="String"/> class 
        /// <see cref="string.IsNullOrEmpty"/> method.)  
        /// </summary>  
        /// <param name="text">The <see cref="string"/> to test.</param>  
        /// <returns>
        /// True if the specified <see cref="string"/> is either null or an Empty string, false otherwise.
        /// </returns>  
        public static bool IsNullOrEmpty(this string text)
        {
            // Called as an extension, a null receiver reaches here without throwing and returns
            // true.
            return string.IsNullOrEmpty(text);
        }

        /// <summary>
        /// Indicates whether the specified <see cref="string"/> is not either null or an Empty string.
        /// (This method style is an alternative to the "!s.IsNullOrEmpty()" syntax, essentially making
        /// it easier to write statements such as "if (s.IsNotNullOrEmpty()) { }" instead).
        /// </summary>
        /// <param name="text">The <see cref="string"/> to test.</param>
        /// <returns>
        /// True if the specified <see cref="string"/> is not either null or an Empty string, false otherwise.
        /// </returns>
        public static bool IsNotNullOrEmpty(this string text)
        {
            // A null string gives false here; nothing throws.
            return !IsNullOrEmpty(text);
        }

        /// <summary>  
        /// Indicates whether the specified <see cref="string"/> contains only whitespace characters (or is empty).  
        /// </summary>  
        /// <param name="text">The <see cref="string"/> to test.</param>  
        /// <returns>  
        /// True if the specified <see cref="string"/> contains only whitespace characters (or is empty), false otherwise.  
        /// </returns>  
        public static bool IsOnlyWhitespace(this string text)
        {
            // Trim is an instance call, so a null string throws NullReferenceException here rather
            // than returning a result. An empty string gives true, as does "  \t".
            return (text.Trim().IsEmpty());
        }

        /// <summary>
        /// Indicates whether the specified <see cref="string"/> doesn't contain only whitespace characters or is not empty).
        /// (This method style is an alternative to the "!s.IsOnlyWhitespace()" syntax, essentially making
        /// it easier to write statements such as "if (s.IsNotOnlyWhitespace()) { }" instead).
        /// </summary>
        /// <param name="text">The <see cref="string"/> to test.</param>
        /// <returns>
        /// True if the specified <see cref="string"/> doesn't contain only whitespace characters or is not empty, false otherwise.
        /// </returns>
        public static bool IsNotOnlyWhitespace(this string text)
        {
            // Not a full negation for every input: a null string throws through IsOnlyWhitespace
            // instead of returning a value.
            return !IsOnlyWhitespace(text);
        }

        /// <summary>
        /// Indicates whether the specified <see cref="string"/> is an insignificant string,
        /// i.e., it is either null or empty or only contains whitespace). 
        /// Unlike the combination of using String.IsNotNullOrEmpty and
        /// String.IsOnlyWhitespace separately, this method will handle a string with only
        /// whitespace but also return true for null strings.
        /// </summary>
        /// <param name="text">The <see cref="string"/> to test.</param>
        /// <returns>
        /// True if the specified <see cref="string"/> is either null or empty or only contains whitespace, false otherwise.
        /// </returns>
        public static bool IsInsignificant(this string text)
        {
            // The result is true exactly when TrimToNull yields null; IsNull accepts a null
            // argument without throwing.
            return (text.TrimToNull().IsNull());
        }

        /// <summary>
        /// Indicates whether the specified <see cref="string"/> is a significant string,
        /// i.e., it is neither null or empty or only contains whitespace).
        /// (This method style is an alternative to the "!s.IsInsignificant()" syntax, essentially making
        /// it easier to write statements such as "if (s.IsNotInsignificant()) { }" instead).
        /// </summary>
        /// <param name="text">The <see cref="string"/> to test.</param>
        /// <returns>
        /// True if the specified <see cref="string"/> is neither null or empty or only contains whitespace, false otherwise.
        /// </returns>
        public static bool IsNotInsignificant(this string text)
        {
            // Always the exact negation of IsInsignificant for the same input.
            return !IsInsignificant(text);
        }

        /// <summary>  
        /// Indicates whether the specified <see cref="string"/> is null.
        /// (This should be implemented everyone in <see cref="Object"/>, but a good measure
        /// to have since the standard .Net implement of String also excludes nulls.)  
        /// </summary>  
        /// <param name="text">The <see cref="string"/> to test.</param>  
        /// <returns>True if the specified <see cref="string"/> is null, false otherwise.</returns>  
        public static bool IsNull(this string text)
        {
            // The == comparison is a static call, so this works when the extension is invoked on a
            // null reference.
            return (text == null);
        }

        /// <summary>  
        /// Indicates whether the specified <see cref="string"/> is not null.
        /// (This method style is an alternative to the "!s.IsNull()" syntax, essentially making
        /// it easier to write statements such as "if (s.IsNotNull()) { }" instead)). 
        /// </summary>  
        /// <param name="text">The <see cref="string"/> to test.</param>  
        /// <returns>True if the specified <see cref="string"/> is not null, false otherwise.</returns>  
        public static bool IsNotNull(this string text)
        {
            return !IsNull(text);
        }

        /// <summary>
        /// Indicates whether the specified <see cref="string"/> is an Empty string. 
        /// (The standard <see cref="Object"/> syntax will evaluate that nulls are empty-
        /// using this extension method instead will throw a <see cref="NullReferenceException"/> exception
        /// if the specified <see cref="string"/> is null to make behaviour uniform.)  
        /// </summary>  
        /// <param name="text">The <see cref="string"/> to test.</param>  
        /// <returns>
        /// True if the specified <see cref="string"/> is an Empty string, false otherwise.
        /// An exception is thrown if the specified string is found to be null.
        /// </returns>  
        public static bool IsEmpty(this string text)
        {
            // The explicit null check makes null throw; the comparison alone would return false
            // for null.
            if (text == null) throw new NullReferenceException();
            return (text == string.Empty);
        }

        /// <summary>  
        /// Indicates whether the specified <see cref="string"/> is not an Empty string. 
        /// (This method style is an alternative to the "!s.IsEmpty()" syntax, essentially making
        /// it easier to write statements such as "if (s.IsNotEmpty()) { }" instead).
        /// This method will throw a <see cref="NullReferenceException"/> exception
        /// if the specified <see cref="string"/> is null to make behaviour uniform.)  
        /// </summary>  
        /// <param name="text">The <see cref="string"/> to test.</param>  
        /// <returns>
        /// True if the specified <see cref="string"/> is not an Empty string, false otherwise.
        /// An exception is thrown if the specified string is found to be null.
        /// </returns>  
        public static bool IsNotEmpty(this string text)
        {
            // Without this check a null string would compare unequal to Empty and return true.
            if (text == null) throw new NullReferenceException();
            return (text != string.Empty);
        }

        /// <summary>  
        /// Compares two <see cref="string"/>s (disregarding null) ignoring case.  (The negation 
        /// of the result of the equivalent IgnoringCaseIsEqualTo method.)
        /// </summary>  
        /// <param name="text">The <see cref="string"/> to test.</param>  
        /// <param name="other">The <see cref="string"/> to compare with.</param>  
        /// <returns>True if the two strings are not the same, false otherwise.</returns>  
        public static bool IgnoringCaseIsNotEqualTo(this string text, string other)
        {
            // Two nulls give false; a null and a non-null string give true.
            return !IgnoringCaseIsEqualTo(text, other);
        }

        /// <summary>  
        /// Compares two <see cref="string"/>s (allowing one (and only one) to be null) ignoring case.  
        /// (This method with not throw an exception if either of the 
        /// <see cref="string"/>s are null, unlike the standard Object method.  Note, however, that this 
        /// method will consider a null to match another null.)  
        /// </summary>  
        /// <param name="text">The <see cref="string"/> to test.</param>  
        /// <param name="other">The <see cref="string"/> to compare with.</param>  
        /// <returns>True if the two strings are the same, false otherwise.</returns>  
        public static bool IgnoringCaseIsEqualTo(this string text, string other)
        {
            // Two nulls count as equal, but a null never equals a non-null string. Both strings
            // are lower-cased with the invariant culture and then compared ordinally, so "ABC" and
            // "abc" match. Each call allocates two new strings.
            if (text == null && other == null) return true;
            else if (text == null || other == null) return false;
            else return (text.ToLowerInvariant().Equals(other.ToLowerInvariant()));
        }
    }
}
