/*
 * Escapes single quotes in values placed inside quoted QuickBooks query literals, and turns null
 * into a single space.
 */
using System;

namespace Quaberia.SAAS.QuickBooksOnline.Helpers
{
	public class QueryHelper
	{
		#region Static Methods

		public static string PrepareValueForQuery(string queryValue)
		{
			if (queryValue == null)
			{
				queryValue = " ";
			}
			else if (!string.IsNullOrEmpty(queryValue))
			{
				queryValue = queryValue.Replace("'", "\\'");
			}

			return queryValue;
		}

		#endregion
	}
}
