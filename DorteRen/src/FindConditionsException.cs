/*
 * Declares a separate exception type with no state of its own, so a catch block can target it
 * alone; constructors pass everything to Exception.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace DorteRen
{
    [Serializable]
    public class FindConditionsException : Exception
    {
        public FindConditionsException()
        {
        }

        public FindConditionsException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Keeps the causing exception as InnerException, so its stack trace survives when this one
        /// is thrown in its place.
        /// </summary>
        public FindConditionsException(string message, Exception inner)
            : base(message, inner)
        {
        }


        public FindConditionsException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
