/*
 * Shows the average net value of purchase orders dated from the start of the configured financial
 * year up to now. It uses the summed INVOICE_NET and the order count from a single result row.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using WeltaFen.Sage50;
using Quaberia.Core.Connections;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Progress;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;
using Quaberia.Sage.Sage50.Objects;

namespace Quaberia.Dashboards.Sage50.DashboardElements
{
    [DashboardElementModule("Purchase Order")]
    [DashboardElementName("Average YTD")]
    public class PurchaseOrderAverageYtdDashboardElement  : ScalarQueryDashboardElement
    {
        #region Querying

        /// <summary>
        /// The lower bound comes from GetYearStart with the dashboard's YearStartMonth, so changing
        /// that setting moves the start of the range. The upper bound is the current time to the
        /// second.
        /// </summary>
        [XmlIgnore]
        protected override string Query =>
            $@"SELECT Sum(PURCHASE_ORDER.INVOICE_NET) AS Total, Count(PURCHASE_ORDER.ORDER_NUMBER) AS Count
                FROM PURCHASE_ORDER
                WHERE PURCHASE_ORDER.ORDER_DATE >= '{DateHelper.GetYearStart(Parent.DashboardSettings.YearStartMonth)}' AND PURCHASE_ORDER.ORDER_DATE <= '{DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")}'";

        /// <summary>
        /// A missing Total attribute falls back to "0". For example, Total "9000" and Count "12"
        /// pass 9000 and 12 to CalculateAverage.
        /// </summary>
        protected override void ProcessResult(XmlNode result)
        {
            Value = ValueHelper.CalculateAverage(
                StringToDouble(result.Attributes["Total"]?.Value ?? "0"),
                StringToDouble(result.Attributes["Count"].Value)
            );
        }

        #endregion
    }
}
