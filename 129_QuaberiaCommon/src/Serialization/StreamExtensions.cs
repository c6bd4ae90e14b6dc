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
    }
}
