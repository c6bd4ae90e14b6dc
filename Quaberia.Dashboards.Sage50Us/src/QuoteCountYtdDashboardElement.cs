using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;

namespace Quaberia.Dashboards.Sage50Us.DashboardElements
{
    /// <summary>
    /// Represents a dashboard element that displays the count of quotes for the Year to Date (YTD).
    /// </summary>
    [DashboardElementModule("Quote")]
    [DashboardElementName("Count YTD")]
    public class QuoteCountYtdDashboardElement : ScalarQueryDashboardElement
    {
        /// <summary>
        /// Gets the list of queries used to retrieve data for the dashboard element.
        /// </summary>
        [XmlIgnore]
        protected override List<string> Queries
        {
            get
            {
                // The year window follows the dashboard's configured year start month.
                var yearStart = DateHelper.GetYearStart(Parent.DashboardSettings.YearStartMonth, "yyyy-MM-dd HH:mm:ss");
                var today = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                var queries = new List<string>();

                // Counts quote headers for the fiscal year to date.
                queries.Add($@"SELECT Count(Reference) AS RecordCount FROM JrnlHdr
                WHERE JournalEx = 21 AND IsBegBal = 0 AND TransactionDate >= '{yearStart}' AND TransactionDate <= '{today}'");

                return queries;
            }
        }
    }
}
