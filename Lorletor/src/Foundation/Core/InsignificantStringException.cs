/*
 * Declares a serializable exception whose four constructors all pass their arguments straight to
 * System.Exception, adding no state of its own.
 */
namespace Lorletor.Foundation.Core
{
    // We don't have constructor documentation because the Microsoft Exception class handles that.
#pragma warning disable 1591

    [System.Serializable]
    public class InsignificantStringException : System.Exception
    {
        public InsignificantStringException()
        {
        }

        public InsignificantStringException(string message) : base(message)
        {
        }

        public InsignificantStringException(string message, System.Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// Exception implements ISerializable, so deserializing this type needs this constructor;
        /// the base class restores message and inner exception from info.
        /// </summary>
        protected InsignificantStringException(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }

#pragma warning restore 1591    
}
