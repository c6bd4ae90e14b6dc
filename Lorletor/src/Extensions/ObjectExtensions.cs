using System;
using System.Diagnostics.CodeAnalysis;
using Lorletor.Util;

namespace Lorletor.Extensions
{
    /// <summary>
    /// Extensions for all objects in .NET.
    /// </summary>
    public static class ObjectExtensions
    {
        /// <summary>
        /// Determines whether an array contains anything but null values. If the array is null, then it is considered
        /// to contain only null values.
        /// </summary>
        /// <typeparam name="T">The type of the array.</typeparam>
        /// <param name="array">The array.</param>
        /// <returns>
        /// <c>true</c> if the array contains only null values; otherwise, <c>false</c>.
        /// </returns>
        public static bool ContainsOnlyNullValues<T>(this T[] array)
        {
            // A null array counts as holding only nulls; an empty array also gives true.
            if (array == null) return true;
            foreach (var element in array)
            {
                // For a non-nullable value type the element is never null, so any non-empty array
                // of such values gives false.
                if (element != null) return false;
            }
            return true;
        }
        
        /// <summary>
        /// Calls .ToString() on an object, but returns String.Empty rather than throwing if the object is null.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns>The string representing the reference object.</returns>
        public static String NullSafeToString(this Object obj)
        {
            // Only a null reference maps to the empty string; everything else goes through
            // ToString.
            return obj == null ? String.Empty : obj.ToString();
        }

        /// <summary>
        /// Applies a function to any object if the condition is true, otherwise, the
        /// original object is returned.
        /// </summary>
        /// <typeparam name="T">The type of the object.</typeparam>
        /// <param name="original">The original object.</param>
        /// <param name="condition">The condition which must be evaluated as true before applying the function.</param>
        /// <param name="transform">The function to convert the type instance.</param>
        /// <returns>A transformation of the original object if the condition is true, otherwise the original object.</returns>
        public static T If<T>(this T original, Boolean condition, Func<T, T> transform)
        {
            // The transform is called only when the condition is true. The condition itself is
            // evaluated by the caller before this call.
            return condition ? original.Apply(transform) : original;
        }

        /// <summary>
        /// Determines if the original value is null and transforms it using the transformation function if it is.
        /// </summary>
        /// <typeparam name="T">The type of the object.</typeparam>
        /// <param name="original">The original object.</param>
        /// <param name="getValue">The function to convert the type instance if it is null. Does not accept the original as a parameter.</param>
        /// <returns>The transformed object if it was null or the original object if it was not.</returns>
        public static T IfNull<T>(this T original, Func<T> getValue) where T : class
        {
            // The lambda ignores its argument because the original is null on that path. getValue
            // runs only then, and its result is returned even if it is null too.
            return original.If(original == null, (ignored) => getValue());
        }

        /// <summary>
        /// Determines if the original value is null and calls do the provided action if it is.
        /// </summary>
        /// <typeparam name="T">The type of the object.</typeparam>
        /// <param name="original">The original object.</param>
        /// <param name="action">The action to complete if the original object is null.</param>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Reviewed. Our scheme is used for convenience, readability, and testability.")]
        public static void IfNullDo<T>(this T original, Action action) where T : class
        {
            if (original == null) action();
        }

        /// <summary>
        /// Determines if a reference type is not null and transforms it using the transformation function if it is not.
        /// </summary>
        /// <typeparam name="T">The type of the object.</typeparam>
        /// <param name="original">The original object.</param>
        /// <param name="transform">The function to convert the type instance if it is not null.</param>
        /// <returns>The transformed object if it was not null or the original object if it was.</returns>
        public static T IfNotNull<T>(this T original, Func<T, T> transform) where T : class
        {
            // A null original comes back as null without the transform being called.
            return original.If(original != null, transform);
        }

        /// <summary>
        /// Determines if a reference type is not null and call the provided action if it is.
        /// </summary>
        /// <typeparam name="T">The type of the object.</typeparam>
        /// <param name="original">The original object.</param>
        /// <param name="action">The action to complete if the original object is not null.</param>
        public static void IfNotNullDo<T>(this T original, Action<T> action) where T : class
        {
            if (original != null) action(original);
        }

        /// <summary>
        /// Evaluates a transformation on an object instance. 
        /// </summary>
        /// <typeparam name="T">The type of the object.</typeparam>
        /// <param name="original">The original object.</param>
        /// <param name="transform">The function to convert the type instance.</param>
        /// <returns>The transformed object.</returns>
        public static T Apply<T>(this T original, Func<T, T> transform)
        {
            // A null transform throws NullReferenceException when invoked.
            return transform(original);
        }

        /// <summary>
        /// Casts an object to a generic type. Throws an exception if invalid.
        /// </summary>
        /// <typeparam name="T">The generic type.</typeparam>
        /// <param name="original">The original object.</param>
        /// <returns>The original object as the generic type.</returns>
        public static T CastTo<T>(this Object original)
        {
            // A plain cast: null to a non-nullable value type throws, and a boxed int cast to long
            // throws InvalidCastException, because unboxing needs the exact type.
            return (T)original;
        }
    }
}
