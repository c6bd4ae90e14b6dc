using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;

namespace Quaberia.Dashboards.Sage50Us.DashboardElements
{
    /// <summary>
    /// Represents a dashboard element that displays the count of Purchase Orders for
    /// the Month to Date (MTD) period.
    /// </summary>
    [DashboardElementModule("Purchase Order")]
    [DashboardElementName("Count MTD")]
    public class PurchaseOrderCountMtdDashboardElement : ScalarQueryDashboardElement
    {
        /// <summary>
        /// Gets the list of queries used to retrieve data for the dashboard element.
        /// </summary>
        [XmlIgnore]
        protected override List<string> Queries
        {
            get
            {
                // The month window starts on the first of the current month and ends at the
                // current moment.
                var monthStart = DateHelper.GetMonthStart("yyyy-MM-dd HH:mm:ss");
                var today = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                var queries = new List<string>();

                // One count per header; opening-balance entries are left out.
                queries.Add($@"SELECT Count(Reference) AS RecordCount FROM JrnlHdr
                WHERE JournalEx = 18 AND IsBegBal = 0 AND TransactionDate >= '{monthStart}' AND TransactionDate <= '{today}'");

                return queries;
            }
        }
    }
}
