using Intuit.Ipp.Data;
using System.Collections.Generic;
using System.Linq;
using Quaberia.SAAS.QuickBooksOnline.Helpers;
using Quaberia.SAAS.QuickBooksOnline.Objects;

namespace Quaberia.SAAS.QuickBooksOnline.Extensions
{
	public static class NameBaseExtensions
	{
		/// <summary>
		/// The query for the customer/vendor whose match fields hold the record's values; fields the
		/// record leaves empty are not matched on, and with none left there is no query (null).
		/// </summary>
		public static string GetMatchQuery(this NameBase record, List<MatchFieldsEnum> matchFields)
		{
			var conditions = matchFields
				.Select(field => new { Field = field.ToString(), Value = (string)typeof(NameBase).GetProperty(field.ToString()).GetValue(record) })
				.Where(match => !string.IsNullOrEmpty(match.Value))
				.Select(match => $"{match.Field} = '{QueryHelper.PrepareValueForQuery(match.Value)}'")
				.ToList();

			if (conditions.Count == 0)
			{
				return null;
			}

			return $"SELECT * FROM {record.GetType().Name} WHERE {string.Join(" AND ", conditions)} STARTPOSITION 1 MAXRESULTS 2";
		}
	}
}
