/*
 * Computes the average NET_AMOUNT of today's AUDIT_HEADER transactions of the selected type, from
 * the start of today to now. It divides the summed amount by the row count.
 */
namespace Quaberia.Dashboards.Sage50.DashboardElements
{
    using System.Xml;

    using Quaberia.Dashboards.Core.Attributes;
    using Quaberia.Dashboards.Core.Helpers;

    [DashboardElementModule("Transaction"), DashboardElementName("Average DTD")]
    public class TransactionAverageDtdDashboardElement : TransactionDashboardElement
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
            DateHelper.GetDayStart("yyyy-MM-dd HH:mm:ss"),
            System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

        protected override void ProcessResult(XmlNode result)
        {
            // Example: a Total of 900 with a Count of 3 gives 300. A count of 0 gives 0 instead of
            // dividing, and in that case Total, which would be NULL, is never read.
            var count = this.StringToDouble(result.Attributes["Count"].Value);
            if (count > 0)
            {
                this.Value = this.StringToDouble(result.Attributes["Total"].Value) / count;
            }
            else
            {
                this.Value = 0;
            }
        }
    }
}
