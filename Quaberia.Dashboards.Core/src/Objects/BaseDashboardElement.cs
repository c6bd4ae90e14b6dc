/*
 * Base for a dashboard tile: a title, a link to the owning page kept out of the XML, and an
 * abstract calculation with a formatted display value.
 */
using System.Xml.Serialization;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.Dashboards.Core.Objects
{
    public abstract class BaseDashboardElement
    {
        public string Title { get; set; }

        [XmlIgnore]
        public BaseDashboardTask Parent { get; set; }

        public abstract string FormattedValue { get; }

        public abstract ResultCode CalculateValue(Quaberia.Core.Task parentTask, ILog log, bool taskDebugLoggingEnabled);
    }
}
