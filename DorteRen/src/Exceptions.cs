/*
 * Declares four serializable exception types, each a plain subclass of Exception with the usual
 * empty, message, message-and-inner and serialization constructors, and no state of its own.
 */
using System;
using System.Runtime.Serialization;

namespace DorteRen
{
    /// <summary>
    /// The attribute is not inherited from Exception, so each subclass below carries its own copy
    /// to stay serializable.
    /// </summary>
    [Serializable]
    public class ProductUpdateException : Exception
    {
        public ProductUpdateException() { }
        public ProductUpdateException(string message) : base(message) { }
        /// <summary>
        /// Keeps the caught exception as InnerException, so its stack trace survives being wrapped.
        /// </summary>
        public ProductUpdateException(string message, Exception inner) : base(message, inner) { }

        /// <summary>
        /// Exception implements ISerializable, so deserialization calls this constructor; removing
        /// it makes deserializing the type fail.
        /// </summary>
        public ProductUpdateException(
                  SerializationInfo info,
                  StreamingContext context)
            : base(info, context) { }
    }

    [Serializable]
    public class ParentIdCannotBeZeroException : Exception
    {
        public ParentIdCannotBeZeroException() { }
        public ParentIdCannotBeZeroException(string message) : base(message) { }
        public ParentIdCannotBeZeroException(string message, Exception inner) : base(message, inner) { }

        public ParentIdCannotBeZeroException(
                  SerializationInfo info,
                  StreamingContext context)
            : base(info, context) { }
    }

    [Serializable]
    public class RecordNotFoundException : Exception
    {
        public RecordNotFoundException() { }
        public RecordNotFoundException(string message) : base(message) { }
        public RecordNotFoundException(string message, Exception inner) : base(message, inner) { }
        /// <summary>
        /// Needed for deserialization, as with ProductUpdateException above.
        /// </summary>
        public RecordNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class RecordNotOwnedException : Exception
    {
        public RecordNotOwnedException() { }
        public RecordNotOwnedException(string message) : base(message) { }
        public RecordNotOwnedException(string message, Exception inner) : base(message, inner) { }
        public RecordNotOwnedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
