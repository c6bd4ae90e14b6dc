/*
 * Chainable extension methods for Sage object store collections. ClearFilters and Filter change
 * the collection's query, ApplyFilters runs Find on it, and FirstOrDefault reads the first result.
 * Each step returns the same collection, so calls chain as
 * coll.ClearFilters().Filter(f).ApplyFilters(). A null collection passes through every step
 * unchanged.
 */
using Sage.ObjectStore;
using System.Collections;

namespace WeltaFen.Sage200V5.Extensions
{
  public static class IPersistentObjectCollectionExtensions
  {
    public static T ClearFilters<T>(this T persistentObjectCollection) where T : IPersistentObjectCollection
    {
      if (persistentObjectCollection is not null && persistentObjectCollection.Query is not null)
      {
        persistentObjectCollection.Query.Filters.Clear();
      }
      return persistentObjectCollection;
    }

    /// <summary>
    /// A query is created when none exists, so the first filter on a fresh collection has somewhere
    /// to go.
    /// </summary>
    public static T Filter<T>(this T persistentObjectCollection, Filter filter) where T : IPersistentObjectCollection
    {
      if (persistentObjectCollection is not null)
      {
        if (persistentObjectCollection.Query is null)
        {
          persistentObjectCollection.Query = new Query();
        }
        persistentObjectCollection.Query.Filters.Add(filter);
      }
      return persistentObjectCollection;
    }

    public static T ApplyFilters<T>(this T persistentObjectCollection) where T : IPersistentObjectCollection
    {
      if (persistentObjectCollection is not null)
      {
        persistentObjectCollection.Find();
      }
      return persistentObjectCollection;
    }

    public static U FirstOrDefault<U>(this IPersistentObjectCollection persistentObjectCollection) where U : IPersistentObject
    {
      if (persistentObjectCollection is not null)
      {
        bool hasFirstOrd = false;
        // The collection is enumerated only to learn whether it holds any item. First is read only
        // after that, and default(U) is returned otherwise, which is null for reference types.
        foreach (var _ in (IEnumerable)persistentObjectCollection)
        {
          hasFirstOrd = true;
          break;
        }

        if (hasFirstOrd)
        {
          var first = (U)persistentObjectCollection.First;
          return first;
        }
      }

      return default(U);
    }
  }
}
