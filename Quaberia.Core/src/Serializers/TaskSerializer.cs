/*
 * Lets XmlSerializer round-trip a Task whose runtime type is any subclass. WriteXml records the
 * assembly-qualified runtime type in a 'type' attribute and serializes the object as a child
 * element. ReadXml resolves that attribute back to a Type, checks that it derives from Task,
 * deserializes the child, then runs the optional callback and a version upgrade. Implicit
 * conversions let callers pass a Task and this wrapper interchangeably.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Text.RegularExpressions;

using Quaberia.Core.Interfaces;
using Quaberia.Core.Extensions;

namespace Quaberia.Core.Serializers
{
    public class TaskSerializer : IXmlSerializable
    {

        private Task _data;


        public static implicit operator Task(TaskSerializer o)
        {
            o.Data.GetType();
            return o.Data;
        }

        public static implicit operator TaskSerializer(Task o)
        {
            // A null Task converts to a null wrapper rather than to a wrapper around null.
            if (o != null)
                return new TaskSerializer(o);
            else
                return null;
        }

        public Task Data
        {
            get { return _data; }
            set { _data = value; }
        }


        public TaskSerializer() { }

        public TaskSerializer(Task data)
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
                throw new ArgumentNullException("Unable to Read Xml Data for Abstract Type '" + typeof(Task).Name + "' because no 'type' attribute was specified in the XML.");
            }

            // This overload returns null rather than throwing when the name cannot be resolved,
            // and the check below turns that into an exception.
            Type type = Type.GetType(typeName);
            if (type == null)
            {
                throw new InvalidCastException("Unable to Read Xml Data for Abstract Type '" + typeof(Task).Name + "' because the type specified in the XML was not found.");
            }

            //If type does not inherit Task, then we raise exception since the XmlData is incompatible with the manufactured object
            if (!type.IsSubclassOf(typeof(Task)))
            {
                throw new InvalidCastException("Unable to Read Xml Data for Abstract Type '" + typeof(Task).Name + "' because the Type specified in the XML differs ('" + type.Name + "').");
            }

            try {
                // Steps past the wrapper's start tag so the serializer begins on the child element
                // that WriteXml produced; ReadEndElement at the end closes the same wrapper.
                reader.ReadStartElement();
                XmlSerializer serializer = new XmlSerializer(type);
                Data = (Task)serializer.Deserialize(reader);
                
                if (Data is ITaskDeserializationCallback)
                {
                    ((ITaskDeserializationCallback)Data).OnXmlDeserialization();
                }

                Match match = Regex.Match(typeName, @"\d+\.\d+\.\d+\.\d+");
                if (match.Success)
                {
                    Data.Upgrade(new System.Version(match.Value).TrimVersion());
                }

                reader.ReadEndElement();

            } catch(Exception ex) {

                throw ex;

            }

        }

        public void WriteXml(XmlWriter writer)
        {

            Type type = _data.GetType();
            // The attribute has to be written before serialization emits child content, and the
            // assembly-qualified name carries the version that ReadXml matches.
            writer.WriteAttributeString("type", type.AssemblyQualifiedName);
            XmlSerializer serializer = new XmlSerializer(type);
            serializer.Serialize(writer, _data);

        }

    }

}
