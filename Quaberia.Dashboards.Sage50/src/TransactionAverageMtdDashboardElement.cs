/*
 * Computes the average NET_AMOUNT of AUDIT_HEADER transactions of the selected type from the start
 * of the month to now. It divides the summed amount by the row count.
 */
namespace Quaberia.Dashboards.Sage50.DashboardElements
{
    using System.Xml;

    using Quaberia.Dashboards.Core.Attributes;
    using Quaberia.Dashboards.Core.Helpers;

    [DashboardElementModule("Transaction"), DashboardElementName("Average MTD")]
    public class TransactionAverageMtdDashboardElement : TransactionDashboardElement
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
            // Example: a Total of 2500 with a Count of 10 gives 250. When the count is 0, Value is
            // set to 0 and Total, which would be NULL, is skipped.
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
