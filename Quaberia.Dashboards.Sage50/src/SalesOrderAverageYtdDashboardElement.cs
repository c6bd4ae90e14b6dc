/*
 * Shows the average net value of sales orders from the start of the configured financial year up
 * to now. It counts only rows with ORDER_TYPE_CODE 0, 1 or 2 and ALLOCATED_STATUS_CODE other than
 * '3', and averages the summed INVOICE_NET over the count.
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
    [DashboardElementName("Average YTD")]
    public class SalesOrderAverageYtdDashboardElement  : ScalarQueryDashboardElement
    {
        #region Querying

        /// <summary>
        /// Apart from the year start taken from YearStartMonth, the filters match the month-to-date
        /// sales order query. A change to one usually needs the same change in the other.
        /// </summary>
        [XmlIgnore]
        protected override string Query =>
            $@"SELECT Sum(SALES_ORDER.INVOICE_NET) AS Total, Count(SALES_ORDER.ORDER_NUMBER) AS Count
                FROM SALES_ORDER
                WHERE SALES_ORDER.ORDER_DATE >= '{DateHelper.GetYearStart(Parent.DashboardSettings.YearStartMonth)}' AND SALES_ORDER.ORDER_DATE <= '{DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")}' AND SALES_ORDER.ORDER_TYPE_CODE IN (0, 1, 2) AND ALLOCATED_STATUS_CODE != '3'";

        /// <summary>
        /// Total falls back to "0" when the attribute is absent. For example, Total "36000" and
        /// Count "45" pass 36000 and 45 to CalculateAverage.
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
