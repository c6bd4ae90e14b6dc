/*
 * Declares another field-free exception type; being distinct from Exception lets handlers filter
 * on it by type.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace DorteRen
{
    [Serializable]
    public class InvalidRecordException : Exception
    {
        public InvalidRecordException()
        {
        }

        /// <summary>
        /// The message becomes Exception.Message; a null message yields the default framework text
        /// instead.
        /// </summary>
        public InvalidRecordException(string message)
            : base(message)
        {
        }

        public InvalidRecordException(string message, Exception inner)
            : base(message, inner)
        {
        }
        public InvalidRecordException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }
    }
}
