/*
 * Converts between strings and streams, using UTF-8 unless an encoding is given. It chains the two
 * conversions to rewrite a stream's text through a caller-supplied function.
 */
using System;
using System.IO;
using System.Text;

namespace Lorletor.Extensions
{
    public static class StreamExtensions
    {
        public static string ConvertToString(this Stream stream)
        {
            return stream.ConvertToString(Encoding.UTF8);
        }
        public static string ConvertToString(this Stream stream, Encoding encoding)
        {
            // Reads from the stream's current position to its end. The reader is not disposed
            // here, so the stream stays open for the caller.
            return new StreamReader(stream, encoding).ReadToEnd();
        }

        public static Stream ConvertToStream(this string text)
        {
            return text.ConvertToStream(Encoding.UTF8);
        }
        public static Stream ConvertToStream(this string text, Encoding encoding)
        {
            var bytes = encoding.GetBytes(text);
            return new MemoryStream(bytes);
        }

        /// <summary>
        /// Decoding and re-encoding both use UTF-8, whatever the input's actual encoding. The
        /// result is a new MemoryStream positioned at zero.
        /// </summary>
        public static Stream TransformTextStreamWith(this Stream input, Func<string, string> textTransformFunction)
        {
            var content = input.ConvertToString();
            var newContent = textTransformFunction.Invoke(content);
            return newContent.ConvertToStream();
        }
    }
}
