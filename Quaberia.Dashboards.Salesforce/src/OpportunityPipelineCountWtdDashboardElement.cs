/*
 * Counts Opportunity records created in the current week that are still open, neither won nor
 * closed, and stores that count as the element's value. It is taken from one aggregate row.
 */
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;

namespace Quaberia.Dashboards.Salesforce.DashboardElements
{
	[DashboardElementModule("Opportunity Pipeline")]
	[DashboardElementName("Count WTD")]
    public class OpportunityPipelineCountWtdDashboardElement : BaseSoqlDashboardElement
    {
        [XmlIgnore]
        protected override string Query
        {
            get
            {
                // The week window is half-open, and records that are won or closed are filtered
                // out before counting.
                return string.Format("SELECT COUNT(Id) recordCount, SUM(Amount) recordTotal FROM Opportunity WHERE IsWon = false AND IsClosed = false AND CreatedDate >= {0} AND CreatedDate < {1}",
                    DateHelper.GetWeekStart("yyyy-MM-ddTHH:mm:ss.fffzzz"),
                    DateHelper.GetWeekEnd("yyyy-MM-ddTHH:mm:ss.fffzzz"));
            }
        }

		protected override void ProcessResult(XmlNode result, XmlNamespaceManager nsMgr)
		{
            // Only recordCount is read.
            Value = GetElementValue(result, "recordCount", nsMgr);
		}
    }
}
