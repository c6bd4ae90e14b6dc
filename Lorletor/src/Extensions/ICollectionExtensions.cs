/*
 * Adds an item to a collection only when Contains does not already find it.
 */
using System.Collections.Generic;

namespace Lorletor.Extensions
{
	public static class ICollectionExtensions
	{
		public static void AddUniquely<T>(this ICollection<T> collection, T item)
		{
			if (!collection.Contains(item))
			{
				collection.Add(item);
			}
		}
	}
}
