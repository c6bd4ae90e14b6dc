using System.Text.RegularExpressions;

namespace Quaberia.SAAS.Xero.Helpers
{
    public static class ContactHelper
    {
        /// <summary>The largest contact number Xero keeps.</summary>
        private const int MaxLength = 50;

        /// <summary>
        /// A contact number as it is compared and generated: upper case, without spaces, at most
        /// 50 characters, e.g. " ab 12" gives "AB12".
        /// </summary>
        public static string FormatXeroContactNumber(string contactNumber)
        {
            var formatted = Regex.Replace(contactNumber ?? string.Empty, @"\s", string.Empty).ToUpperInvariant();
            return formatted.Length > MaxLength ? formatted.Substring(0, MaxLength) : formatted;
        }
    }
}
