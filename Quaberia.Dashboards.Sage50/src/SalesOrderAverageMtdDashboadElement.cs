/*
 * Shows the average net value of sales orders dated from the start of the current month up to now.
 * It counts only rows with ORDER_TYPE_CODE 0, 1 or 2 and ALLOCATED_STATUS_CODE other than '3', and
 * uses the sum and count from a single result row.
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
    [DashboardElementModule("Sales Order")]
    [DashboardElementName("Average MTD")]
    public class SalesOrderAverageMtdDashboadElement : ScalarQueryDashboardElement
    {
        #region Querying

        /// <summary>
        /// The type and status filters apply to both Sum and Count, so excluded orders affect
        /// neither side of the average.
        /// </summary>
        [XmlIgnore]
        protected override string Query =>
            $@"SELECT Sum(SALES_ORDER.INVOICE_NET) AS Total, Count(SALES_ORDER.ORDER_NUMBER) AS Count
                FROM SALES_ORDER
                WHERE SALES_ORDER.ORDER_DATE >= '{DateHelper.GetMonthStart()}' AND SALES_ORDER.ORDER_DATE <= '{DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")}' AND SALES_ORDER.ORDER_TYPE_CODE IN (0, 1, 2) AND ALLOCATED_STATUS_CODE != '3'";

        /// <summary>
        /// A missing Total attribute is read as 0. For example, Total "2400" and Count "8" pass
        /// 2400 and 8 to CalculateAverage.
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
