/*
 * Averages quote value from the start of the configured financial year up to now by pooling two
 * queries. One covers SALES_ORDER rows with ORDER_TYPE_CODE 9 and the other covers INVOICE rows
 * with INVOICE_TYPE_CODE 6 or 8. Their sums and counts are added before dividing.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;

namespace Quaberia.Dashboards.Sage50.DashboardElements
{
    [DashboardElementModule("Quote")]
    [DashboardElementName("Average YTD")]
    public class QuoteAverageYtdDashboardElement : MultiQueryDashboardElement
    {
        /// <summary>
        /// Both queries read YearStartMonth from Parent's dashboard settings, so the two ranges
        /// always start together. Index 0 is SALES_ORDER and index 1 is INVOICE.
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
        /// The average is weighted by pooling. For example, 10 orders worth 5000 and 30 invoices
        /// worth 15000 pass 20000 and 40 to CalculateAverage.
        /// </summary>
        protected override void ProcessResult(List<XmlNode> result)
        {
            // Combine the two
            double totalCount = this.StringToDouble(result[0].Attributes["Count"].Value) + this.StringToDouble(result[1].Attributes["Count"].Value);
            // A Total attribute missing from either row is read as 0 before the totals are added.
            double totalValue = this.StringToDouble(result[0].Attributes["Total"]?.Value ?? "0") + this.StringToDouble(result[1].Attributes["Total"]?.Value ?? "0");

            // Get the average
            Value = ValueHelper.CalculateAverage(
                totalValue,
                totalCount
            );
        }
    }
}
