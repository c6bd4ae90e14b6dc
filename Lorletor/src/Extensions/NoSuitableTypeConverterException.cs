/*
 * Exception raised when no type converter exists between two types; the two-type constructor
 * builds its message from both full type names, and the other constructors pass their arguments
 * straight to Exception.
 */
using System;
using System.Runtime.Serialization;

namespace Lorletor.Extensions
{
    [Serializable]
    public class NoSuitableTypeConverterException : Exception
    {
        /// <summary>
        /// A null source or destination throws NullReferenceException while this message is built.
        /// </summary>
        public NoSuitableTypeConverterException(Type source, Type destination)
            : this(String.Format("No type converter could be found to convert from type " +
                     "{0} to type {1}.", source.FullName, destination.FullName))
        {
        }

        public NoSuitableTypeConverterException()
        {
        }

        public NoSuitableTypeConverterException(string message) : base(message)
        {
        }

        public NoSuitableTypeConverterException(string message, Exception inner) : base(message, inner)
        {
        }

        protected NoSuitableTypeConverterException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
