/*
 * Counts undeleted Contact rows created from the DateHelper.GetYearStart value for the dashboard's
 * YearStartMonth up to the instant the query is built, storing that count as the element's value.
 */
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Quaberia.Dashboards.Salesforce.DashboardElements
{
	[DashboardElementModule("Contact")]
	[DashboardElementName("Count YTD")]
    public class ContactCountYtdDashboardElement : BaseSoqlDashboardElement
	{
        [XmlIgnore]
        protected override string Query
		{
			get
			{
                // Parent and its DashboardSettings must be set before Query is read, or building
                // the string throws.
                return string.Format("SELECT COUNT(Id) recordCount FROM Contact WHERE IsDeleted = false AND CreatedDate >= {0} AND CreatedDate < {1}", DateHelper.GetYearStart(this.Parent.DashboardSettings.YearStartMonth, "yyyy-MM-ddTHH:mm:ss.fffzzz"), DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.fffzzz", System.Globalization.CultureInfo.InvariantCulture));
			}
		}

		protected override void ProcessResult(XmlNode result, XmlNamespaceManager nsMgr)
		{
			this.Value = this.GetElementValue(result, "recordCount", nsMgr);
		}
	}
}
