/*
 * Declares a serializable exception that adds nothing to System.Exception, so it differs from
 * other exceptions only by its type; every constructor defers to the base.
 */
using System;
using System.Runtime.Serialization;

namespace DorteRen
{
    [Serializable]
    public class ApiSecurityException : Exception
    {
        public ApiSecurityException()
        {
        }

        public ApiSecurityException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Keeps the causing exception reachable through InnerException.
        /// </summary>
        public ApiSecurityException(string message, Exception inner)
            : base(message, inner)
        {
        }

        public ApiSecurityException(
            SerializationInfo info,
            StreamingContext context)
            : base(info, context)
        {
        }
    }
}
