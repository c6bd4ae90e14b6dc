/*
 * Averages the Amount of open Opportunity records created in the current year window, which starts
 * at the month in the parent dashboard's settings. The count and total feed
 * ValueHelper.CalculateAverage.
 */
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;

namespace Quaberia.Dashboards.Salesforce.DashboardElements
{
	[DashboardElementModule("Opportunity Pipeline")]
	[DashboardElementName("Average YTD")]
    public class OpportunityPipelineAverageYtdDashboardElement : BaseSoqlDashboardElement
    {
        [XmlIgnore]
        protected override string Query
        {
            get
            {
                // Parent.DashboardSettings must be available whenever Query is read. The year end
                // bound is exclusive.
                return string.Format("SELECT COUNT(Id) recordCount, SUM(Amount) recordTotal FROM Opportunity WHERE IsWon = false AND IsClosed = false AND CreatedDate >= {0} AND CreatedDate < {1}",
                    DateHelper.GetYearStart(Parent.DashboardSettings.YearStartMonth, "yyyy-MM-ddTHH:mm:ss.fffzzz"),
                    DateHelper.GetYearEnd(Parent.DashboardSettings.YearStartMonth, "yyyy-MM-ddTHH:mm:ss.fffzzz"));
            }
        }

		protected override void ProcessResult(XmlNode result, XmlNamespaceManager nsMgr)
		{
            // The total comes first and the count second.
            Value = ValueHelper.CalculateAverage(GetElementValue(result, "recordTotal", nsMgr), GetElementValue(result, "recordCount", nsMgr));
		}
    }
}
