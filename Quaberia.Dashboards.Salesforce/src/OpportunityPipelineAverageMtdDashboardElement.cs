/*
 * Averages the Amount of open Opportunity records created in the current month. Records that are
 * won or closed are excluded, and the count and total feed ValueHelper.CalculateAverage.
 */
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;

namespace Quaberia.Dashboards.Salesforce.DashboardElements
{
	[DashboardElementModule("Opportunity Pipeline")]
	[DashboardElementName("Average MTD")]
    public class OpportunityPipelineAverageMtdDashboardElement : BaseSoqlDashboardElement
    {
        [XmlIgnore]
        protected override string Query
        {
            get
            {
                // The month start is inclusive and the month end is exclusive. Both are inserted
                // unquoted as SOQL datetime literals.
                return string.Format("SELECT COUNT(Id) recordCount, SUM(Amount) recordTotal FROM Opportunity WHERE IsWon = false AND IsClosed = false AND CreatedDate >= {0} AND CreatedDate < {1}",
                    DateHelper.GetMonthStart("yyyy-MM-ddTHH:mm:ss.fffzzz"),
                    DateHelper.GetMonthEnd("yyyy-MM-ddTHH:mm:ss.fffzzz"));
            }
        }

		protected override void ProcessResult(XmlNode result, XmlNamespaceManager nsMgr)
		{
            // The aliases read here must match recordTotal and recordCount in the query, with the
            // total passed before the count.
            Value = ValueHelper.CalculateAverage(GetElementValue(result, "recordTotal", nsMgr), GetElementValue(result, "recordCount", nsMgr));
		}
    }
}
