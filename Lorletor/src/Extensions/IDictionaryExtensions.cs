using System;
using System.Collections;
using System.Collections.Generic;

namespace Lorletor.Extensions
{
    public static class IDictionaryExtensions
    {
        /// <summary>
        /// Adds an item to the dictionary. If the key already exists, then the item is not added.
        /// The alternative would be to have a .Set method or something similar. It just seemed
        /// cleaner, and this method has already been written. Makes it call-able like List.AddUnique
        /// which is semantically-sound so I am going with it for now.
        /// </summary>
        public static void AddUniquely<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue value)
        {
            // When the key already exists, the old value is kept and the new one is dropped
            // without notice.
            if (!dictionary.ContainsKey(key))
            {
                dictionary.Add(key, value);
            }
        }

        public static IEnumerable<String> JoinItemsToEnumerable(this IDictionary<String, String> dictionary, String separator)
        {
            // For example, a key "a" with value "1" and the separator "=" gives "a=1".
            return dictionary.JoinItemsToEnumerable((key, value) => key + separator + value);
        }

        public static IEnumerable<TResult> JoinItemsToEnumerable<TResult, TKey, TValue>(this IDictionary<TKey, TValue> dictionary, Func<TKey, TValue, TResult> combine)
        {
            // Pairs the n-th key with the n-th value. Because this is an iterator, nothing runs
            // until the result is enumerated, and the dictionary is read at that time.
            using (var keys = dictionary.Keys.GetEnumerator())
            using (var values = dictionary.Values.GetEnumerator())
            {
                // The loop ends at the shorter of the two enumerations.
                while (keys.MoveNext() && values.MoveNext())
                {
                    yield return combine(keys.Current, values.Current);
                }
            }
        }

        /// <summary>
        /// Applies a transformation to all keys and values of a dictionary, mapping it to a new dictionary with different key and value types. This method is immutable
        /// and always returns a new dictionary.
        /// </summary>
        public static IDictionary<X, Y> Map<A, B, X, Y>(this IDictionary<A, B> dictionary, Func<A, X> keyMap, Func<B, Y> valueMap)
        {
            var map = new Dictionary<X, Y>();
            foreach (var kvp in dictionary)
                map.Add(keyMap(kvp.Key), valueMap(kvp.Value));
            return map;
        }
    }
}
