/*
 * Sums the Amount of open Opportunity records, neither won nor closed, that were created in the
 * current week, and stores that sum as the element's value. It uses the same query as the pipeline
 * week count.
 */
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;

namespace Quaberia.Dashboards.Salesforce.DashboardElements
{
	[DashboardElementModule("Opportunity Pipeline")]
	[DashboardElementName("Total WTD")]
    public class OpportunityPipelineTotalWtdDashboardElement : BaseSoqlDashboardElement
    {
        [XmlIgnore]
        protected override string Query
        {
            get
            {
                // The week window is half-open, and both open-state filters must hold for a record
                // to be counted in the sum.
                return string.Format("SELECT COUNT(Id) recordCount, SUM(Amount) recordTotal FROM Opportunity WHERE IsWon = false AND IsClosed = false AND CreatedDate >= {0} AND CreatedDate < {1}",
                    DateHelper.GetWeekStart("yyyy-MM-ddTHH:mm:ss.fffzzz"),
                    DateHelper.GetWeekEnd("yyyy-MM-ddTHH:mm:ss.fffzzz"));
            }
        }

		protected override void ProcessResult(XmlNode result, XmlNamespaceManager nsMgr)
		{
            // recordTotal is the alias given to SUM(Amount) in the query.
            Value = GetElementValue(result, "recordTotal", nsMgr);
		}
    }
}
