using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Quaberia.Core.Attributes;

namespace Quaberia.Core.Extensions
{
    public static class PropertyInfoExtensions
    {
        /// <summary>
        /// Properties without DisplayOrder get int.MaxValue so they sort after ordered ones. More
        /// than one attribute makes SingleOrDefault throw.
        /// </summary>
        public static int DisplayOrder(this PropertyInfo propInfo)
        {
            DisplayOrderAttribute displayOrderAttribute = (DisplayOrderAttribute)propInfo.GetCustomAttributes(typeof(DisplayOrderAttribute), true).SingleOrDefault();

            if (displayOrderAttribute == null)
            {
                return int.MaxValue;
            }
            else
            {
                return displayOrderAttribute.Order;
            }
        }

        /// <summary>
        /// A property is shown only if it is not marked Browsable(false) and has both a getter and
        /// a public setter.
        /// </summary>
        public static bool ShouldDisplayProperty(this PropertyInfo property)
        {
            bool shouldDisplay = true;

            // check if property is hidden from explorer
            var browsableAttributes = property.GetCustomAttributes(typeof(BrowsableAttribute), true);
            if (browsableAttributes.Length > 0)
            {
                shouldDisplay = (browsableAttributes[0] as BrowsableAttribute).Browsable;
            }

            // make sure property can be read and written
            if (shouldDisplay)
            {
                shouldDisplay = property.CanRead && property.GetSetMethod() != null;
            }

            return shouldDisplay;
        }

        public static string GetDisplayName(this PropertyInfo property)
        {
            string name = property.Name;

            // check if property display name is set
            var displayNameAttributes = property.GetCustomAttributes(typeof(DisplayNameAttribute), true);
            if (displayNameAttributes.Length > 0)
            {
                name = (displayNameAttributes[0] as DisplayNameAttribute).DisplayName;
            }

            return name;
        }

        public static bool HasExpandableObjectConverter(this PropertyInfo property)
        {
            var typeConverterAttributes = property.GetCustomAttributes(typeof(TypeConverterAttribute), true);
            // Matches only when the converter is exactly ExpandableObjectConverter by
            // assembly-qualified name; subclasses do not count.
            return typeConverterAttributes.Length > 0 && (typeConverterAttributes[0] as TypeConverterAttribute).ConverterTypeName == typeof(ExpandableObjectConverter).AssemblyQualifiedName;
        }
    }
}
