using System.Collections.Generic;

namespace Quaberia.Ecommerce.WooCommerce.Extensions
{
	public static class ListExtensions
	{
		/// <summary>
		/// True for both a null list and one with a count of 0.
		/// </summary>
		public static bool IsNullOrEmpty<T>(this List<T> list)
		{
			return (list == null || list.Count == 0);
		}
	}
}
