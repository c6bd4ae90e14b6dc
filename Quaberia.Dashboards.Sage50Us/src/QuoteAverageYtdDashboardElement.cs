using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;

namespace Quaberia.Dashboards.Sage50Us.DashboardElements
{
    /// <summary>
    /// Represents a dashboard element that displays the average total net amount of quotes for
    /// the Year to Date (YTD).
    /// </summary>
    [DashboardElementModule("Quote")]
    [DashboardElementName("Average YTD")]
    public class QuoteAverageYtdDashboardElement : ScalarQueryDashboardElement
    {
        /// <summary>
        /// Gets the list of queries used to retrieve data for the dashboard element.
        /// </summary>
        [XmlIgnore]
        protected override List<string> Queries
        {
            get
            {
                // Uses the configured start month, so YTD matches the fiscal year.
                var yearStart = DateHelper.GetYearStart(Parent.DashboardSettings.YearStartMonth, "yyyy-MM-dd HH:mm:ss");
                var today = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                var queries = new List<string>();

                // Net quote total for the year to date, made positive by ABS.
                queries.Add($@"SELECT ABS(SUM(jr.Amount)) AS TotalNet FROM JrnlHdr jh
                INNER JOIN JrnlRow jr ON jr.PostOrder = jh.PostOrder
                WHERE jr.DistNumber != 0 AND jh.JournalEx = 21 AND jh.IsBegBal = 0 AND jh.TransactionDate >= '{yearStart}' AND jh.TransactionDate <= '{today}'");
                // Read at index 1 by ProcessResult, so keep it after the total.
                queries.Add($@"SELECT Count(Reference) AS RecordCount FROM JrnlHdr
                WHERE JournalEx = 21 AND IsBegBal = 0 AND TransactionDate >= '{yearStart}' AND TransactionDate <= '{today}'");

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
            // Yearly total over count, e.g. 6000 over 20 quotes gives 300.
            Value = ValueHelper.CalculateAverage(ResultToDouble(results[0]), ResultToDouble(results[1]));
        }
        #endregion
    }
}
