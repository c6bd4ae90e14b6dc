using System.IO;
using System.Xml.Serialization;

namespace Quaberia.Common.Serialization
{
    /// <summary>
    /// Writes and reads objects as XML on a stream (or a file), as SerializeStreamHelper does.
    /// </summary>
    public static class StreamExtensions
    {
        public static void Serialize<T>(this Stream stream, T value)
        {
            SerializeStreamHelper.Serialize(stream, value);
        }

        /// <summary>
        /// Writes the object as XML on the stream.
        /// </summary>
        public static void Serialize<T>(this T value, Stream stream) where T : class
        {
            SerializeStreamHelper.Serialize(stream, value);
        }

        /// <summary>
        /// Reads an object written as XML from the stream.
        /// </summary>
        public static T Deserialize<T>(this Stream stream)
        {
            return SerializeStreamHelper.Deserialize<T>(stream);
        }

        /// <summary>
        /// Reads an object written as XML under the root element name given from the stream.
        /// </summary>
        public static T Deserialize<T>(this Stream stream, string rootName)
        {
            return SerializeStreamHelper.Deserialize<T>(stream, rootName);
        }

        /// <summary>
        /// Reads an object written as XML from the stream, under the root element name given (null
        /// for the type's own) and with the overrides given.
        /// </summary>
        public static T Deserialize<T>(this Stream stream, string rootName, XmlAttributeOverrides overrides)
        {
            return SerializeStreamHelper.Deserialize<T>(stream, true, null, rootName, overrides, null);
        }

        /// <summary>
        /// Reads an object written as XML from the file at the path; the default (null) when the
        /// file cannot be read as one.
        /// </summary>
        public static T Deserialize<T>(this string path)
        {
            try
            {
                using (var stream = File.OpenRead(path))
                {
                    return SerializeStreamHelper.Deserialize<T>(stream);
                }
            }
            catch (System.Exception)
            {
                return default(T);
            }
        }
    }
}
