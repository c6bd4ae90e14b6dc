/*
 * Counts all Account rows whose IsDeleted is false, with no date filter, and hands the aliased
 * recordCount column back as the element's numeric value through the shared SOQL runner in
 * BaseSoqlDashboardElement.
 */
using Quaberia.Dashboards.Core.Attributes;
using System.Xml;
using System.Xml.Serialization;

namespace Quaberia.Dashboards.Salesforce.DashboardElements
{
	[DashboardElementModule("Account")]
    [DashboardElementName("Count")]
    public class AccountCountDashboardElement : BaseSoqlDashboardElement
	{
		[XmlIgnore]
		protected override string Query
		{
			get
			{
				return "SELECT COUNT(Id) recordCount FROM Account WHERE IsDeleted = false";
			}
		}

		protected override void ProcessResult(XmlNode result, XmlNamespaceManager nsMgr)
		{
			this.Value = this.GetElementValue(result, "recordCount", nsMgr);
		}
	}
}
