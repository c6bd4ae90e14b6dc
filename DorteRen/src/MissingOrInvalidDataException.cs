/*
 * An Exception subclass that adds no fields or behaviour of its own: each constructor passes its
 * arguments unchanged to the matching base constructor.
 */
namespace DorteRen
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    public class MissingOrInvalidDataException : Exception
    {
        public MissingOrInvalidDataException()
        {
        }

        public MissingOrInvalidDataException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Stores inner as InnerException, so the original error and its stack trace stay reachable
        /// after wrapping.
        /// </summary>
        public MissingOrInvalidDataException(string message, Exception inner)
            : base(message, inner)
        {
        }

        // This constructor is needed for serialization.
        public MissingOrInvalidDataException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
