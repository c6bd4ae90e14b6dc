/*
 * Reports the sales order estimated profit from the start of the configured year up to now as one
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
    [DashboardElementName(Consts.ElementName.ProfitYtd)]
    public class SalesOrderProfitYtdDashboardElement : ScalarQueryDashboardElement
    {
        [XmlIgnore]
        protected override string Query
        {
            get
            {
                return string.Format(
                @"SELECT SUM([SOPOrderProfitAnalysis].[EstimatedProfitValue]) AS Total
                FROM [SOPOrderProfitAnalysis] INNER JOIN [SOPOrderReturn] ON [SOPOrderProfitAnalysis].[SOPOrderReturnID] = [SOPOrderReturn].[SOPOrderReturnID]
                WHERE [SOPOrderReturn].[DocumentDate] >= '{0}' AND [SOPOrderReturn].[DocumentDate] <= '{1}' AND [SOPOrderReturn].[DocumentTypeID] = 0",
                    DateHelper.GetYearStart(Parent.DashboardSettings.YearStartMonth, Consts.DateFormat),
                    DateTime.Now.ToString(Consts.DateFormat));
            }
        }

        protected override void ProcessResult(XmlNode result)
        {
            // Only the Total column feeds Value.
            Value = StringToDouble(result.Attributes["Total"].Value);
        }
    }
}
