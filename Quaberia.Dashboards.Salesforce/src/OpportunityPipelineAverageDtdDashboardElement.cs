/*
 * Averages the Amount of open Opportunity records, neither won nor closed, that were created in
 * today's window. The count and the Amount total pass through ValueHelper.CalculateAverage to give
 * the element's value.
 */
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;

namespace Quaberia.Dashboards.Salesforce.DashboardElements
{
	[DashboardElementModule("Opportunity Pipeline")]
	[DashboardElementName("Average DTD")]
    public class OpportunityPipelineAverageDtdDashboardElement : BaseSoqlDashboardElement
    {
        [XmlIgnore]
        protected override string Query
        {
            get
            {
                // Both IsWon = false and IsClosed = false must hold, so closed-lost records are
                // excluded as well. The date window is half-open.
                return string.Format("SELECT COUNT(Id) recordCount, SUM(Amount) recordTotal FROM Opportunity WHERE IsWon = false AND IsClosed = false AND CreatedDate >= {0} AND CreatedDate < {1}",
                    DateHelper.GetDayStart("yyyy-MM-ddTHH:mm:ss.fffzzz"),
                    DateHelper.GetDayEnd("yyyy-MM-ddTHH:mm:ss.fffzzz"));
            }
        }

		protected override void ProcessResult(XmlNode result, XmlNamespaceManager nsMgr)
		{
            // The total is passed first and the count second, for example 5000 and 4.
            Value = ValueHelper.CalculateAverage(GetElementValue(result, "recordTotal", nsMgr), GetElementValue(result, "recordCount", nsMgr));
		}
    }
}
