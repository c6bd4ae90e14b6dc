/*
 * Chainable, null-tolerant helpers for querying object store collections. Filter adds conditions
 * to the collection's Query, creating one if needed, and ClearFilters empties them. ApplyFilters
 * runs Find so the collection is loaded with matching objects, and FirstOrDefault reads the first
 * loaded item. Filters only take effect once ApplyFilters follows them. Every helper except
 * FirstOrDefault returns the same collection so calls can be chained.
 */
using Sage.Accounting;
using Sage.Accounting.PayfilesCommon;
using Sage.Accounting.POP.Posted;
using Sage.Accounting.Posting;
using Sage.Accounting.PSA.Data;
using Sage.ObjectStore;

namespace WeltaFen.Sage200V10.Extensions
{
    public static class IPersistentObjectCollectionExtensions
    {
        public static T ApplyFilters<T>(this T persistentObjectCollection) where T : IPersistentObjectCollection
        {
            if (persistentObjectCollection != null)
            {
                persistentObjectCollection.Find();
            }
            return persistentObjectCollection;
        }

        /// <summary>
        /// Enumerating a single item tells whether the collection holds anything; an empty or null
        /// collection yields default(U) instead of reading First.
        /// </summary>
        public static U FirstOrDefault<U>(this IPersistentObjectCollection persistentObjectCollection) where U : IPersistentObject
        {
            if (persistentObjectCollection != null)
            {
                var any = false;

                foreach (var item in persistentObjectCollection)
                {
                    any = true;
                    break;
                }

                if (any)
                {
                    return (U)persistentObjectCollection.First;
                }
            }

            return default(U);
        }

        public static T ClearFilters<T>(this T persistentObjectCollection) where T : IPersistentObjectCollection
        {
            if (persistentObjectCollection != null)
            {
                if (persistentObjectCollection.Query != null)
                {
                    persistentObjectCollection.Query.Filters.Clear();
                }
            }
            return persistentObjectCollection;
        }

        public static T Filter<T>(this T persistentObjectCollection, Filter filter) where T : IPersistentObjectCollection
        {
            if (persistentObjectCollection != null)
            {
                // A collection with no Query gets a new one so the filter has somewhere to go;
                // filters build up across calls until ClearFilters empties them.
                if (persistentObjectCollection.Query == null)
                    persistentObjectCollection.Query = new Query();

                persistentObjectCollection.Query.Filters.Add(filter);
            }
            return persistentObjectCollection;
        }
    }
}
