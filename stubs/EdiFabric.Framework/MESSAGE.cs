// Stand-in for EdiFabric's functional groups and messages (EdiFabric.Framework, which no registry
// serves). A group holds its optional UNG/UNE and its messages; a message is kept as one element,
// M_<message type> (M_ORDERS, M_DESADV, ...), whose S elements are its segments from UNH to UNT, and
// is read into a message class whose S_<tag> properties hold the segment's D_<code>_<position> values.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using EdiFabric.Framework.Entities;

namespace EdiFabric.Framework.InterchangeEnvelopes.Edifact
{
    public class GROUP
    {
        public Segment UNG { get; set; }

        public List<MESSAGE> MESSAGES { get; set; } = new List<MESSAGE>();

        public Segment UNE { get; set; }
    }

    public class MESSAGE : IXmlSerializable
    {
        private static readonly XNamespace Ns = INTERCHANGE.Namespace;

        public MESSAGE()
        {
        }

        internal MESSAGE(List<Segment> segments)
        {
            Item = new XElement(Ns + ("M_" + segments[0].Value(2)), segments.Select(s =>
                new XElement(Ns + "S", new XAttribute("Tag", s.Tag), s.Elements.Select(e => new XElement(Ns + "E", e.Components.Select(c => new XElement(Ns + "C", c)))))));
        }

        /// <summary>The message as its M_&lt;message type&gt; element.</summary>
        public XElement Item { get; set; }

        /// <summary>The message class that DeserializeItem reads the message into.</summary>
        public MessageContext Context { get; set; }

        /// <summary>The segments of the message, UNH to UNT.</summary>
        internal List<Segment> Segments => Item == null ? new List<Segment>() : Item.Elements(Ns + "S").Select(s => new Segment
        {
            Tag = (string)s.Attribute("Tag"),
            Elements = s.Elements(Ns + "E").Select(e => new DataElement { Components = e.Elements(Ns + "C").Select(c => c.Value).ToList() }).ToList()
        }).ToList();

        /// <summary>
        /// Reads the message into the class of its context: each S_&lt;tag&gt; property gets the first
        /// segment of that tag, and each of its D_&lt;code&gt;_&lt;n&gt; properties the n-th data element.
        /// </summary>
        public T DeserializeItem<T>()
        {
            if (Context == null || !typeof(T).IsAssignableFrom(Context.Type))
                throw new InvalidOperationException($"The message context does not name the message class {typeof(T).Name}.");
            if (Item == null || Item.Name.LocalName != Context.Type.Name)
                throw new InvalidDataException($"The message is not a {Context.Type.Name}.");

            var segments = Segments;
            var item = Activator.CreateInstance(Context.Type);
            foreach (var property in Context.Type.GetProperties().Where(p => p.Name.StartsWith("S_")))
            {
                var segment = segments.FirstOrDefault(s => "S_" + s.Tag == property.Name);
                if (segment == null) continue;
                var value = Activator.CreateInstance(property.PropertyType);
                foreach (var element in property.PropertyType.GetProperties().Where(p => p.Name.StartsWith("D_")))
                {
                    element.SetValue(value, segment.Value(int.Parse(element.Name.Substring(element.Name.LastIndexOf('_') + 1))));
                }
                property.SetValue(item, value);
            }
            return (T)item;
        }

        public XmlSchema GetSchema() => null;

        public void ReadXml(XmlReader reader)
        {
            Item = ((XElement)XNode.ReadFrom(reader)).Elements().FirstOrDefault();
        }

        public void WriteXml(XmlWriter writer)
        {
            Item?.WriteTo(writer);
        }
    }
}
