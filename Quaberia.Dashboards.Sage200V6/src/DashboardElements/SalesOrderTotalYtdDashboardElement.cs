/*
 * Reports the net value of sales orders from the start of the configured year up to now as one
 * number, through the base class query run.
 */
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;
using Quaberia.Dashboards.Core.Objects;
using System.Xml.Serialization;
using System.Xml;
using System;

namespace Quaberia.Dashboards.Sage200V6.DashboardElements
{
    [DashboardElementModule(Consts.Module.SalesOrder)]
    [DashboardElementName(Consts.ElementName.TotalYtd)]
    public class SalesOrderTotalYtdDashboardElement : ScalarQueryDashboardElement
    {
        [XmlIgnore]
        protected override string Query
        {
            get
            {
                return string.Format(
                @"SELECT SUM([SOPOrderReturn].[TotalNetValue]) AS Total, Count([SOPOrderReturn].[SOPOrderReturnID]) AS Count
                FROM [SOPOrderReturn]
                WHERE [SOPOrderReturn].[DocumentDate] >= '{0}' AND [SOPOrderReturn].[DocumentDate] <= '{1}' AND [SOPOrderReturn].[DocumentTypeID] = 0",
                    DateHelper.GetYearStart(Parent.DashboardSettings.YearStartMonth, Consts.DateFormat),
                    DateTime.Now.ToString(Consts.DateFormat));
            }
        }

        protected override void ProcessResult(XmlNode result)
        {
            // Value takes the year-to-date summed TotalNetValue from the first row's Total
            // attribute.
            Value = StringToDouble(result.Attributes["Total"].Value);
        }
    }
}
