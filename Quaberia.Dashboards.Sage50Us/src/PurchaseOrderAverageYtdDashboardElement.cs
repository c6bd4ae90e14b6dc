using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;

namespace Quaberia.Dashboards.Sage50Us.DashboardElements
{
    /// <summary>
    /// Represents a dashboard element that displays the average total net amount of
    /// Purchase Orders for the Year to Date (YTD).
    /// </summary>
    [DashboardElementModule("Purchase Order")]
    [DashboardElementName("Average YTD")]
    public class PurchaseOrderAverageYtdDashboardElement : ScalarQueryDashboardElement
    {
        /// <summary>
        /// Gets the list of queries used to retrieve data for the dashboard element.
        /// </summary>
        [XmlIgnore]
        protected override List<string> Queries
        {
            get
            {
                // The year start depends on the configured start month, so a fiscal year beginning
                // mid-calendar-year is respected.
                var yearStart = DateHelper.GetYearStart(Parent.DashboardSettings.YearStartMonth, "yyyy-MM-dd HH:mm:ss");
                var today = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                var queries = new List<string>();

                // Opening-balance entries are excluded by IsBegBal = 0, so only transactions in
                // the period are summed.
                queries.Add($@"SELECT ABS(SUM(jr.Amount)) AS TotalNet FROM JrnlHdr jh
                INNER JOIN JrnlRow jr ON jr.PostOrder = jh.PostOrder
                WHERE jr.DistNumber != 0 AND jh.JournalEx = 18 AND jh.IsBegBal = 0 AND jh.TransactionDate >= '{yearStart}' AND jh.TransactionDate <= '{today}'");
                // Kept as the second query because ProcessResult reads the count from index 1.
                queries.Add($@"SELECT Count(Reference) AS RecordCount FROM JrnlHdr
                WHERE JournalEx = 18 AND IsBegBal = 0 AND TransactionDate >= '{yearStart}' AND TransactionDate <= '{today}'");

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
            // Total over count, e.g. 12000 over 24 orders gives 500; CalculateAverage handles a
            // zero count.
            Value = ValueHelper.CalculateAverage(ResultToDouble(results[0]), ResultToDouble(results[1]));
        }
        #endregion
    }
}
