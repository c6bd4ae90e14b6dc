/*
 * Counts undeleted Lead rows created from DateHelper.GetDayStart up to, but excluding,
 * DateHelper.GetDayEnd, and stores the count as the element's value.
 */
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;
using System.Xml;
using System.Xml.Serialization;

namespace Quaberia.Dashboards.Salesforce.DashboardElements
{
	[DashboardElementModule("New Lead")]
	[DashboardElementName("Count DTD")]
    public class NewLeadCountDtdDashboardElement : BaseSoqlDashboardElement
	{
		[XmlIgnore]
		protected override string Query
		{
			get
			{
                // Unlike the Account and Contact elements, both bounds come from DateHelper, in
                // the full offset-bearing pattern.
                return string.Format("SELECT COUNT(Id) recordCount FROM Lead WHERE IsDeleted = false AND CreatedDate >= {0} AND CreatedDate < {1}", DateHelper.GetDayStart("yyyy-MM-ddTHH:mm:ss.fffzzz"), DateHelper.GetDayEnd("yyyy-MM-ddTHH:mm:ss.fffzzz"));
			}
		}

		protected override void ProcessResult(XmlNode result, XmlNamespaceManager nsMgr)
		{
			this.Value = this.GetElementValue(result, "recordCount", nsMgr);
		}
	}
}
