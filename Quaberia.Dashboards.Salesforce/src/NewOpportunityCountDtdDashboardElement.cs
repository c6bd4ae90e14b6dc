/*
 * Counts Opportunity records created in today's window and stores that count as the element's
 * value. The query also returns an Amount total, which this element does not read.
 */
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;

namespace Quaberia.Dashboards.Salesforce.DashboardElements
{
	[DashboardElementModule("New Opportunity")]
	[DashboardElementName("Count DTD")]
    public class NewOpportunityCountDtdDashboardElement : BaseSoqlDashboardElement
    {
        [XmlIgnore]
        protected override string Query
        {
            get
            {
                // The day bounds form a half-open range and are inserted unquoted as SOQL datetime
                // literals.
                return string.Format("SELECT COUNT(Id) recordCount, SUM(Amount) recordTotal FROM Opportunity WHERE CreatedDate >= {0} AND CreatedDate < {1}",
                    DateHelper.GetDayStart("yyyy-MM-ddTHH:mm:ss.fffzzz"),
                    DateHelper.GetDayEnd("yyyy-MM-ddTHH:mm:ss.fffzzz"));
            }
        }

		protected override void ProcessResult(XmlNode result, XmlNamespaceManager nsMgr)
		{
            // Only the recordCount alias is read from the aggregate row.
            Value = GetElementValue(result, "recordCount", nsMgr);
		}
    }
}
