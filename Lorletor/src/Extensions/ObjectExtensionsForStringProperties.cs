using System.Reflection;

namespace Lorletor.Extensions
{
    public static class ObjectExtensionsForStringProperties
    {
        /// <summary>
        /// Finds all writeable string properties on the given object and trims them.
        /// </summary>
        public static T TrimAllWriteableStringProperties<T>(this T obj) where T : class
        {
            if (obj == null) return obj;

            // The runtime type is used, so properties declared on subclasses are included. Public
            // static string properties are also included.
            foreach (var property in obj.GetType().GetProperties())
            {
                if (property.PropertyType != typeof(string)) continue;
                // Read access is required because the current value is read before writing.
                // Properties that are read-only or write-only are skipped.
                if (!property.CanWrite || !property.CanRead) continue;

                string propertyValue = (string)property.GetValue(obj, null);
                if (propertyValue != null) propertyValue = propertyValue.Trim();

                // The value is written back even when unchanged or null, so every such setter
                // runs.
                property.SetValue(obj, propertyValue, null);
            }

            return obj;
        }

        /// <summary>
        /// Finds all writeable string properties on the given object and sets them to the empty string.
        /// </summary>
        public static T SetAllWriteableStringPropertiesToTheEmptyString<T>(this T obj) where T : class
        {
            if (obj == null) return obj;

            foreach (var property in obj.GetType().GetProperties())
            {
                if (property.PropertyType == typeof(string) && property.CanWrite && property.CanRead)
                {
                    // Null values become empty strings as well.
                    property.SetValue(obj, string.Empty, null);
                }
            }

            return obj;
        }
    }
}
