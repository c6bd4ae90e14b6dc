// Stand-in for EdiFabric's segment model (EdiFabric.Framework, which no registry serves): an
// EDIFACT segment as its tag and data elements, each element a list of components.
using System.Collections.Generic;
using System.Xml.Serialization;

namespace EdiFabric.Framework.InterchangeEnvelopes
{
    public class Segment
    {
        [XmlAttribute]
        public string Tag { get; set; }

        [XmlElement("E")]
        public List<DataElement> Elements { get; set; } = new List<DataElement>();

        /// <summary>The first component of the element at the 1-based position, or empty.</summary>
        public string Value(int position, int component = 1)
        {
            var element = position <= Elements.Count ? Elements[position - 1] : null;
            return element != null && component <= element.Components.Count ? element.Components[component - 1] : "";
        }
    }

    public class DataElement
    {
        [XmlElement("C")]
        public List<string> Components { get; set; } = new List<string>();
    }
}
