using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Quaberia.Core.Serializers
{
    /// <summary>
    /// Wraps an object of an abstract or base type T so XmlSerializer can store any concrete
    /// subclass; the concrete type's assembly-qualified name travels in a "type" attribute.
    /// </summary>
    public class GenericSerializer<T> : IXmlSerializable where T : class
    {

        private T _data;


        public static implicit operator T(GenericSerializer<T> o)
        {
            return o?.Data;
        }

        public static implicit operator GenericSerializer<T>(T o)
        {
            if (o != null)
                return new GenericSerializer<T>(o);
            else
                return null;
        }

        public T Data
        {
            get { return _data; }
            set { _data = value; }
        }


        public GenericSerializer() { }

        public GenericSerializer(T data)
        {
            _data = data;
        }


        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            string typeName = reader.GetAttribute("type");
            if (typeName == null)
            {
                throw new ArgumentNullException("Unable to Read Xml Data for Abstract Type '" + typeof(T).Name + "' because no 'type' attribute was specified in the XML.");
            }

            Type type = Type.GetType(typeName);
            if (type == null)
            {
                throw new InvalidCastException("Unable to Read Xml Data for Abstract Type '" + typeof(T).Name + "' because the type specified in the XML was not found.");
            }

            // The stored type must be T or derive from it, or the data cannot be handed back as T.
            if (!typeof(T).IsAssignableFrom(type))
            {
                throw new InvalidCastException("Unable to Read Xml Data for Abstract Type '" + typeof(T).Name + "' because the Type specified in the XML differs ('" + type.Name + "').");
            }

            reader.ReadStartElement();
            XmlSerializer serializer = new XmlSerializer(type);
            Data = (T)serializer.Deserialize(reader);
            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            Type type = _data.GetType();
            // Written before the content, because ReadXml reads the attribute before entering the
            // element.
            writer.WriteAttributeString("type", type.AssemblyQualifiedName);
            XmlSerializer serializer = new XmlSerializer(type);
            serializer.Serialize(writer, _data);
        }

    }

}
