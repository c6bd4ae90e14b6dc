/*
 * Counts AUDIT_HEADER transactions of the selected type from the start of the current month to
 * now. The TYPE code is supplied by GetTransactionType.
 */
namespace Quaberia.Dashboards.Sage50.DashboardElements
{
    using System.Xml;

    using Quaberia.Dashboards.Core.Attributes;
    using Quaberia.Dashboards.Core.Helpers;

    [DashboardElementModule("Transaction"), DashboardElementName("Count MTD")]
    public class TransactionCountMtdDashboardElement : TransactionDashboardElement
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
            DateHelper.GetMonthStart("yyyy-MM-dd HH:mm:ss"),
            System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

        protected override void ProcessResult(XmlNode result)
        {
            // Only Count is used. An empty range yields 0 from COUNT, not NULL, so the value is
            // read directly.
            this.Value = this.StringToDouble(result.Attributes["Count"].Value);
        }
    }
}
