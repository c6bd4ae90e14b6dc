/*
 * Counts undeleted Lead rows whose ConvertedDate lies from DateHelper.GetMonthStart up to, but
 * excluding, DateHelper.GetMonthEnd, storing the count as the value.
 */
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;
using System.Xml;
using System.Xml.Serialization;

namespace Quaberia.Dashboards.Salesforce.DashboardElements
{
	[DashboardElementModule("Converted Lead")]
	[DashboardElementName("Count MTD")]
    public class ConvertedLeadCountMtdDashboardElement : BaseSoqlDashboardElement
	{
		[XmlIgnore]
		protected override string Query
		{
			get
			{
                // Both bounds use a bare year-month-day pattern with no time part or offset,
                // unlike the CreatedDate-based elements.
                return string.Format("SELECT COUNT(Id) recordCount FROM Lead WHERE IsDeleted = false AND ConvertedDate >= {0} AND ConvertedDate < {1}", DateHelper.GetMonthStart("yyyy-MM-dd"), DateHelper.GetMonthEnd("yyyy-MM-dd"));
			}
		}

		protected override void ProcessResult(XmlNode result, XmlNamespaceManager nsMgr)
		{
			this.Value = this.GetElementValue(result, "recordCount", nsMgr);
		}
	}
}
