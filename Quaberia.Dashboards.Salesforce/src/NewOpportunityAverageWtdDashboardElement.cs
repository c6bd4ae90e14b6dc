/*
 * Averages the Amount of Opportunity records created in the current week. The summed Amount and
 * the record count from one aggregate query become the element's value through
 * ValueHelper.CalculateAverage.
 */
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;

namespace Quaberia.Dashboards.Salesforce.DashboardElements
{
	[DashboardElementModule("New Opportunity")]
	[DashboardElementName("Average WTD")]
    public class NewOpportunityAverageWtdDashboardElement : BaseSoqlDashboardElement
    {
        [XmlIgnore]
        protected override string Query
        {
            get
            {
                // The week bounds are unquoted SOQL datetime literals with an offset, and the
                // lower bound is inclusive while the upper bound is exclusive.
                return string.Format("SELECT COUNT(Id) recordCount, SUM(Amount) recordTotal FROM Opportunity WHERE CreatedDate >= {0} AND CreatedDate < {1}",
                    DateHelper.GetWeekStart("yyyy-MM-ddTHH:mm:ss.fffzzz"),
                    DateHelper.GetWeekEnd("yyyy-MM-ddTHH:mm:ss.fffzzz"));
            }
        }

		protected override void ProcessResult(XmlNode result, XmlNamespaceManager nsMgr)
		{
            // The total is passed before the count, for example 5000 and 4 for four records.
            Value = ValueHelper.CalculateAverage(GetElementValue(result, "recordTotal", nsMgr), GetElementValue(result, "recordCount", nsMgr));
		}
    }
}
