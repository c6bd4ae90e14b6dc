/*
 * Counts sales orders from the start of the year up to now that have type codes 0, 1 or 2 and an
 * ALLOCATED_STATUS_CODE other than '3'. The year start comes from the parent dashboard's
 * YearStartMonth setting.
 */
namespace Quaberia.Dashboards.Sage50.DashboardElements
{
    using System.Xml;

    using Quaberia.Dashboards.Core.Attributes;
    using Quaberia.Dashboards.Core.Helpers;

    [DashboardElementModule("Sales Order"), DashboardElementName("Count YTD")]
    public class SalesOrderCountYtdDashboardElement : ScalarQueryDashboardElement
    {
        /// <summary>
        /// The query.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        protected override string Query => string.Format(
            @"SELECT Sum(SALES_ORDER.INVOICE_NET) AS Total, Count(SALES_ORDER.ORDER_NUMBER) AS Count
                FROM SALES_ORDER
                WHERE SALES_ORDER.ORDER_DATE >= '{0}' AND SALES_ORDER.ORDER_DATE <= '{1}' AND SALES_ORDER.ORDER_TYPE_CODE IN (0, 1, 2) AND ALLOCATED_STATUS_CODE != '3'",
            DateHelper.GetYearStart(this.Parent.DashboardSettings.YearStartMonth, "yyyy-MM-dd HH:mm:ss"),
            System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

        protected override void ProcessResult(XmlNode result)
        {
            // Only Count is read. COUNT without GROUP BY gives 0, not NULL, on an empty range.
            this.Value = this.StringToDouble(result.Attributes["Count"].Value);
        }
    }
}
