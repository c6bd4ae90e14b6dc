using System.Xml.Serialization;

namespace Quaberia.Dashboards.Common.Models
{
    /// <summary>
    /// One tile of a page: its title and its computed data.
    /// </summary>
    public class DashboardPageElement
    {
        public string Title { get; set; }

        public ElementData Data { get; set; }
    }

    /// <summary>
    /// The computed value of a tile.
    /// </summary>
    [XmlInclude(typeof(NumericElementData))]
    [XmlInclude(typeof(StringElementData))]
    public abstract class ElementData
    {
    }

    public class NumericElementData : ElementData
    {
        public double RawValue { get; set; }

        public string FormattedValue { get; set; }

        public double? Target { get; set; }

        public int? TargetPercentage { get; set; }
    }

    public class StringElementData : ElementData
    {
        public string Value { get; set; }
    }
}
