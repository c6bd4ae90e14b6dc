/*
 * Shows how many purchase orders are dated from the start of the current month up to now. It takes
 * the count from a single aggregate result row.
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
    [DashboardElementName("Count MTD")]
    public class PurchaseOrderCountMtdDashboadElement : ScalarQueryDashboardElement
    {
        #region Querying

        /// <summary>
        /// With no GROUP BY, SQL aggregates return exactly one row even when nothing matches, with
        /// Count 0. This keeps the row lookup in the base class from failing on a quiet month.
        /// </summary>
        [XmlIgnore]
        protected override string Query =>
            $@"SELECT Sum(PURCHASE_ORDER.INVOICE_NET) AS Total, Count(PURCHASE_ORDER.ORDER_NUMBER) AS Count
                FROM PURCHASE_ORDER
                WHERE PURCHASE_ORDER.ORDER_DATE >= '{DateHelper.GetMonthStart()}' AND PURCHASE_ORDER.ORDER_DATE <= '{DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")}'";

        /// <summary>
        /// Count is parsed as it is, so "7" sets Value to 7.
        /// </summary>
        protected override void ProcessResult(XmlNode result)
        {
            Value = StringToDouble(result.Attributes["Count"].Value);
        }

        #endregion
    }
}
