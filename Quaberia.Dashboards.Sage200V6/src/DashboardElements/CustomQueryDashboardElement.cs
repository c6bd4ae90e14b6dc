/*
 * Lets a user supply their own query for a single dashboard value. The stored query object is
 * turned into text on each read of Query. ProcessResult then takes the first attribute of the
 * returned node as the number, whatever that attribute is named.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Core.Objects;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Sage200V6.UI;

namespace Quaberia.Dashboards.Sage200V6.DashboardElements
{
    [DashboardElementName("Custom Query")]
    [DashboardElementEditor(typeof(CustomQueryDashboardElementEditor))]
    public class CustomQueryDashboardElement : ScalarQueryDashboardElement
    {
        #region Properties

        public QuaberiaObject QueryObj
        {
            get;
            set;
        }

        [XmlIgnore]
        protected override string Query
        {
            get
            {
                // Goes through QuaberiaObject's explicit conversion to string, so whatever text
                // that conversion yields is sent as the query.
                return (string)QueryObj;
            }
        }

        #endregion

        /// <summary>
        /// XmlSerializer builds elements through this parameterless constructor before it sets
        /// public properties, so a stored QueryObj replaces the default set here.
        /// </summary>
        public CustomQueryDashboardElement()
        {
            // Starts with a static-value query object so that Query has something to convert until
            // another object is assigned through the public setter.
            QueryObj = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }

        protected override void ProcessResult(XmlNode result)
        {
            // Column names are not checked: whichever attribute comes first supplies the value,
            // and any further columns of the custom query are ignored.
            if (result.Attributes.Count > 0)
            {
                Value = StringToDouble(result.Attributes[0].Value);
            }
            else
            {
                throw new Exception("The custom query did not return any results.");
            }
        }
    }
}
