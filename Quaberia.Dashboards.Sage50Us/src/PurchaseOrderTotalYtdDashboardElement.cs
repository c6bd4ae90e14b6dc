using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;

namespace Quaberia.Dashboards.Sage50Us.DashboardElements
{
    /// <summary>
    /// Represents a dashboard element that displays the total net amount of purchase orders
    /// for the Year to Date (YTD).
    /// </summary>
    [DashboardElementModule("Purchase Order")]
    [DashboardElementName("Total YTD")]
    public class PurchaseOrderTotalYtdDashboardElement : ScalarQueryDashboardElement
    {
        /// <summary>
        /// Gets the list of queries used to retrieve data for the dashboard element.
        /// </summary>
        [XmlIgnore]
        protected override List<string> Queries
        {
            get
            {
                // Year start follows the dashboard's configured start month rather than always
                // January.
                var yearStart = DateHelper.GetYearStart(Parent.DashboardSettings.YearStartMonth, "yyyy-MM-dd HH:mm:ss");
                var today = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                var queries = new List<string>();

                // Sums net amounts for the fiscal year to date, excluding opening balances.
                queries.Add($@"SELECT ABS(SUM(jr.Amount)) AS TotalNet FROM JrnlHdr jh
                INNER JOIN JrnlRow jr ON jr.PostOrder = jh.PostOrder
                WHERE jr.DistNumber != 0 AND jh.JournalEx = 18 AND jh.IsBegBal = 0 AND jh.TransactionDate >= '{yearStart}' AND jh.TransactionDate <= '{today}'");

                return queries;
            }
        }
    }
}
