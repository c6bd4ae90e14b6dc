using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;

namespace Quaberia.Dashboards.Sage50Us.DashboardElements
{
    /// <summary>
    /// Represents a dashboard element that displays the count of purchase orders for
    /// the Day to Date (DTD) period.
    /// </summary>
    [DashboardElementModule("Purchase Order")]
    [DashboardElementName("Count DTD")]
    public class PurchaseOrderCountDtdDashboardElement : ScalarQueryDashboardElement
    {
        /// <summary>
        /// Gets the list of queries used to retrieve data for the dashboard element.
        /// </summary>
        [XmlIgnore]
        protected override List<string> Queries
        {
            get
            {
                // Counts journal headers from midnight today until the current moment.
                var dayStart = DateHelper.GetDayStart("yyyy-MM-dd HH:mm:ss");
                var today = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                var queries = new List<string>();

                // Headers are counted, not rows, so each purchase order counts once however many
                // lines it has.
                queries.Add($@"SELECT Count(Reference) AS RecordCount FROM JrnlHdr
                WHERE JournalEx = 18 AND IsBegBal = 0 AND TransactionDate >= '{dayStart}' AND TransactionDate <= '{today}'");

                return queries;
            }
        }
    }
}
