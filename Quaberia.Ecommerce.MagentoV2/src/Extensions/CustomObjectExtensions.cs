using System;
using Quaberia.Core.Objects;

namespace Quaberia.Ecommerce.MagentoV2.Extensions
{
    public static class CustomObjectExtensions
    {
        #region Unique Id Extensions

        /// <summary>
        /// Convert the string to a nullable integer.
        /// </summary>
        /// <param name="unique_id"></param>
        /// <returns></returns>
        public static int? GetStringAsNullableInt(this string unique_id)
        {
            // Null or empty input, input that is not a number, and input out of int range all give
            // null and never throw. Example: "42" gives 42, "4x" gives null.
            int? id = null;
            if (!string.IsNullOrEmpty(unique_id) && int.TryParse(unique_id, out int tryParse))
                id = tryParse;
            return id;
        }

        /// <summary>
        /// Convert the nullable int to a string or empty string if null.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetNullableIntAsString(this int? id)
        {
            // Null becomes empty text, so the round trip back through GetStringAsNullableInt gives
            // null again.
            return (id == null) ? string.Empty : id.ToString();
        }

        #endregion Unique Id Extensions

    }
}
