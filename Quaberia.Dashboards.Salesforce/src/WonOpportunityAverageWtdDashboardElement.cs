/*
 * Averages the Amount of won Opportunity records whose CloseDate falls in the current week. It
 * builds the window from date-only bounds and averages the returned total over the count.
 */
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;

namespace Quaberia.Dashboards.Salesforce.DashboardElements
{
    [DashboardElementModule("Won Opportunity")]
	[DashboardElementName("Average WTD")]
    public class WonOpportunityAverageWtdDashboardElement : BaseSoqlDashboardElement
    {
        [XmlIgnore]
        protected override string Query
        {
            get
            {
                // CloseDate is compared with unquoted yyyy-MM-dd literals in a half-open range.
                return string.Format("SELECT COUNT(Id) recordCount, SUM(Amount) recordTotal FROM Opportunity WHERE IsWon = true AND IsClosed = true AND CloseDate >= {0} AND CloseDate < {1}",
                    DateHelper.GetWeekStart("yyyy-MM-dd"),
                    DateHelper.GetWeekEnd("yyyy-MM-dd"));
            }
        }

		protected override void ProcessResult(XmlNode result, XmlNamespaceManager nsMgr)
		{
            // The total goes first and the count second, for example 5000 and 4.
            Value = ValueHelper.CalculateAverage(GetElementValue(result, "recordTotal", nsMgr), GetElementValue(result, "recordCount", nsMgr));
		}
    }
}
