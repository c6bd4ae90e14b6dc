/*
 * Computes a month-to-date net invoice figure from two queries over INVOICE, both bounded by the
 * start of the current month and the current moment. The first query sums INVOICE_NET for type
 * codes 0, 1 and 2, and the second sums it for codes 3 and 4. ProcessResult subtracts the
 * magnitude of the second sum from the first.
 */
namespace Quaberia.Dashboards.Sage50.DashboardElements
{
    using System;
    using System.Collections.Generic;
    using System.Xml;

    using Quaberia.Dashboards.Core.Attributes;
    using Quaberia.Dashboards.Core.Helpers;

    /// <summary>
    /// Queries builds new strings on every read, so the month start and the current time are taken
    /// when the list is read, not when the element is created.
    /// </summary>
    [DashboardElementModule("Invoice"), DashboardElementName("Total MTD")]
    public class InvoiceTotalMtdDashboardElement : MultiQueryDashboardElement
    {
        /// <summary>
        /// The queries.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        protected override List<string> Queries => new List<string>
        {
            string.Format(
                @"SELECT Sum(INVOICE.INVOICE_NET) AS Total, Count(INVOICE.INVOICE_NUMBER) AS Count
                FROM INVOICE
                WHERE INVOICE.INVOICE_DATE >= '{0}' AND INVOICE.INVOICE_DATE <= '{1}' AND INVOICE.INVOICE_TYPE_CODE IN (0, 1, 2)",
                DateHelper.GetMonthStart("yyyy-MM-dd HH:mm:ss"),
                DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")),
            string.Format(
                @"SELECT Sum(INVOICE.INVOICE_NET) AS Total, Count(INVOICE.INVOICE_NUMBER) AS Count
                FROM INVOICE
                WHERE INVOICE.INVOICE_DATE >= '{0}' AND INVOICE.INVOICE_DATE <= '{1}' AND INVOICE.INVOICE_TYPE_CODE IN (3, 4)",
                DateHelper.GetMonthStart("yyyy-MM-dd HH:mm:ss"),
                DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"))
        };

        protected override void ProcessResult(List<XmlNode> result)
        {
            // result[0] is read as the first query's row and result[1] as the second's, so the
            // order in Queries matters. A missing Total falls back to "0". Example: 1500 and -200
            // give 1500 - 200 = 1300; 1500 and 200 give the same 1300.
            this.Value = this.StringToDouble(result[0].Attributes["Total"]?.Value ?? "0") - Math.Abs(this.StringToDouble(result[1].Attributes["Total"]?.Value ?? "0"));
        }
    }
}
