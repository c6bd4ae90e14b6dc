/*
 * Counts won Opportunity records whose CloseDate is today and stores that count as the element's
 * value. The filter uses the close date and date-only literals.
 */
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;

namespace Quaberia.Dashboards.Salesforce.DashboardElements
{
	[DashboardElementModule("Won Opportunity")]
	[DashboardElementName("Count DTD")]
    public class WonOpportunityCountDtdDashboardElement : BaseSoqlDashboardElement
    {
        [XmlIgnore]
        protected override string Query
        {
            get
            {
                // The range is half-open, from the day start inclusive to the day end exclusive,
                // in yyyy-MM-dd form.
                return string.Format("SELECT COUNT(Id) recordCount, SUM(Amount) recordTotal FROM Opportunity WHERE IsWon = true AND IsClosed = true AND CloseDate >= {0} AND CloseDate < {1}",
                    DateHelper.GetDayStart("yyyy-MM-dd"),
                    DateHelper.GetDayEnd("yyyy-MM-dd"));
            }
        }

		protected override void ProcessResult(XmlNode result, XmlNamespaceManager nsMgr)
		{
            // The name matches the recordCount alias.
            Value = GetElementValue(result, "recordCount", nsMgr);
		}
    }
}
