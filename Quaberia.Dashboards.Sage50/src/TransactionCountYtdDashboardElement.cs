/*
 * Counts AUDIT_HEADER transactions of the selected type from the configured year start to now.
 * Both the year start and TransactionType must be set before Query is read.
 */
namespace Quaberia.Dashboards.Sage50.DashboardElements
{
    using System.Xml;

    using Quaberia.Dashboards.Core.Attributes;
    using Quaberia.Dashboards.Core.Helpers;

    [DashboardElementModule("Transaction"), DashboardElementName("Count YTD")]
    public class TransactionCountYtdDashboardElement : TransactionDashboardElement
    {
        /// <summary>
        /// The query.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        protected override string Query => string.Format(
            @"SELECT Sum(AUDIT_HEADER.NET_AMOUNT) AS Total, Count(AUDIT_HEADER.TRAN_NUMBER) AS Count
                FROM AUDIT_HEADER
                WHERE AUDIT_HEADER.TYPE = '{0}' AND AUDIT_HEADER.DATE >= '{1}' AND AUDIT_HEADER.DATE <= '{2}'",
            this.GetTransactionType(this.TransactionType),
            DateHelper.GetYearStart(this.Parent.DashboardSettings.YearStartMonth, "yyyy-MM-dd HH:mm:ss"),
            System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

        protected override void ProcessResult(XmlNode result)
        {
            // Only Count is used. COUNT without GROUP BY gives 0 on an empty range, so no null
            // fallback is needed.
            this.Value = this.StringToDouble(result.Attributes["Count"].Value);
        }
    }
}
