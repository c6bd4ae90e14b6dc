using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;

namespace Quaberia.Dashboards.Sage50Us.DashboardElements
{
    /// <summary>
    /// Represents a dashboard element that displays the average total net amount of quotes for
    /// the Month to Date (MTD).
    /// </summary>
    [DashboardElementModule("Quote")]
    [DashboardElementName("Average MTD")]
    public class QuoteAverageMtdDashboardElement : ScalarQueryDashboardElement
    {
        /// <summary>
        /// Gets the list of queries used to retrieve data for the dashboard element.
        /// </summary>
        [XmlIgnore]
        protected override List<string> Queries
        {
            get
            {
                // From the first of this month up to now.
                var monthStart = DateHelper.GetMonthStart("yyyy-MM-dd HH:mm:ss");
                var today = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                var queries = new List<string>();

                // Positive net total of this month's quotes, excluding opening balances.
                queries.Add($@"SELECT ABS(SUM(jr.Amount)) AS TotalNet FROM JrnlHdr jh
                INNER JOIN JrnlRow jr ON jr.PostOrder = jh.PostOrder
                WHERE jr.DistNumber != 0 AND jh.JournalEx = 21 AND jh.IsBegBal = 0 AND jh.TransactionDate >= '{monthStart}' AND jh.TransactionDate <= '{today}'");
                // The count comes second to match the indexes in ProcessResult.
                queries.Add($@"SELECT Count(Reference) AS RecordCount FROM JrnlHdr
                WHERE JournalEx = 21 AND IsBegBal = 0 AND TransactionDate >= '{monthStart}' AND TransactionDate <= '{today}'");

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
            // Monthly total over count, e.g. 3000 over 10 quotes gives 300.
            Value = ValueHelper.CalculateAverage(ResultToDouble(results[0]), ResultToDouble(results[1]));
        }
        #endregion
    }
}
