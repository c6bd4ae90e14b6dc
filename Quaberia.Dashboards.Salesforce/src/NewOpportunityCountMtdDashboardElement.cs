/*
 * Counts Opportunity records created in the current month and stores the figure as the element's
 * value. It shares its query shape with the matching average element but reads a single aggregate.
 */
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;

namespace Quaberia.Dashboards.Salesforce.DashboardElements
{
	[DashboardElementModule("New Opportunity")]
	[DashboardElementName("Count MTD")]
    public class NewOpportunityCountMtdDashboardElement : BaseSoqlDashboardElement
    {
        [XmlIgnore]
        protected override string Query
        {
            get
            {
                // The month start is inclusive and the month end is exclusive, so a record created
                // exactly at the end is left out.
                return string.Format("SELECT COUNT(Id) recordCount, SUM(Amount) recordTotal FROM Opportunity WHERE CreatedDate >= {0} AND CreatedDate < {1}",
                    DateHelper.GetMonthStart("yyyy-MM-ddTHH:mm:ss.fffzzz"),
                    DateHelper.GetMonthEnd("yyyy-MM-ddTHH:mm:ss.fffzzz"));
            }
        }

		protected override void ProcessResult(XmlNode result, XmlNamespaceManager nsMgr)
		{
            // The name must match the recordCount alias in the query.
            Value = GetElementValue(result, "recordCount", nsMgr);
		}
    }
}
