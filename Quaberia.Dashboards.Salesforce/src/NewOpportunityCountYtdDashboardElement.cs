/*
 * Counts Opportunity records created in the current year window and stores that count as the
 * element's value. The window is anchored on the start month held in the parent dashboard's
 * settings.
 */
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;

namespace Quaberia.Dashboards.Salesforce.DashboardElements
{
	[DashboardElementModule("New Opportunity")]
	[DashboardElementName("Count YTD")]
    public class NewOpportunityCountYtdDashboardElement : BaseSoqlDashboardElement
    {
        [XmlIgnore]
        protected override string Query
        {
            get
            {
                // Reading Query requires Parent and its DashboardSettings to be present. The
                // window runs from the year start, inclusive, to the year end, exclusive.
                return string.Format("SELECT COUNT(Id) recordCount, SUM(Amount) recordTotal FROM Opportunity WHERE CreatedDate >= {0} AND CreatedDate < {1}",
                    DateHelper.GetYearStart(Parent.DashboardSettings.YearStartMonth, "yyyy-MM-ddTHH:mm:ss.fffzzz"),
                    DateHelper.GetYearEnd(Parent.DashboardSettings.YearStartMonth, "yyyy-MM-ddTHH:mm:ss.fffzzz"));
            }
        }

		protected override void ProcessResult(XmlNode result, XmlNamespaceManager nsMgr)
		{
            // Only recordCount is taken from the result.
            Value = GetElementValue(result, "recordCount", nsMgr);
		}
    }
}
