/*
 * Counts Lead records that are not deleted and were created inside the current year window, whose
 * start month comes from the parent dashboard's settings, and stores that count as the element's
 * value.
 */
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;

namespace Quaberia.Dashboards.Salesforce.DashboardElements
{
	[DashboardElementModule("New Lead")]
	[DashboardElementName("Count YTD")]
	public class NewLeadCountYtdDashboardElement : BaseSoqlDashboardElement
	{
        [XmlIgnore]
        protected override string Query
		{
			get
			{
                // Each bound is inserted unquoted as a SOQL datetime literal with a UTC offset,
                // and the upper bound is exclusive, so a record created exactly at year end falls
                // outside.
                return string.Format("SELECT COUNT(Id) recordCount FROM Lead WHERE IsDeleted = false AND CreatedDate >= {0} AND CreatedDate < {1}",
                    DateHelper.GetYearStart(Parent.DashboardSettings.YearStartMonth, "yyyy-MM-ddTHH:mm:ss.fffzzz"),
                    DateHelper.GetYearEnd(Parent.DashboardSettings.YearStartMonth, "yyyy-MM-ddTHH:mm:ss.fffzzz"));
			}
		}

		protected override void ProcessResult(XmlNode result, XmlNamespaceManager nsMgr)
		{
            // The name looked up must match the recordCount alias in the query.
            Value = GetElementValue(result, "recordCount", nsMgr);
		}
	}
}
