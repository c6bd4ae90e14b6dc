/*
 * Declares a catchable exception type that adds no state; each constructor forwards its arguments
 * unchanged to Exception.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace DorteRen
{
    [Serializable]
    public class ContactCompanyMismatchException : Exception
    {
        public ContactCompanyMismatchException()
        {
        }

        public ContactCompanyMismatchException(string message)
            : base(message)
        {
        }

        public ContactCompanyMismatchException(string message, Exception inner)
            : base(message, inner)
        {
        }


        /// <summary>
        /// Called during deserialization; the base call restores the message and inner exception
        /// from the stored data.
        /// </summary>
        public ContactCompanyMismatchException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
