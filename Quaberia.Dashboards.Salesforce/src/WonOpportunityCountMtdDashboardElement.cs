/*
 * Counts won Opportunity records that closed in the current month and stores that count as the
 * element's value. The window is applied to CloseDate rather than CreatedDate.
 */
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;

namespace Quaberia.Dashboards.Salesforce.DashboardElements
{
	[DashboardElementModule("Won Opportunity")]
	[DashboardElementName("Count MTD")]
    public class WonOpportunityCountMtdDashboardElement : BaseSoqlDashboardElement
    {
        [XmlIgnore]
        protected override string Query
        {
            get
            {
                // The month bounds are date-only literals, with the start inclusive and the end
                // exclusive.
                return string.Format("SELECT COUNT(Id) recordCount, SUM(Amount) recordTotal FROM Opportunity WHERE IsWon = true AND IsClosed = true AND CloseDate >= {0} AND CloseDate < {1}",
                    DateHelper.GetMonthStart("yyyy-MM-dd"),
                    DateHelper.GetMonthEnd("yyyy-MM-dd"));
            }
        }

		protected override void ProcessResult(XmlNode result, XmlNamespaceManager nsMgr)
		{
            // Only recordCount is read from the result.
            Value = GetElementValue(result, "recordCount", nsMgr);
		}
    }
}
