/*
 * Computes today's net sales order value from two queries over SALES_ORDER, each running from the
 * start of today to now and excluding ALLOCATED_STATUS_CODE '3'. The first query sums INVOICE_NET
 * for order type codes 0, 1 and 2, and the second sums it for codes 3 and 4. ProcessResult
 * subtracts the magnitude of the second sum from the first.
 */
namespace Quaberia.Dashboards.Sage50.DashboardElements
{
    using System;
    using System.Collections.Generic;
    using System.Xml;

    using Quaberia.Dashboards.Core.Attributes;
    using Quaberia.Dashboards.Core.Helpers;

    [DashboardElementModule("Sales Order"), DashboardElementName("Total DTD")]
    public class SalesOrderTotalDtdDashboardElement : MultiQueryDashboardElement
    {
        /// <summary>
        /// The queries.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        protected override List<string> Queries => new List<string>
        {
            string.Format(
                @"SELECT Sum(SALES_ORDER.INVOICE_NET) AS Total, Count(SALES_ORDER.ORDER_NUMBER) AS Count
                FROM SALES_ORDER
                WHERE SALES_ORDER.ORDER_DATE >= '{0}' AND SALES_ORDER.ORDER_DATE <= '{1}' AND SALES_ORDER.ORDER_TYPE_CODE IN (0, 1, 2) AND ALLOCATED_STATUS_CODE != '3'",
                DateHelper.GetDayStart("yyyy-MM-dd HH:mm:ss"),
                DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")),
            string.Format(
                @"SELECT Sum(SALES_ORDER.INVOICE_NET) AS Total, Count(SALES_ORDER.ORDER_NUMBER) AS Count
                FROM SALES_ORDER
                WHERE SALES_ORDER.ORDER_DATE >= '{0}' AND SALES_ORDER.ORDER_DATE <= '{1}' AND SALES_ORDER.ORDER_TYPE_CODE IN (3, 4) AND ALLOCATED_STATUS_CODE != '3'",
                DateHelper.GetDayStart("yyyy-MM-dd HH:mm:ss"),
                DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"))
        };

        protected override void ProcessResult(List<XmlNode> result)
        {
            // result[0] and result[1] are read as the rows of the first and second queries, so the
            // order in Queries matters. A missing Total counts as 0. Example: 800 and -50 give
            // 750, as do 800 and 50.
            this.Value = this.StringToDouble(result[0].Attributes["Total"]?.Value ?? "0") - Math.Abs(this.StringToDouble(result[1].Attributes["Total"]?.Value ?? "0"));
        }
    }
}
