/*
 * Counts Opportunity records created in the current week and stores that count as the element's
 * value. It reads only the count from the aggregate row the query returns.
 */
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;

namespace Quaberia.Dashboards.Salesforce.DashboardElements
{
	[DashboardElementModule("New Opportunity")]
	[DashboardElementName("Count WTD")]
    public class NewOpportunityCountWtdDashboardElement : BaseSoqlDashboardElement
    {
        [XmlIgnore]
        protected override string Query
        {
            get
            {
                // The week bounds are datetime literals with an offset, and the lower bound is
                // inclusive while the upper bound is exclusive.
                return string.Format("SELECT COUNT(Id) recordCount, SUM(Amount) recordTotal FROM Opportunity WHERE CreatedDate >= {0} AND CreatedDate < {1}",
                    DateHelper.GetWeekStart("yyyy-MM-ddTHH:mm:ss.fffzzz"),
                    DateHelper.GetWeekEnd("yyyy-MM-ddTHH:mm:ss.fffzzz"));
            }
        }

		protected override void ProcessResult(XmlNode result, XmlNamespaceManager nsMgr)
		{
            // The lookup name matches the query's recordCount alias.
            Value = GetElementValue(result, "recordCount", nsMgr);
		}
    }
}
