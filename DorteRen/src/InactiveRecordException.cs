/*
 * Declares a stateless exception type whose constructors each forward to the matching Exception
 * constructor.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace DorteRen
{
    [Serializable]
    public class InactiveRecordException : Exception
    {
        public InactiveRecordException()
        {
        }

        public InactiveRecordException(string message)
            : base(message)
        {
        }

        public InactiveRecordException(string message, Exception inner)
            : base(message, inner)
        {
        }
        /// <summary>
        /// Pairs with the Serializable attribute; having no fields of its own, it leaves all
        /// restoring to the base.
        /// </summary>
        public InactiveRecordException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }

    }
}
