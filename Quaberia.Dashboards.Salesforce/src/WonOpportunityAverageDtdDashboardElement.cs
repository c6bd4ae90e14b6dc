/*
 * Averages the Amount of won Opportunity records whose CloseDate falls on today. It filters on the
 * close date rather than the creation date, and passes the count and total to
 * ValueHelper.CalculateAverage.
 */
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;

namespace Quaberia.Dashboards.Salesforce.DashboardElements
{
    [DashboardElementModule("Won Opportunity")]
	[DashboardElementName("Average DTD")]
    public class WonOpportunityAverageDtdDashboardElement : BaseSoqlDashboardElement
    {
        [XmlIgnore]
        protected override string Query
        {
            get
            {
                // The bounds use a date-only format, yyyy-MM-dd, because CloseDate is compared as
                // a date, while CreatedDate elsewhere takes a full datetime literal.
                return string.Format("SELECT COUNT(Id) recordCount, SUM(Amount) recordTotal FROM Opportunity WHERE IsWon = true AND IsClosed = true AND CloseDate >= {0} AND CloseDate < {1}",
                    DateHelper.GetDayStart("yyyy-MM-dd"),
                    DateHelper.GetDayEnd("yyyy-MM-dd"));
            }
        }

		protected override void ProcessResult(XmlNode result, XmlNamespaceManager nsMgr)
		{
            // The total is passed first and the count second.
            Value = ValueHelper.CalculateAverage(GetElementValue(result, "recordTotal", nsMgr), GetElementValue(result, "recordCount", nsMgr));
		}
    }
}
