using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Quaberia.Common.Serialization
{
    /// <summary>
    /// Reads and writes objects as XML on streams, optionally under another root element name or
    /// with extra known types.
    /// </summary>
    public static class SerializeStreamHelper
    {
        public static void Serialize<T>(Stream stream, T value)
        {
            Serialize(stream, value, CreateSerializer(value?.GetType() ?? typeof(T), null, null));
        }

        public static void Serialize<T>(Stream stream, T value, string rootName)
        {
            Serialize(stream, value, CreateSerializer(value?.GetType() ?? typeof(T), rootName, null));
        }

        public static void Serialize<T>(Stream stream, T value, Type[] extraTypes)
        {
            Serialize(stream, value, CreateSerializer(value?.GetType() ?? typeof(T), null, extraTypes));
        }

        public static void Serialize<T>(Stream stream, T value, string rootName = null, Type[] extraTypes = null, XmlAttributeOverrides overrides = null)
        {
            var root = string.IsNullOrEmpty(rootName) ? null : new XmlRootAttribute(rootName);
            Serialize(stream, value, new XmlSerializer(value?.GetType() ?? typeof(T), overrides, extraTypes ?? new Type[0], root, null));
        }

        public static T Deserialize<T>(Stream stream)
        {
            return (T)CreateSerializer(typeof(T), null, null).Deserialize(stream);
        }

        public static T Deserialize<T>(Stream stream, string rootName)
        {
            return (T)CreateSerializer(typeof(T), rootName, null).Deserialize(stream);
        }

        public static T Deserialize<T>(Stream stream, string rootName, Type[] extraTypes)
        {
            return (T)CreateSerializer(typeof(T), rootName, extraTypes).Deserialize(stream);
        }

        /// <summary>
        /// Reads under the root name given, with the extra types, overrides and default namespace;
        /// checkCharacters false lets the XML hold control characters, as the files written with
        /// CheckCharacters false do.
        /// </summary>
        public static T Deserialize<T>(Stream stream, bool checkCharacters, Type[] extraTypes, string rootName, XmlAttributeOverrides overrides, string defaultNamespace)
        {
            var root = string.IsNullOrEmpty(rootName) ? null : new XmlRootAttribute(rootName);
            using (var reader = XmlReader.Create(stream, new XmlReaderSettings { CheckCharacters = checkCharacters, CloseInput = false }))
            {
                return (T)new XmlSerializer(typeof(T), overrides, extraTypes ?? new Type[0], root, defaultNamespace).Deserialize(reader);
            }
        }

        private static void Serialize(Stream stream, object value, XmlSerializer serializer)
        {
            var settings = new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true, CloseOutput = false };
            using (var writer = XmlWriter.Create(stream, settings))
            {
                serializer.Serialize(writer, value);
            }
        }

        private static XmlSerializer CreateSerializer(Type type, string rootName, Type[] extraTypes)
        {
            if (!string.IsNullOrEmpty(rootName))
                return new XmlSerializer(type, null, extraTypes ?? new Type[0], new XmlRootAttribute(rootName), null);
            return extraTypes == null ? new XmlSerializer(type) : new XmlSerializer(type, extraTypes);
        }
    }
}
