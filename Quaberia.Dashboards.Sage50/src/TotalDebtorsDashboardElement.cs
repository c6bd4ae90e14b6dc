/*
 * Sums every positive SALES_LEDGER balance and reports that total. If no balances match, the
 * result is 0.
 */
namespace Quaberia.Dashboards.Sage50.DashboardElements
{
    using System;
    using System.Xml;

    using Quaberia.Dashboards.Core.Attributes;

    [DashboardElementModule("Customer"), DashboardElementName("Total Debtors")]
    public class TotalDebtorsDashboardElement : ScalarQueryDashboardElement
    {
        /// <summary>
        /// The query.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        protected override string Query => string.Format(
            @"SELECT Sum(SALES_LEDGER.BALANCE) AS Total
                FROM SALES_LEDGER
                WHERE {0}", "SALES_LEDGER.BALANCE > 0");

        protected override void ProcessResult(XmlNode result)
        {
            // Math.Abs does not change a sum of positive balances. Example: 40 and 60 give 100. A
            // missing Total counts as 0.
            this.Value = Math.Abs(this.StringToDouble(result.Attributes["Total"]?.Value ?? "0"));
        }
    }
}
