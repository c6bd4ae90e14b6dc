/*
 * Averages the Amount of won Opportunity records that closed in the current month. The window is
 * applied to CloseDate, and the count and total become the element's value through
 * ValueHelper.CalculateAverage.
 */
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;

namespace Quaberia.Dashboards.Salesforce.DashboardElements
{
	[DashboardElementModule("Won Opportunity")]
	[DashboardElementName("Average MTD")]
    public class WonOpportunityAverageMtdDashboardElement : BaseSoqlDashboardElement
    {
        [XmlIgnore]
        protected override string Query
        {
            get
            {
                // The date-only bounds are inclusive at the month start and exclusive at the month
                // end. Both IsWon and IsClosed must be true.
                return string.Format("SELECT COUNT(Id) recordCount, SUM(Amount) recordTotal FROM Opportunity WHERE IsWon = true AND IsClosed = true AND CloseDate >= {0} AND CloseDate < {1}",
                    DateHelper.GetMonthStart("yyyy-MM-dd"),
                    DateHelper.GetMonthEnd("yyyy-MM-dd"));
            }
        }

		protected override void ProcessResult(XmlNode result, XmlNamespaceManager nsMgr)
		{
            // Argument order: the summed Amount, then the record count.
            Value = ValueHelper.CalculateAverage(GetElementValue(result, "recordTotal", nsMgr), GetElementValue(result, "recordCount", nsMgr));
		}
    }
}
