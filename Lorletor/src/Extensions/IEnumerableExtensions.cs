/*
 * Sequence helpers for mapping, side-effect loops, shuffling, picking a random element and
 * building dictionaries. Map is lazy, while ForEach and SplitElementsToDictionary run through the
 * source immediately. The shuffle helpers sort by a fresh Guid per element, and GetRandomElement
 * is built on top of that shuffle.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorletor.Extensions
{
    public static class IEnumerableExtensions
    {
        /// <summary>
        /// Ability to perform operations on each element of a sequence in a "fluent" manner and return a new sequence.
        /// </summary>
        public static IEnumerable<T> Map<T>(this IEnumerable<T> enumerable, Func<T, T> action)
        {
            // This is an iterator, so the action runs only when the result is enumerated, and
            // again on each later enumeration.
            foreach (T element in enumerable)
            {
                yield return action(element);
            }
        }

        /// <summary>
        /// Ability to perform operations on each element of a sequence in a "fluent" manner and return the original sequence.
        /// </summary>
        public static IEnumerable<T> ForEach<T>(this IEnumerable<T> enumerable, Action<T> action)
        {
            // Runs the action at once, before returning.
            foreach (T element in enumerable)
            {
                action(element);
            }

            // Returns the same source instance, so a lazy source is enumerated again by whoever
            // consumes the result.
            return enumerable;
        }

        public static IEnumerable<T> ToShuffledEnumerable<T>(this IEnumerable<T> enumerable)
        {
            // OrderBy draws one new Guid as the key for each element, so each enumeration of the
            // result gives a new order.
            return enumerable.OrderBy(element => Guid.NewGuid());
        }

        public static IList<T> ToShuffledList<T>(this IEnumerable<T> enumerable)
        {
            return new List<T>(enumerable.ToShuffledEnumerable());
        }

        public static T GetRandomElement<T>(this IEnumerable<T> enumerable)
        {
            // The source is enumerated twice, once here to check for emptiness and once more for
            // the shuffle.
            if (enumerable.IsEmpty()) throw new ArgumentException("Cannot get a random element from an empty enumerable.");
            return enumerable.ToShuffledEnumerable().FirstOrDefault();
        }

        public static bool IsEmpty<T>(this IEnumerable<T> enumerable)
        {
            return !enumerable.Any();
        }

        public static IDictionary<string, string> SplitElementsToDictionary(this IEnumerable<string> strings, char separator)
        {
            return strings.SplitElementsToDictionary(separator.ToString());
        }

        public static IDictionary<string, string> SplitElementsToDictionary(this IEnumerable<string> strings, string separator)
        {
            return strings.SplitElementsToDictionary<string, string, string>(s =>
            {
                // Uses a string separator, so "a=b" gives the key "a" and the value "b".
                string[] key_and_value = s.Split(separator);
                // An element with no separator ("x") or more than one ("a=b=c") is skipped, not
                // rejected.
                if (key_and_value.Length != 2) return null;
                return new KeyValuePair<string, string>(key_and_value[0], key_and_value[1]);
            });
        }

        public static IDictionary<TKey, TValue> SplitElementsToDictionary<T, TKey, TValue>(this IEnumerable<T> enumerable, Func<T, KeyValuePair<TKey, TValue>?> splitter)
        {
            var dictionary = new Dictionary<TKey, TValue>();

            KeyValuePair<TKey, TValue>? key_value;
            foreach (T element in enumerable)
            {
                key_value = splitter(element);
                // A duplicate key makes Dictionary.Add throw an ArgumentException, which stops the
                // whole build.
                if (key_value != null) dictionary.Add(key_value.Value.Key, key_value.Value.Value);
            }

            return dictionary;
        }

        public static IEnumerable<T> CastElementsTo<T>(this System.Collections.IEnumerable enumerable)
        {
            // The cast is deferred, so an element of the wrong type throws InvalidCastException
            // only when it is reached during enumeration.
            return enumerable.Cast<T>();
        }
    }
}
