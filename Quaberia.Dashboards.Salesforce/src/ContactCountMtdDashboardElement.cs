/*
 * Counts undeleted Contact rows created from the DateHelper.GetMonthStart value up to the instant
 * the query text is built, and stores that count as the element's value.
 */
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Quaberia.Dashboards.Salesforce.DashboardElements
{
	[DashboardElementModule("Contact")]
	[DashboardElementName("Count MTD")]
    public class ContactCountMtdDashboardElement : BaseSoqlDashboardElement
	{
        [XmlIgnore]
        protected override string Query
		{
			get
			{
                // The upper bound is recomputed from DateTime.Now on every read of Query, using
                // the invariant culture.
                return string.Format("SELECT COUNT(Id) recordCount FROM Contact WHERE IsDeleted = false AND CreatedDate >= {0} AND CreatedDate < {1}", DateHelper.GetMonthStart("yyyy-MM-ddTHH:mm:ss.fffzzz"), DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.fffzzz", System.Globalization.CultureInfo.InvariantCulture));
			}
		}

		protected override void ProcessResult(XmlNode result, XmlNamespaceManager nsMgr)
		{
			this.Value = this.GetElementValue(result, "recordCount", nsMgr);
		}
	}
}
