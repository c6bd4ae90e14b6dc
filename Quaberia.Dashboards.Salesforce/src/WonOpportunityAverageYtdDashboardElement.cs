/*
 * Averages the Amount of won Opportunity records closed in the current year window. The window
 * starts at the month in the parent dashboard's settings and is applied to CloseDate.
 */
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;

namespace Quaberia.Dashboards.Salesforce.DashboardElements
{
	[DashboardElementModule("Won Opportunity")]
	[DashboardElementName("Average YTD")]
    public class WonOpportunityAverageYtdDashboardElement : BaseSoqlDashboardElement
    {
        [XmlIgnore]
        protected override string Query
        {
            get
            {
                // Parent.DashboardSettings must be present when Query is read. The year bounds are
                // date-only, and the end bound is exclusive.
                return string.Format("SELECT COUNT(Id) recordCount, SUM(Amount) recordTotal FROM Opportunity WHERE IsWon = true AND IsClosed = true AND CloseDate >= {0} AND CloseDate < {1}",
                    DateHelper.GetYearStart(Parent.DashboardSettings.YearStartMonth, "yyyy-MM-dd"),
                    DateHelper.GetYearEnd(Parent.DashboardSettings.YearStartMonth, "yyyy-MM-dd"));
            }
        }

		protected override void ProcessResult(XmlNode result, XmlNamespaceManager nsMgr)
		{
            // The total is passed before the count.
            Value = ValueHelper.CalculateAverage(GetElementValue(result, "recordTotal", nsMgr), GetElementValue(result, "recordCount", nsMgr));
		}
    }
}
