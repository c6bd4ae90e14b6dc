/*
 * Declares a serializable exception type with no extra fields; its four constructors mirror the
 * standard System.Exception set and pass arguments through.
 */
using System;
using System.Runtime.Serialization;

namespace DorteRen
{
    [Serializable]
    public class ApiUrlNullException : Exception
    {
        /// <summary>
        /// With no message given, the base class supplies its default message text.
        /// </summary>
        public ApiUrlNullException()
        {
        }

        public ApiUrlNullException(string message)
            : base(message)
        {
        }

        public ApiUrlNullException(string message, Exception inner)
            : base(message, inner)
        {
        }

        public ApiUrlNullException(
            SerializationInfo info,
            StreamingContext context)
            : base(info, context)
        {
        }
    }
}
