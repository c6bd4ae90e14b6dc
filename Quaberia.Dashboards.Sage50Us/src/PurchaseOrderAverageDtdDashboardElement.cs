using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;

namespace Quaberia.Dashboards.Sage50Us.DashboardElements
{
    /// <summary>
    /// Represents a dashboard element that displays the average total net amount of
    /// Purchase Orders for the Day to Date (DTD).
    /// </summary>
    [DashboardElementModule("Purchase Order")]
    [DashboardElementName("Average DTD")]
    public class PurchaseOrderAverageDtdDashboardElement : ScalarQueryDashboardElement
    {
        /// <summary>
        /// Gets the list of queries used to retrieve data for the dashboard element.
        /// </summary>
        [XmlIgnore]
        protected override List<string> Queries
        {
            get
            {
                // Both bounds use the same format so they compare as date-times in the SQL
                // literal, from midnight today up to now.
                var dayStart = DateHelper.GetDayStart("yyyy-MM-dd HH:mm:ss");
                var today = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                var queries = new List<string>();

                // Rows with DistNumber 0 are left out of the amount sum; ABS turns the signed
                // journal total into a positive figure.
                queries.Add($@"SELECT ABS(SUM(jr.Amount)) AS TotalNet FROM JrnlHdr jh
                INNER JOIN JrnlRow jr ON jr.PostOrder = jh.PostOrder
                WHERE jr.DistNumber != 0 AND jh.JournalEx = 18 AND jh.IsBegBal = 0 AND jh.TransactionDate >= '{dayStart}' AND jh.TransactionDate <= '{today}'");
                // The count query must stay second, because ProcessResult reads the total at index
                // 0 and the count at index 1.
                queries.Add($@"SELECT Count(Reference) AS RecordCount FROM JrnlHdr
                WHERE JournalEx = 18 AND IsBegBal = 0 AND TransactionDate >= '{dayStart}' AND TransactionDate <= '{today}'");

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
            // Average is total divided by count, e.g. 1500 over 3 orders gives 500; the zero-count
            // case is left to CalculateAverage.
            Value = ValueHelper.CalculateAverage(ResultToDouble(results[0]), ResultToDouble(results[1]));
        }
        #endregion
    }
}
