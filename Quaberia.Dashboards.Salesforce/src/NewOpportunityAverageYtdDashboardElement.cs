/*
 * Averages the Amount of Opportunity records created in the current year window. That window
 * starts at the month set in the parent dashboard's settings, and the count and total feed
 * ValueHelper.CalculateAverage.
 */
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;

namespace Quaberia.Dashboards.Salesforce.DashboardElements
{
	[DashboardElementModule("New Opportunity")]
	[DashboardElementName("Average YTD")]
    public class NewOpportunityAverageYtdDashboardElement : BaseSoqlDashboardElement
    {
        [XmlIgnore]
        protected override string Query
        {
            get
            {
                // Reading Query dereferences Parent.DashboardSettings, so Parent must be set
                // before the query is built. The upper bound is exclusive.
                return string.Format("SELECT COUNT(Id) recordCount, SUM(Amount) recordTotal FROM Opportunity WHERE CreatedDate >= {0} AND CreatedDate < {1}",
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
