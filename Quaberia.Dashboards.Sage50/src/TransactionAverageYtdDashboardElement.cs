/*
 * Computes the average NET_AMOUNT of AUDIT_HEADER transactions of the selected type from the
 * configured year start to now. The year start is taken from the parent dashboard's
 * YearStartMonth.
 */
namespace Quaberia.Dashboards.Sage50.DashboardElements
{
    using System.Xml;

    using Quaberia.Dashboards.Core.Attributes;
    using Quaberia.Dashboards.Core.Helpers;

    [DashboardElementModule("Transaction"), DashboardElementName("Average YTD")]
    public class TransactionAverageYtdDashboardElement : TransactionDashboardElement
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
            // Example: a Total of 36000 with a Count of 120 gives 300. A zero count sets Value to
            // 0, which avoids both a division by zero and reading a NULL Total.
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
