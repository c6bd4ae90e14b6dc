/*
 * Declares a serializable exception with no state beyond System.Exception; each constructor
 * forwards its arguments unchanged to the matching base constructor.
 */
using System;
using System.Runtime.Serialization;

namespace DorteRen
{
    [Serializable]
    public class ApiCredentialsNullException : Exception
    {
        public ApiCredentialsNullException()
        {
        }

        public ApiCredentialsNullException(string message)
            : base(message)
        {
        }

        public ApiCredentialsNullException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Rebuilds the message and inner exception from serialized data when a formatter
        /// deserializes the object.
        /// </summary>
        public ApiCredentialsNullException(
            SerializationInfo info,
            StreamingContext context)
            : base(info, context)
        {
        }
    }
}
