/*
 * Shows the average net value of purchase orders dated from the start of the current month up to
 * now. The value comes from the summed INVOICE_NET and the order count in a single result row.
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
    [DashboardElementName("Average MTD")]
    public class PurchaseOrderAverageMtdDashboardElement : ScalarQueryDashboardElement
    {
        #region Querying

        /// <summary>
        /// The property is an expression body, so the query text and its "now" upper bound, which
        /// is to the second and inclusive, are rebuilt on every read.
        /// </summary>
        [XmlIgnore]
        protected override string Query =>
            $@"SELECT Sum(PURCHASE_ORDER.INVOICE_NET) AS Total, Count(PURCHASE_ORDER.ORDER_NUMBER) AS Count
                FROM PURCHASE_ORDER
                WHERE PURCHASE_ORDER.ORDER_DATE >= '{DateHelper.GetMonthStart()}' AND PURCHASE_ORDER.ORDER_DATE <= '{DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")}'";

        /// <summary>
        /// A missing Total attribute is read as 0 before averaging, while Count is read as it is.
        /// For example, Total "1500" and Count "3" pass 1500 and 3 to CalculateAverage.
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
