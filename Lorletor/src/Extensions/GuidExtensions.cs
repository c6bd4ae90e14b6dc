using System;

namespace Lorletor.Extensions
{
    /// <summary>
    /// Extension methods for converting between GUIDs and ShortGuids.
    /// </summary>
    public static class GuidExtensions
    {
        /// <summary>
        /// Converts this GUID into a ShortGuid.
        /// </summary>
        /// <seealso cref="ShortGuidExtensions"/>
        public static ShortGuid ToShortGuid(this Guid guid)
        {
            // 16 bytes encode to 24 Base64 characters ending in "==", so the first 22 characters
            // keep all the data. '/' and '+' are replaced so the code can go in URLs and file
            // names.
            string encoded = Convert.ToBase64String(guid.ToByteArray()).Replace("/", "_").Replace("+", "-");
            return (ShortGuid)encoded.Substring(0, 22);
        }

        /// <summary>
        /// Converts this ShortGuid into a GUID.
        /// </summary>
        /// <seealso cref="ShortGuidExtensions"/>
        public static Guid ToGuid(this ShortGuid shortGuid)
        {
            string encoded = (string)shortGuid;
            if (encoded.Length != 22) throw new ArgumentException("A short GUID string must contain exactly 22 characters. (Are you sure you're using a short GUID string?)");

            // This restores the Base64 alphabet and padding. Characters outside that alphabet make
            // FromBase64String throw FormatException.
            string base64 = encoded.Replace("_", "/").Replace("-", "+") + "==";
            byte[] bytes  = Convert.FromBase64String(base64);
            return new Guid(bytes);
        }
    }
}
