using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.Dashboards.Core.Attributes;

namespace Quaberia.Dashboards.Sage50Us.DashboardElements
{
    /// <summary>
    /// Represents a dashboard element that displays the total amount of debtors' balances.
    /// </summary>
    [DashboardElementModule("Customer")]
    [DashboardElementName("Total Debtors")]
    public class DebtorTotalDashboardElement : ScalarQueryDashboardElement
    {
        /// <summary>
        /// Gets the list of queries used to retrieve data for the dashboard element.
        /// </summary>
        [XmlIgnore]
        protected override List<string> Queries
        {
            get
            {
                // Only positive balances count as debtors; the creditor element uses the opposite
                // sign, and zero balances appear in neither.
                const string whereStatement = "Balance > 0";
                var queries = new List<string>();

                // With no customer in debit, SUM returns NULL rather than zero.
                queries.Add($"SELECT SUM(Balance) AS Total FROM Customers WHERE {whereStatement}");

                return queries;
            }
        }
    }
}
