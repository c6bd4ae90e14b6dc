/*
 * Averages the Amount of Opportunity records created in today's window. The query returns a record
 * count and an Amount total, and ValueHelper.CalculateAverage turns those two into the element's
 * value.
 */
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;

namespace Quaberia.Dashboards.Salesforce.DashboardElements
{
	[DashboardElementModule("New Opportunity")]
	[DashboardElementName("Average DTD")]
    public class NewOpportunityAverageDtdDashboardElement : BaseSoqlDashboardElement
    {
        [XmlIgnore]
        protected override string Query
        {
            get
            {
                // The window is half-open, from the day start inclusive to the day end exclusive,
                // and the getter rebuilds it on each read.
                return string.Format("SELECT COUNT(Id) recordCount, SUM(Amount) recordTotal FROM Opportunity WHERE CreatedDate >= {0} AND CreatedDate < {1}",
                    DateHelper.GetDayStart("yyyy-MM-ddTHH:mm:ss.fffzzz"),
                    DateHelper.GetDayEnd("yyyy-MM-ddTHH:mm:ss.fffzzz"));
            }
        }

		protected override void ProcessResult(XmlNode result, XmlNamespaceManager nsMgr)
		{
            // The total goes first and the count second, so 4 records summing 5000 hand over 5000
            // and 4.
            Value = ValueHelper.CalculateAverage(GetElementValue(result, "recordTotal", nsMgr), GetElementValue(result, "recordCount", nsMgr));
		}
    }
}
