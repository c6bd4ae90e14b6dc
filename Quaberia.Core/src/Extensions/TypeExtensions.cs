using Quaberia.Core;
using Quaberia.Core.Attributes;
using System;
using System.Data.Entity.Design.PluralizationServices;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

namespace Quaberia.Core.Extensions
{
    /// <summary>
    /// Extensions methods for the System.Type
    /// </summary>
    public static class TypeExtensions
    {
        /// <summary>
        /// Finds a method on a class by it's return type
        /// </summary>
        /// <param name="t">The type from which to find the method</param>
        /// <param name="returnType">The return type which to match the method</param>
        /// <returns>The first matching method, or null if none was found</returns>
        public static MethodInfo GetMethod(this Type t, Type returnType)
        {
            MethodInfo method = null;
            // Returns the first public method whose return type matches exactly. Order from
            // GetMethods is not guaranteed, so with several matches the choice is unspecified.
            foreach (MethodInfo m in t.GetMethods())
            {
                if (m.ReturnType == returnType)
                {
                    method = m;
                    break;
                }
            }
            return method;
        }

        /// <summary>
        /// Makes a camelcased, title case, type name into a space seperated word
        /// </summary>
        /// <param name="type">A type</param>
        /// <returns>The name of the type with each word sperated by a space</returns>
        public static string GetFriendlyName(this Type type)
        {
            string value = type.Name;
            for (var i = 0; i < value.Length; i++)
            {
                var ascii = (int)value[i];
                // The range 65 to 90 is ASCII A to Z. Adding 32 gives the lower-case letter.
                if (64 < ascii && ascii < 91)
                {
                    // Inserting a space lengthens the string, so the index then points at the
                    // lowered letter and the loop continues past it. Example: "HttpTask" becomes
                    // "http task".
                    if (i == 0)
                        value = ((char)(ascii + 32)).ToString() + value.Substring(i + 1);
                    else
                        value = value.Substring(0, i) + " " + ((char)(ascii + 32)).ToString() + value.Substring(i + 1);
                }
            }
            return value;
        }

        /// <summary>
        /// Pluralizes friendly names
        /// </summary>
        /// <param name="type">A type</param>
        /// <returns>The friendly name pluralized</returns>
        public static string GetPluralFriendlyName(this Type type)
        {           
            // PluralizationService supports only English, so English rules are used whatever the
            // current culture.
            return PluralizationService.CreateService(CultureInfo.GetCultureInfo("en-US")).Pluralize(type.GetFriendlyName());
        }

        /// <summary>
        /// Gets a help link from the HelpLinkAttribute
        /// </summary>
        /// <param name="type">The type whose Help Link Attribute to find</param>
        /// <returns>The link</returns>
        public static string GetHelpLink(this Type type)
        {
            HelpLinkAttribute attribute = (HelpLinkAttribute)Attribute.GetCustomAttribute(type, typeof(HelpLinkAttribute));
            if (attribute != null)
            {
                return attribute.Link;
            }
            return null;
        }

        /// <summary>
        /// Checks if a type is a basic type
        /// </summary>
        /// <param name="type">The type</param>
        /// <returns>True if the type is a basic type</returns>
        public static bool IsBasicType(this Type type)
        {
            // Primitive includes bool, char and the numeric types except decimal. Decimal, Guid
            // and enums are not treated as basic.
            return type.IsPrimitive || type == typeof(string) || type == typeof(DateTime);
        }

        /// <summary>
        /// Checks if a type is a nullable basic type
        /// </summary>
        /// <param name="type">The type</param>
        /// <returns>True if the type is nullable but not a reference type</returns>
        public static bool IsNullableBasicType(this Type type)
        {
            // Example: int? is true, while string and int are false.
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>) && IsBasicType(type.GetGenericArguments()[0]);
        }
    }
}
