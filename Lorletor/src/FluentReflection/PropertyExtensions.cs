/*
 * Fluent reflection helpers over the properties of a live object. FindProperties reads the public
 * properties of the instance's runtime type and wraps each in an ExtendedPropertyInfo bound to
 * that instance. The Which and DecoratedWith filters then narrow the sequence through Filter, and
 * Named, FindGetMethods or FindSetMethods end the chain. Filters are lazy, while the wrapping and
 * the accessor lookups build lists at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Lorletor.FluentReflection
{
    public static class PropertyExtensions
    {
        public static ExtendedPropertyInfo FindPropertyNamed(this object instance, string name)
        {
            // Returns null when no property has the exact, case-sensitive name, and throws
            // InvalidOperationException when more than one does, as SingleOrDefault requires.
            return Named(instance.FindProperties(), name);
        }

        public static IEnumerable<ExtendedPropertyInfo> FindProperties(this object instance)
        {
            // GetType gives the runtime type, so properties of a derived class are found even
            // through a base-typed reference, and a null instance throws here.
            return instance.GetType().GetProperties().AsEnumerable().SetInstance(instance);
        }

        public static IEnumerable<ExtendedPropertyInfo> WhichAreNotIndexers(this IEnumerable<ExtendedPropertyInfo> properties)
        {
            return properties.Filter(NotIndexersFilter);
        }

        public static IEnumerable<ExtendedPropertyInfo> WhichAreReferenceTypes(this IEnumerable<ExtendedPropertyInfo> properties)
        {
            return properties.Filter(p => !p.PropertyType.IsValueType);
        }

        private static bool NotIndexersFilter(ExtendedPropertyInfo property)
        {
            var arguments = property.GetIndexParameters();
            // An indexer is a property with index parameters, so a null or empty parameter list
            // marks an ordinary property.
            return arguments == null || arguments.Count() == 0;
        }

        public static IEnumerable<ExtendedPropertyInfo> WhichCanBeRead(this IEnumerable<ExtendedPropertyInfo> properties)
        {
            return properties.Filter(p => p.CanRead);
        }

        public static IEnumerable<ExtendedPropertyInfo> WhichCanBeSet(this IEnumerable<ExtendedPropertyInfo> properties)
        {
            return properties.Filter(p => p.CanWrite);
        }

        public static IEnumerable<ExtendedPropertyInfo> DecoratedWith<TAttribute>(this IEnumerable<ExtendedPropertyInfo> properties) where TAttribute : class
        {
            return properties.Filter(p => p.IsDecoratedWith<TAttribute>());
        }

        public static IEnumerable<MethodInfo> FindGetMethods(this IEnumerable<ExtendedPropertyInfo> properties)
        {
            var methods = new List<MethodInfo>();
            // Properties that cannot be read are skipped, so the result can be shorter than the
            // input.
            foreach (var property in properties)
                if (property.CanRead) methods.Add(property.GetGetMethod());
            return methods;
        }
        
        public static IEnumerable<MethodInfo> FindSetMethods(this IEnumerable<ExtendedPropertyInfo> properties)
        {
            var methods = new List<MethodInfo>();
            foreach (var property in properties)
                if (property.CanWrite) methods.Add(property.GetSetMethod());
            return methods;
        }

        public static bool IsDecoratedWith<TAttribute>(this ExtendedPropertyInfo property) where TAttribute : class
        {
            foreach (var attribute in property.GetCustomAttributes(typeof(TAttribute)))
            {
                // Each returned attribute is tested again with is, so true means at least one of
                // them really is a TAttribute.
                if (attribute is TAttribute)
                {
                    return true;
                }
            }
            return false;
        }

        public static ExtendedPropertyInfo Named(this IEnumerable<ExtendedPropertyInfo> properties, string name)
        {
            return properties.Filter(p => p.Name == name).SingleOrDefault();
        }

        public static IEnumerable<ExtendedPropertyInfo> Filter(this IEnumerable<ExtendedPropertyInfo> properties, Func<ExtendedPropertyInfo, bool> filter)
        {
            // Where defers work, so the filter runs only when the result is enumerated, and again
            // on each enumeration.
            return properties.Where(p => filter(p));
        }

        internal static IEnumerable<ExtendedPropertyInfo> SetInstance(this IEnumerable<PropertyInfo> properties, object instance)
        {
            // A null input gives null rather than an empty sequence.
            if (properties == null) return null;
            var extendedProperties = new List<ExtendedPropertyInfo>();
            foreach (var property in properties)
                extendedProperties.Add(new ExtendedPropertyInfo(property, instance));
            return extendedProperties;
        }
    }
}
