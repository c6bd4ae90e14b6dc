/*
 * Sums every negative SALES_LEDGER balance and reports the magnitude of that sum, so the figure is
 * shown as a positive amount.
 */
namespace Quaberia.Dashboards.Sage50.DashboardElements
{
    using System;
    using System.Xml;

    using Quaberia.Dashboards.Core.Attributes;

    [DashboardElementModule("Customer"), DashboardElementName("Total Creditors")]
    public class TotalCreditorsDashboardElement : ScalarQueryDashboardElement
    {
        /// <summary>
        /// The query.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        protected override string Query => string.Format(
            @"SELECT Sum(SALES_LEDGER.BALANCE) AS Total
                FROM SALES_LEDGER
                WHERE {0}", "SALES_LEDGER.BALANCE < 0");

        protected override void ProcessResult(XmlNode result)
        {
            // Example: balances of -40 and -60 sum to -100, which is shown as 100. A NULL sum over
            // no matching rows falls back to 0.
            this.Value = Math.Abs(this.StringToDouble(result.Attributes["Total"]?.Value ?? "0"));
        }
    }
}
