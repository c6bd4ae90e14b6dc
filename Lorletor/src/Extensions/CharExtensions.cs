/*
 * Character helpers for ASCII range checks, case changes, whitespace lookup and joining a char
 * array into one string. The joining overloads turn each char into a one-character string and then
 * pass the result to the string array Join extensions. IsWhitespaceCharacter is the only member
 * that reads the shared WhitespaceCharacters table.
 */
using System.Linq;

namespace Lorletor.Extensions
{
    public static class CharExtensions
    {
        /// <summary>
        /// The 25 Unicode whitespace characters, used by IsWhitespaceCharacter.
        /// </summary>
        public static readonly char[] WhitespaceCharacters = new char[]{
                                                            (char)0x09, // Tab
                                                            (char)0x0A, // Newline
                                                            (char)0x0B, // Line Tab
                                                            (char)0x0C, // Form Feed 
                                                            (char)0x0D, // Carriage Return
                                                            (char)0x20, // Space
                                                            (char)0x85, // Nextline
                                                            (char)0xA0, // Non-Breaking Space
                                                            (char)0x1680,
                                                            (char)0x2000, (char)0x2001, (char)0x2002, (char)0x2003, (char)0x2004, (char)0x2005, (char)0x2006, (char)0x2007, (char)0x2008, (char)0x2009, (char)0x200A,
                                                            (char)0x200B,
                                                            (char)0x2028,
                                                            (char)0x2029,
                                                            (char)0x3000,
                                                            (char)0xFEFF // Byte Order Mark
                                                            };

        /// <summary>
        /// Converts the char to a one-character string, upper-cases it with the string method, and
        /// returns the first character of the result.
        /// </summary>
        public static char ToUpper(this char c)
        {
            return c.ToString().ToUpper()[0];
        }

        public static char ToLower(this char c)
        {
            return c.ToString().ToLower()[0];
        }

        /// <summary>
        /// Returns the UTF-16 code unit value, so every result falls between 0 and 65535.
        /// </summary>
        public static int ToInt(this char c)
        {
            return (int)c;
        }

        public static bool IsAsciiValue(this char c)
        {
            int cInt = c.ToInt();
            // Only codes 0 through 127 pass; 128 and above do not.
            return 0 <= cInt && cInt < 128;
        }

        public static bool IsAsciiControlCharacter(this char c)
        {
            int cInt = c.ToInt();
            // Only codes 0 through 31 count as control characters here, so 127 (DEL) returns
            // false.
            return 0 <= cInt && cInt < 32;
        }

        /// <summary>
        /// Of the 32 codes accepted by IsAsciiControlCharacter, tab, newline and carriage return
        /// are excluded because XML 1.0 allows them, which leaves 29 codes that return true.
        /// </summary>
        public static bool IsAsciiControlCharacterWhichIsIllegalForXml(this char c)
        {
            return c.IsAsciiControlCharacter() &&
                   c != '\t' &&
                   c != '\n' &&
                   c != '\r';
        }

        /// <summary>
        /// Uses LINQ Contains, a linear scan of the 25-entry table on every call.
        /// </summary>
        public static bool IsWhitespaceCharacter(this char c)
        {
            return WhitespaceCharacters.Contains(c);
        }

        public static bool IsLetter(this char c)
        {
            return char.IsLetter(c);
        }

        public static bool IsDigit(this char c)
        {
            return char.IsDigit(c);
        }

        public static bool IsLetterOrDigit(this char c)
        {
            return char.IsLetterOrDigit(c);
        }

        /// <summary>
        /// A null array returns null, and an empty array returns an empty string array.
        /// </summary>
        public static string[] ToStringArray(this char[] charArray)
        {
            if (charArray == null) return null;

            var     stringArray = new string[charArray.Length];
            for (int i          = 0; i < charArray.Length; i++) stringArray[i] = charArray[i].ToString();
            return stringArray;
        }

        /// <summary>
        /// Joins with no separator, so ['a','b','c'] gives "abc".
        /// </summary>
        public static string Join(this char[] values) { return ToStringArray(values).Join(); }
        public static string Join(this char[] values, string separator) { return ToStringArray(values).Join(separator); }
        /// <summary>
        /// There is exactly one string per char, so startIndex and count index char positions
        /// directly: ['a','b','c','d'] with ",", 1 and 2 gives "b,c".
        /// </summary>
        public static string Join(this char[] values, string separator, int startIndex, int count) { return ToStringArray(values).Join(separator, startIndex, count); }
    }
}
