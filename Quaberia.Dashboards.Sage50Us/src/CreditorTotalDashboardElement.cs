using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.Dashboards.Core.Attributes;

namespace Quaberia.Dashboards.Sage50Us.DashboardElements
{
    /// <summary>
    /// Represents a dashboard element that displays the total amount of creditors' balances.
    /// </summary>
    [DashboardElementModule("Customer")]
    [DashboardElementName("Total Creditors")]
    public class CreditorTotalDashboardElement : ScalarQueryDashboardElement
    {
        /// <summary>
        /// Gets the list of queries used to retrieve data for the dashboard element.
        /// </summary>
        [XmlIgnore]
        protected override List<string> Queries
        {
            get
            {
                // Customers with a negative balance count as creditors, so the total is negative
                // or zero; a balance of exactly zero falls in neither this nor the debtor total.
                const string whereStatement = "Balance < 0";
                var queries = new List<string>();

                // SUM over no matching rows gives NULL in SQL, so the base result handling must
                // cope with an empty result.
                queries.Add($"SELECT SUM(Balance) AS Total FROM Customers WHERE {whereStatement}");

                return queries;
            }
        }
    }
}
