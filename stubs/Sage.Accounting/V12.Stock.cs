// Stand-in for the Sage 200 SDK (Sage.Accounting): the stock item and warning members that the Sage 200 v12 part calls.
using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Accounting.Common;

namespace Sage.Accounting.Stock
{
	public partial class StockItem : IAnalysisCodedEntity
	{
		/// <summary>The analysis codes set up for the stock item table (rows of AnalysisCodeMapping naming it in EntityTable).</summary>
		public List<AnalysisCodeMapping> AnalysisCodeMappings
		{
			get
			{
				string table = TableName;
				return new AnalysisCodeMappings().Where(m => string.Equals(Convert.ToString(m.GetValue("EntityTable")), table, StringComparison.OrdinalIgnoreCase)).ToList();
			}
		}

		/// <summary>Sets the analysis value of the mapped property (its column).</summary>
		public void SetAnalysisValueByPropertyName(object propertyName, object value)
		{
			Set(Convert.ToString(propertyName), value);
		}
	}
}

namespace Sage.Accounting.Exceptions
{
	/// <summary>The warnings allowed for an object, as the v12 callers name them: the application's list.</summary>
	public static partial class AllowableWarnings
	{
		public static void Add(object owner, Type warning) => Sage.Accounting.Application.AllowableWarnings.Add(owner, warning);

		public static void Delete(object owner, Type warning) => Sage.Accounting.Application.AllowableWarnings.Delete(owner, warning);
	}
}
