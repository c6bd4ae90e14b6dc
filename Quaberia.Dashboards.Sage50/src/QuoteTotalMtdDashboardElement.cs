/*
 * Sums quote value from the start of the current month up to now. It adds the INVOICE_NET total of
 * SALES_ORDER rows with ORDER_TYPE_CODE 9 to that of INVOICE rows with INVOICE_TYPE_CODE 6 or 8.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;

namespace Quaberia.Dashboards.Sage50.DashboardElements
{
    /// <summary>
    /// Only Queries and ProcessResult are defined here, and the query loop and temp file handling
    /// come from MultiQueryDashboardElement.
    /// </summary>
    [DashboardElementModule("Quote")]
    [DashboardElementName("Total MTD")]
    public class QuoteTotalMtdDashboardElement : MultiQueryDashboardElement
    {
        /// <summary>
        /// Both ranges use the month start as an inclusive lower bound. The order of the list,
        /// SALES_ORDER first and INVOICE second, matches the rows ProcessResult reads.
        /// </summary>
        [XmlIgnore]
        protected override List<string> Queries => new List<string>
        {
            $@"SELECT Sum(SALES_ORDER.INVOICE_NET) AS Total, Count(SALES_ORDER.ORDER_NUMBER) AS Count
                FROM SALES_ORDER
                WHERE SALES_ORDER.ORDER_DATE >= '{DateHelper.GetMonthStart()}' AND SALES_ORDER.ORDER_DATE <= '{System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")}' AND SALES_ORDER.ORDER_TYPE_CODE = 9",

            $@"SELECT Sum(INVOICE.INVOICE_NET) AS Total, Count(INVOICE.INVOICE_NUMBER) AS Count
                FROM INVOICE
                WHERE INVOICE.INVOICE_DATE >= '{DateHelper.GetMonthStart()}' AND INVOICE.INVOICE_DATE <= '{System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")}' AND INVOICE.INVOICE_TYPE_CODE IN (6, 8)"
        };

        /// <summary>
        /// The value is the sum of both totals, and a missing Total counts as 0. For example, a
        /// sales order total of 400 and no invoice Total give 400.
        /// </summary>
        protected override void ProcessResult(List<XmlNode> result)
        {
            // Combine the two
            Value = this.StringToDouble(result[0].Attributes["Total"]?.Value ?? "0") + this.StringToDouble(result[1].Attributes["Total"]?.Value ?? "0");
        }
    }
}
