using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;

namespace Quaberia.Dashboards.Sage50Us.DashboardElements
{
    /// <summary>
    /// Represents a dashboard element that displays the average total net amount of
    /// Purchase Orders for the Month to Date (MTD).
    /// </summary>
    [DashboardElementModule("Purchase Order")]
    [DashboardElementName("Average MTD")]
    public class PurchaseOrderAverageMtdDashboardElement : ScalarQueryDashboardElement
    {
        /// <summary>
        /// Gets the list of queries used to retrieve data for the dashboard element.
        /// </summary>
        [XmlIgnore]
        protected override List<string> Queries
        {
            get
            {
                // The window runs from the start of the calendar month to now.
                var monthStart = DateHelper.GetMonthStart("yyyy-MM-dd HH:mm:ss");
                var today = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                var queries = new List<string>();

                // Excluding DistNumber 0 rows and taking ABS gives a positive net total for the
                // month.
                queries.Add($@"SELECT ABS(SUM(jr.Amount)) AS TotalNet FROM JrnlHdr jh
                INNER JOIN JrnlRow jr ON jr.PostOrder = jh.PostOrder
                WHERE jr.DistNumber != 0 AND jh.JournalEx = 18 AND jh.IsBegBal = 0 AND jh.TransactionDate >= '{monthStart}' AND jh.TransactionDate <= '{today}'");
                // Order matters: ProcessResult expects the total first and the count second.
                queries.Add($@"SELECT Count(Reference) AS RecordCount FROM JrnlHdr
                WHERE JournalEx = 18 AND IsBegBal = 0 AND TransactionDate >= '{monthStart}' AND TransactionDate <= '{today}'");

                return queries;
            }
        }

        #region Calculations
        /// <summary>
        /// Processes the result obtained from the queries and sets the value of the dashboard element.
        /// </summary>
        /// <param name="results">The list of query results.</param>
        protected override void ProcessResult(List<object> results)
        {
            // Divides the month's total by its record count, e.g. 4000 over 8 orders gives 500.
            Value = ValueHelper.CalculateAverage(ResultToDouble(results[0]), ResultToDouble(results[1]));
        }
        #endregion
    }
}
