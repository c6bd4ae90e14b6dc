/*
 * Counts open Opportunity records, neither won nor closed, that were created in the current month,
 * and stores that count as the element's value. The query's total column is not read.
 */
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;

namespace Quaberia.Dashboards.Salesforce.DashboardElements
{
	[DashboardElementModule("Opportunity Pipeline")]
	[DashboardElementName("Count MTD")]
    public class OpportunityPipelineCountMtdDashboardElement : BaseSoqlDashboardElement
    {
        [XmlIgnore]
        protected override string Query
        {
            get
            {
                // The month start is inclusive and the month end is exclusive, and both are
                // inserted unquoted as datetime literals.
                return string.Format("SELECT COUNT(Id) recordCount, SUM(Amount) recordTotal FROM Opportunity WHERE IsWon = false AND IsClosed = false AND CreatedDate >= {0} AND CreatedDate < {1}",
                    DateHelper.GetMonthStart("yyyy-MM-ddTHH:mm:ss.fffzzz"),
                    DateHelper.GetMonthEnd("yyyy-MM-ddTHH:mm:ss.fffzzz"));
            }
        }

		protected override void ProcessResult(XmlNode result, XmlNamespaceManager nsMgr)
		{
            // The name must stay in step with the recordCount alias.
            Value = GetElementValue(result, "recordCount", nsMgr);
		}
    }
}
