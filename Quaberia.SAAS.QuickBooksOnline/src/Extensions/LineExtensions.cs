using Intuit.Ipp.Data;
using System;
using System.Globalization;

namespace Quaberia.SAAS.QuickBooksOnline.Extensions
{
	public static class LineExtensions
	{
		/// <summary>
		/// Unit prices read from QuickBooks come back as whatever number type the reply gave
		/// (e.g. 12.5000 as a double); they are turned into decimals, the type the XML output
		/// writes.
		/// </summary>
		public static void ConvertUnitPricesToDecimal(this Line[] lines)
		{
			if (lines == null)
			{
				return;
			}

			foreach (var line in lines)
			{
				if (line.AnyIntuitObject is SalesItemLineDetail salesDetail && salesDetail.AnyIntuitObject != null)
				{
					salesDetail.AnyIntuitObject = Convert.ToDecimal(salesDetail.AnyIntuitObject, CultureInfo.InvariantCulture);
				}
				else if (line.AnyIntuitObject is ItemBasedExpenseLineDetail expenseDetail && expenseDetail.AnyIntuitObject != null)
				{
					expenseDetail.AnyIntuitObject = Convert.ToDecimal(expenseDetail.AnyIntuitObject, CultureInfo.InvariantCulture);
				}
			}
		}
	}
}
