/*
 * Sums the Amount of Opportunity records created in the current week and stores that total as the
 * element's value, using the same aggregate query as the matching count element.
 */
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;

namespace Quaberia.Dashboards.Salesforce.DashboardElements
{
	[DashboardElementModule("New Opportunity")]
	[DashboardElementName("Total WTD")]
    public class NewOpportunityTotalWtdDashboardElement : BaseSoqlDashboardElement
    {
        [XmlIgnore]
        protected override string Query
        {
            get
            {
                // The bounds are half-open, and each is inserted as an unquoted SOQL datetime
                // literal with an offset.
                return string.Format("SELECT COUNT(Id) recordCount, SUM(Amount) recordTotal FROM Opportunity WHERE CreatedDate >= {0} AND CreatedDate < {1}",
                    DateHelper.GetWeekStart("yyyy-MM-ddTHH:mm:ss.fffzzz"),
                    DateHelper.GetWeekEnd("yyyy-MM-ddTHH:mm:ss.fffzzz"));
            }
        }

		protected override void ProcessResult(XmlNode result, XmlNamespaceManager nsMgr)
		{
            // recordTotal is the alias of SUM(Amount) in the query, so the two names must stay in
            // step.
            Value = GetElementValue(result, "recordTotal", nsMgr);
		}
    }
}
