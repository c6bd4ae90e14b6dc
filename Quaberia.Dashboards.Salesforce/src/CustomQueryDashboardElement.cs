/*
 * Runs a SOQL statement taken from the configurable CustomQuery object instead of a fixed one, and
 * uses the first child element of the first returned record as the numeric value.
 */
using Quaberia.Core.Attributes;
using Quaberia.Core.Helpers;
using Quaberia.Core.Objects;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;
using Quaberia.Dashboards.Core.Interfaces;
using Quaberia.Dashboards.Core.Objects;
using Quaberia.Dashboards.Salesforce.UI;
using Quaberia.SAAS.SalesForce;
using Quaberia.SAAS.SalesForce.Objects;
using System.Xml;
using System.Xml.Serialization;

namespace Quaberia.Dashboards.Salesforce.DashboardElements
{
	[DashboardElementName("Custom Query")]
	[DashboardElementEditor(typeof(CustomQueryDashboardElementEditor))]
    public class CustomQueryDashboardElement : BaseSoqlDashboardElement
	{
		#region Public Properties

		public QuaberiaObject CustomQuery { get; set; }

		#endregion

		#region Constructors

		public CustomQueryDashboardElement()
		{
            // Gives CustomQuery a StaticValue object, so a new element's Query does not read a
            // null holder.
            this.CustomQuery = new QuaberiaObject(QuaberiaObjectType.StaticValue);
		}

		#endregion

		#region Protected Methods & Properties

		[XmlIgnore]
		protected override string Query
		{
			get
			{
                return QuaberiaObjectHelper.GetObjectValue(this.CustomQuery, true, true, false);
			}
		}

		protected override void ProcessResult(XmlNode result, XmlNamespaceManager nsMgr)
		{
			// The *[1] path picks the first child element in document order whatever its name, so
			// the value is read without knowing the query's column alias.
			this.Value = this.GetElementValue(result, "*[1]", nsMgr);
		}

		#endregion
	}
}
