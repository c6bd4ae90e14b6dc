/*
 * Counts today's quotes by adding two aggregate counts. One counts SALES_ORDER rows with
 * ORDER_TYPE_CODE 9 and the other counts INVOICE rows with INVOICE_TYPE_CODE 6 or 8, each dated
 * from the start of the day up to now.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;

namespace Quaberia.Dashboards.Sage50.DashboardElements
{
    [DashboardElementModule("Quote")]
    [DashboardElementName("Count DTD")]
    public class QuoteCountDtdDashboardElement : MultiQueryDashboardElement
    {
        /// <summary>
        /// GetDayStart sets the lower bound of both queries, so they always cover the same span.
        /// The results come back with SALES_ORDER first and INVOICE second.
        /// </summary>
        [XmlIgnore]
        protected override List<string> Queries => new List<string>
        {
            $@"SELECT Sum(SALES_ORDER.INVOICE_NET) AS Total, Count(SALES_ORDER.ORDER_NUMBER) AS Count
                FROM SALES_ORDER
                WHERE SALES_ORDER.ORDER_DATE >= '{DateHelper.GetDayStart()}' AND SALES_ORDER.ORDER_DATE <= '{System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")}' AND SALES_ORDER.ORDER_TYPE_CODE = 9",

            $@"SELECT Sum(INVOICE.INVOICE_NET) AS Total, Count(INVOICE.INVOICE_NUMBER) AS Count
                FROM INVOICE
                WHERE INVOICE.INVOICE_DATE >= '{DateHelper.GetDayStart()}' AND INVOICE.INVOICE_DATE <= '{System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")}' AND INVOICE.INVOICE_TYPE_CODE IN (6, 8)"
        };

        /// <summary>
        /// The count is a plain sum of the two counts. For example, 3 matching sales orders and 2
        /// invoices give 5.
        /// </summary>
        protected override void ProcessResult(List<XmlNode> result)
        {
            // Combine the two
            Value = this.StringToDouble(result[0].Attributes["Count"].Value) + this.StringToDouble(result[1].Attributes["Count"].Value);
        }
    }
}
