/*
 * Averages the Amount of Opportunity records created in the current month. It builds a
 * count-and-sum query over that window and passes both aggregates to ValueHelper.CalculateAverage
 * for the element's value.
 */
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;

namespace Quaberia.Dashboards.Salesforce.DashboardElements
{
	[DashboardElementModule("New Opportunity")]
	[DashboardElementName("Average MTD")]
    public class NewOpportunityAverageMtdDashboardElement : BaseSoqlDashboardElement
    {
        [XmlIgnore]
        protected override string Query
        {
            get
            {
                // The aliases recordCount and recordTotal are the names ProcessResult reads, so
                // renaming one means renaming the other.
                return string.Format("SELECT COUNT(Id) recordCount, SUM(Amount) recordTotal FROM Opportunity WHERE CreatedDate >= {0} AND CreatedDate < {1}",
                    DateHelper.GetMonthStart("yyyy-MM-ddTHH:mm:ss.fffzzz"),
                    DateHelper.GetMonthEnd("yyyy-MM-ddTHH:mm:ss.fffzzz"));
            }
        }

		protected override void ProcessResult(XmlNode result, XmlNamespaceManager nsMgr)
		{
            // The argument order is total, then count.
            Value = ValueHelper.CalculateAverage(GetElementValue(result, "recordTotal", nsMgr), GetElementValue(result, "recordCount", nsMgr));
		}
    }
}
