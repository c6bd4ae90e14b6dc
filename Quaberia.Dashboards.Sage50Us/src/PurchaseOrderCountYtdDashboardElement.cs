using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;

namespace Quaberia.Dashboards.Sage50Us.DashboardElements
{
    /// <summary>
    /// Represents a dashboard element that displays the count of purchase orders for
    /// the Year to Date (YTD) period.
    /// </summary>
    [DashboardElementModule("Purchase Order")]
    [DashboardElementName("Count YTD")]
    public class PurchaseOrderCountYtdDashboardElement : ScalarQueryDashboardElement
    {
        /// <summary>
        /// Gets the list of queries used to retrieve data for the dashboard element.
        /// </summary>
        [XmlIgnore]
        protected override List<string> Queries
        {
            get
            {
                // Uses the dashboard's configured year start month, so the count follows the same
                // fiscal year as the YTD totals.
                var yearStart = DateHelper.GetYearStart(Parent.DashboardSettings.YearStartMonth, "yyyy-MM-dd HH:mm:ss");
                var today = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                var queries = new List<string>();

                // Counts purchase order headers only, excluding opening balances.
                queries.Add($@"SELECT Count(Reference) AS RecordCount FROM JrnlHdr
                WHERE JournalEx = 18 AND IsBegBal = 0 AND TransactionDate >= '{yearStart}' AND TransactionDate <= '{today}'");

                return queries;
            }
        }
    }
}
