/*
 * Reports the net value of sales orders dated from the start of the current month up to now as one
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
    [DashboardElementName(Consts.ElementName.TotalMtd)]
    public class SalesOrderTotalMtdDashboardElement : ScalarQueryDashboardElement
    {
        [XmlIgnore]
        protected override string Query
        {
            get
            {
                // Matches Consts.Query.SalesOrderQuery; both bounds use Consts.DateFormat and are
                // inclusive, and the upper bound is the current time.
                return string.Format(
                @"SELECT SUM([SOPOrderReturn].[TotalNetValue]) AS Total, Count([SOPOrderReturn].[SOPOrderReturnID]) AS Count
                FROM [SOPOrderReturn]
                WHERE [SOPOrderReturn].[DocumentDate] >= '{0}' AND [SOPOrderReturn].[DocumentDate] <= '{1}' AND [SOPOrderReturn].[DocumentTypeID] = 0",
                    DateHelper.GetMonthStart(Consts.DateFormat),
                    DateTime.Now.ToString(Consts.DateFormat));
            }
        }

        protected override void ProcessResult(XmlNode result)
        {
            // Count is selected but unused here; only Total becomes Value.
            Value = StringToDouble(result.Attributes["Total"].Value);
        }
    }
}
