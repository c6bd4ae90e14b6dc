using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.Core.Helpers;
using Quaberia.Core.Objects;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Sage50Us.UI;

namespace Quaberia.Dashboards.Sage50Us.DashboardElements
{
    /// <summary>
    /// Custom Query Dashboard Element.
    /// Represents a dashboard element that displays the results of a custom query.
    /// </summary>
    [DashboardElementName("Custom Query")]
    [DashboardElementEditor(typeof(CustomQueryDashboardElementEditor))]
    public class CustomQueryDashboardElement : ScalarQueryDashboardElement
    {
        /// <summary>
        /// QuaberiaObject containing the query.
        /// </summary>
        public QuaberiaObject CustomQuery { get; set; }

        /// <summary>
        /// Gets the list of query strings used to fetch data for the dashboard element.
        /// </summary>
        [XmlIgnore]
        protected override List<string> Queries
        {
            get
            {
                // The user's query text is taken as it stands and run as the only query; the
                // element shows the single scalar it returns.
                return new List<string>() { QuaberiaObjectHelper.GetObjectValue(CustomQuery, true, true, false) };
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomQueryDashboardElement"/> class.
        /// </summary>
        public CustomQueryDashboardElement()
        {
            // Starts as a string object so the editor has a typed value to fill in before any
            // query is entered.
            CustomQuery = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }
    }
}
