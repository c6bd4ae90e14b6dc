/*
 * Counts undeleted Lead rows whose ConvertedDate lies between the DateHelper year start and year
 * end for the dashboard's YearStartMonth, storing the count as the value.
 */
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;
using System.Xml;
using System.Xml.Serialization;

namespace Quaberia.Dashboards.Salesforce.DashboardElements
{
	[DashboardElementModule("Converted Lead")]
	[DashboardElementName("Count YTD")]
    public class ConvertedLeadCountYtdDashboardElement : BaseSoqlDashboardElement
	{
		[XmlIgnore]
		protected override string Query
		{
			get
			{
                // Both bounds are bare dates; Parent and its DashboardSettings must be set before
                // Query is read, or building the string throws.
                return string.Format("SELECT COUNT(Id) recordCount FROM Lead WHERE IsDeleted = false AND ConvertedDate >= {0} AND ConvertedDate < {1}", DateHelper.GetYearStart(this.Parent.DashboardSettings.YearStartMonth, "yyyy-MM-dd"), DateHelper.GetYearEnd(this.Parent.DashboardSettings.YearStartMonth, "yyyy-MM-dd"));
			}
		}

		protected override void ProcessResult(XmlNode result, XmlNamespaceManager nsMgr)
		{
			this.Value = this.GetElementValue(result, "recordCount", nsMgr);
		}
	}
}
