/*
 * Computes month-to-date net sales order value from two queries over SALES_ORDER, each running
 * from the start of the month to now and excluding ALLOCATED_STATUS_CODE '3'. The first query sums
 * INVOICE_NET for order type codes 0, 1 and 2, and the second sums it for codes 3 and 4.
 * ProcessResult subtracts the magnitude of the second sum from the first.
 */
namespace Quaberia.Dashboards.Sage50.DashboardElements
{
    using System;
    using System.Collections.Generic;
    using System.Xml;

    using Quaberia.Dashboards.Core.Attributes;
    using Quaberia.Dashboards.Core.Helpers;

    [DashboardElementModule("Sales Order"), DashboardElementName("Total MTD")]
    public class SalesOrderTotalMtdDashboardElement : MultiQueryDashboardElement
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
                DateHelper.GetMonthStart("yyyy-MM-dd HH:mm:ss"),
                DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")),
            string.Format(
                @"SELECT Sum(SALES_ORDER.INVOICE_NET) AS Total, Count(SALES_ORDER.ORDER_NUMBER) AS Count
                FROM SALES_ORDER
                WHERE SALES_ORDER.ORDER_DATE >= '{0}' AND SALES_ORDER.ORDER_DATE <= '{1}' AND SALES_ORDER.ORDER_TYPE_CODE IN (3, 4) AND ALLOCATED_STATUS_CODE != '3'",
                DateHelper.GetMonthStart("yyyy-MM-dd HH:mm:ss"),
                DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"))
        };

        protected override void ProcessResult(List<XmlNode> result)
        {
            // The code reads result[0] as the first query and result[1] as the second. A missing
            // Total falls back to "0". Example: 12000 and -3000 give 9000, and 12000 with no
            // second total gives 12000.
            this.Value = this.StringToDouble(result[0].Attributes["Total"]?.Value ?? "0") - Math.Abs(this.StringToDouble(result[1].Attributes["Total"]?.Value ?? "0"));
        }
    }
}
