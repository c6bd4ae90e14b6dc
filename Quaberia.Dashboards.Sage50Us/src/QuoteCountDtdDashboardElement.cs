using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;

namespace Quaberia.Dashboards.Sage50Us.DashboardElements
{
    /// <summary>
    /// Represents a dashboard element that displays the count of quotes for the Day to Date (DTD).
    /// </summary>
    [DashboardElementModule("Quote")]
    [DashboardElementName("Count DTD")]
    public class QuoteCountDtdDashboardElement : ScalarQueryDashboardElement
    {
        /// <summary>
        /// Gets the list of queries used to retrieve data for the dashboard element.
        /// </summary>
        [XmlIgnore]
        protected override List<string> Queries
        {
            get
            {
                // Counts quotes from midnight today to now.
                var dayStart = DateHelper.GetDayStart("yyyy-MM-dd HH:mm:ss");
                var today = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                var queries = new List<string>();

                // Each quote header counts once regardless of its line count.
                queries.Add($@"SELECT Count(Reference) AS RecordCount FROM JrnlHdr
                WHERE JournalEx = 21 AND IsBegBal = 0 AND TransactionDate >= '{dayStart}' AND TransactionDate <= '{today}'");

                return queries;
            }
        }
    }
}
