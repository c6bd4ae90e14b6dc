/*
 * Counts quotes from the start of the configured financial year up to now. It adds the SALES_ORDER
 * count (ORDER_TYPE_CODE 9) to the INVOICE count (INVOICE_TYPE_CODE 6 or 8) from two aggregate
 * queries.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;

namespace Quaberia.Dashboards.Sage50.DashboardElements
{
    [DashboardElementModule("Quote")]
    [DashboardElementName("Count YTD")]
    public class QuoteCountYtdDashboardElement : MultiQueryDashboardElement
    {
        /// <summary>
        /// The year start depends on YearStartMonth in Parent's dashboard settings, so that setting
        /// shifts both ranges at once. Index 0 is SALES_ORDER and index 1 is INVOICE.
        /// </summary>
        [XmlIgnore]
        protected override List<string> Queries => new List<string>
        {
            $@"SELECT Sum(SALES_ORDER.INVOICE_NET) AS Total, Count(SALES_ORDER.ORDER_NUMBER) AS Count
                FROM SALES_ORDER
                WHERE SALES_ORDER.ORDER_DATE >= '{DateHelper.GetYearStart(Parent.DashboardSettings.YearStartMonth)}' AND SALES_ORDER.ORDER_DATE <= '{System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")}' AND SALES_ORDER.ORDER_TYPE_CODE = 9",

            $@"SELECT Sum(INVOICE.INVOICE_NET) AS Total, Count(INVOICE.INVOICE_NUMBER) AS Count
                FROM INVOICE
                WHERE INVOICE.INVOICE_DATE >= '{DateHelper.GetYearStart(Parent.DashboardSettings.YearStartMonth)}' AND INVOICE.INVOICE_DATE <= '{System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")}' AND INVOICE.INVOICE_TYPE_CODE IN (6, 8)"
        };

        /// <summary>
        /// The value is the sum of both counts. For example, 140 sales orders and 60 invoices give
        /// 200, and the Total columns are not read.
        /// </summary>
        protected override void ProcessResult(List<XmlNode> result)
        {
            // Combine the two
            Value = this.StringToDouble(result[0].Attributes["Count"].Value) + this.StringToDouble(result[1].Attributes["Count"].Value);
        }
    }
}
