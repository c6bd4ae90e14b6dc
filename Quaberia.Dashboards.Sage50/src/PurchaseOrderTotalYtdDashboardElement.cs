/*
 * Reports the net total of purchase orders dated from the start of the configured financial year
 * up to the current time, by supplying one summing query and reading the Total from its single
 * row.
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
    /// <summary>
    /// Net total of purchase orders since the start of the configured financial year.
    /// </summary>
    [DashboardElementModule("Purchase Order")]
    [DashboardElementName("Total YTD")]
    public class PurchaseOrderTotalYtdDashboardElement : ScalarQueryDashboardElement
    {
        #region Querying

        /// <summary>
        /// The lower bound depends on Parent.DashboardSettings.YearStartMonth, so Parent must be
        /// set before Query is read; both bounds are inclusive, and the upper one is the local time
        /// to the second.
        /// </summary>
        [XmlIgnore]
        protected override string Query =>
            $@"SELECT Sum(PURCHASE_ORDER.INVOICE_NET) AS Total, Count(PURCHASE_ORDER.ORDER_NUMBER) AS Count
                FROM PURCHASE_ORDER
                WHERE PURCHASE_ORDER.ORDER_DATE >= '{DateHelper.GetYearStart(Parent.DashboardSettings.YearStartMonth)}' AND PURCHASE_ORDER.ORDER_DATE <= '{DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")}'";

        /// <summary>
        /// If the row carries no Total attribute, "0" is parsed instead, so the value becomes 0.
        /// </summary>
        protected override void ProcessResult(XmlNode result)
        {
            // Only Total is read; Count is returned but ignored.
            Value = StringToDouble(result.Attributes["Total"]?.Value ?? "0");
        }

        #endregion
    }
}
