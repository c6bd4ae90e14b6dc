using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;

namespace Quaberia.Dashboards.Sage50Us.DashboardElements
{
    /// <summary>
    /// Represents a dashboard element that displays the total net amount of Purchase Orders
    /// for the Day to Date (DTD) period.
    /// </summary>
    [DashboardElementModule("Purchase Order")]
    [DashboardElementName("Total DTD")]
    public class PurchaseOrderTotalDtdDashboardElement : ScalarQueryDashboardElement
    {
        /// <summary>
        /// Gets the list of queries used to retrieve data for the dashboard element.
        /// </summary>
        [XmlIgnore]
        protected override List<string> Queries
        {
            get
            {
                // Today's window, from midnight to the time the query is built.
                var dayStart = DateHelper.GetDayStart("yyyy-MM-dd HH:mm:ss");
                var today = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                var queries = new List<string>();

                // ABS makes the net total positive; the join sums every distribution row of each
                // order.
                queries.Add($@"SELECT ABS(SUM(jr.Amount)) AS TotalNet FROM JrnlHdr jh
                INNER JOIN JrnlRow jr ON jr.PostOrder = jh.PostOrder
                WHERE jr.DistNumber != 0 AND jh.JournalEx = 18 AND jh.IsBegBal = 0 AND jh.TransactionDate >= '{dayStart}' AND jh.TransactionDate <= '{today}'");

                return queries;
            }
        }
    }
}
