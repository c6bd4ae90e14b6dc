/*
 * Counts undeleted Account rows whose CreatedDate lies from the DateHelper.GetDayStart value up to
 * the instant the query text is built, and stores that count as the element's value.
 */
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Quaberia.Dashboards.Salesforce.DashboardElements
{
	[DashboardElementModule("Account")]
	[DashboardElementName("Count DTD")]
    public class AccountCountDtdDashboardElement : BaseSoqlDashboardElement
	{
        [XmlIgnore]
        protected override string Query
		{
			get
			{
                // Both bounds use an offset-bearing pattern and stay unquoted, as SOQL dateTime
                // literals require.
                return string.Format("SELECT COUNT(Id) recordCount FROM Account WHERE IsDeleted = false AND CreatedDate >= {0} AND CreatedDate < {1}", DateHelper.GetDayStart("yyyy-MM-ddTHH:mm:ss.fffzzz"), DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.fffzzz", System.Globalization.CultureInfo.InvariantCulture));
			}
		}

		protected override void ProcessResult(XmlNode result, XmlNamespaceManager nsMgr)
		{
			this.Value = this.GetElementValue(result, "recordCount", nsMgr);
		}
	}
}
