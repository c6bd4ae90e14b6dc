/*
 * Reports the sales order estimated profit from the start of the current month up to now as one
 * number. The base class runs Query and passes the first result row to ProcessResult.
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
    [DashboardElementName(Consts.ElementName.ProfitMtd)]
    public class SalesOrderProfitMtdDashboardElement : ScalarQueryDashboardElement
    {
        [XmlIgnore]
        protected override string Query
        {
            get
            {
                // Uses the same text as Consts.Query.SalesOrderProfitQuery; the upper bound is the
                // time the property is read, so each run covers a new window.
                return string.Format(
                @"SELECT SUM([SOPOrderProfitAnalysis].[EstimatedProfitValue]) AS Total
                FROM [SOPOrderProfitAnalysis] INNER JOIN [SOPOrderReturn] ON [SOPOrderProfitAnalysis].[SOPOrderReturnID] = [SOPOrderReturn].[SOPOrderReturnID]
                WHERE [SOPOrderReturn].[DocumentDate] >= '{0}' AND [SOPOrderReturn].[DocumentDate] <= '{1}' AND [SOPOrderReturn].[DocumentTypeID] = 0",
                    DateHelper.GetMonthStart(Consts.DateFormat),
                    DateTime.Now.ToString(Consts.DateFormat));
            }
        }

        protected override void ProcessResult(XmlNode result)
        {
            // Only the Total column is returned; its text is converted with the inherited
            // StringToDouble.
            Value = StringToDouble(result.Attributes["Total"].Value);
        }
    }
}
