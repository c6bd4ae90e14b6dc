/*
 * Counts Opportunity records created in today's window that are neither won nor closed, and stores
 * that count as the element's value. Only the count is read from the aggregate row.
 */
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;

namespace Quaberia.Dashboards.Salesforce.DashboardElements
{
	[DashboardElementModule("Opportunity Pipeline")]
	[DashboardElementName("Count DTD")]
    public class OpportunityPipelineCountDtdDashboardElement : BaseSoqlDashboardElement
    {
        [XmlIgnore]
        protected override string Query
        {
            get
            {
                // The two open-state filters and the half-open date range all have to hold.
                return string.Format("SELECT COUNT(Id) recordCount, SUM(Amount) recordTotal FROM Opportunity WHERE IsWon = false AND IsClosed = false AND CreatedDate >= {0} AND CreatedDate < {1}",
                    DateHelper.GetDayStart("yyyy-MM-ddTHH:mm:ss.fffzzz"),
                    DateHelper.GetDayEnd("yyyy-MM-ddTHH:mm:ss.fffzzz"));
            }
        }

		protected override void ProcessResult(XmlNode result, XmlNamespaceManager nsMgr)
		{
            // The name matches the recordCount alias in the query.
            Value = GetElementValue(result, "recordCount", nsMgr);
		}
    }
}
