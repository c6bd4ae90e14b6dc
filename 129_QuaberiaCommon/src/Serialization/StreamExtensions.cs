using System.IO;

namespace Quaberia.Common.Serialization
{
    /// <summary>
    /// Writes an object as XML on a stream, as SerializeStreamHelper does.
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
    }
}
