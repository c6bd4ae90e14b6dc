/*
 * Averages quote value over the current month by pooling two queries. One covers SALES_ORDER rows
 * with ORDER_TYPE_CODE 9 and the other covers INVOICE rows with INVOICE_TYPE_CODE 6 or 8. Each
 * query returns a sum and a count from the month start to now, and both are combined before
 * dividing.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;

namespace Quaberia.Dashboards.Sage50.DashboardElements
{
    [DashboardElementModule("Quote")]
    [DashboardElementName("Average MTD")]
    public class QuoteAverageMtdDashboardElement : MultiQueryDashboardElement
    {
        /// <summary>
        /// Index 0 is the SALES_ORDER row and index 1 is the INVOICE row. ProcessResult needs
        /// exactly these two entries.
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
        /// Counts and totals are pooled before dividing, which gives a weighted average. For
        /// example, 2 orders worth 300 and 3 invoices worth 700 pass 1000 and 5 to
        /// CalculateAverage, not the mean of 150 and about 233.
        /// </summary>
        protected override void ProcessResult(List<XmlNode> result)
        {
            // Combine the two
            double totalCount = this.StringToDouble(result[0].Attributes["Count"].Value) + this.StringToDouble(result[1].Attributes["Count"].Value);
            // A Total attribute missing from either row counts as 0, so one empty source still
            // lets the other's total through.
            double totalValue = this.StringToDouble(result[0].Attributes["Total"]?.Value ?? "0") + this.StringToDouble(result[1].Attributes["Total"]?.Value ?? "0");

            // Get the average
            Value = ValueHelper.CalculateAverage(
                totalValue,
                totalCount
            );
        }
    }
}
