/*
 * Counts undeleted Account rows created from the DateHelper.GetWeekStart value up to the instant
 * the query text is built, and stores that count as the element's value.
 */
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Quaberia.Dashboards.Salesforce.DashboardElements
{
	[DashboardElementModule("Account")]
	[DashboardElementName("Count WTD")]
	public class AccountCountWtdDashboardElement : BaseSoqlDashboardElement
	{
        [XmlIgnore]
        protected override string Query
		{
			get
			{
                // Bounds are written unquoted with a signed hours:minutes offset, the form SOQL
                // accepts for dateTime literals.
                return string.Format("SELECT COUNT(Id) recordCount FROM Account WHERE IsDeleted = false AND CreatedDate >= {0} AND CreatedDate < {1}", DateHelper.GetWeekStart("yyyy-MM-ddTHH:mm:ss.fffzzz"), DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.fffzzz", System.Globalization.CultureInfo.InvariantCulture));
			}
		}

		protected override void ProcessResult(XmlNode result, XmlNamespaceManager nsMgr)
		{
			this.Value = this.GetElementValue(result, "recordCount", nsMgr);
		}
	}
}
