using System.Globalization;

namespace Quaberia.Ecommerce.Prestashop.PrestashopApi.Extensions
{
    /// <summary>
    /// Casing of member names for SerializeAsAttribute.
    /// </summary>
    public static class StringExtensions
    {
        public static string ToPascalCase(this string input, CultureInfo culture)
        {
            if (string.IsNullOrEmpty(input))
                return input;
            return char.ToUpper(input[0], culture) + input.Substring(1);
        }

        public static string ToCamelCase(this string input, CultureInfo culture)
        {
            if (string.IsNullOrEmpty(input))
                return input;
            return char.ToLower(input[0], culture) + input.Substring(1);
        }
    }
}
