/*
 * Exception for a date/time range whose end falls before its start; the two convenience
 * constructors each build a message and chain to the message constructor.
 */
using System;
using System.Runtime.Serialization;

namespace Lorletor.Time
{
    [Serializable]
    public class ToDateTimeIsPriorToFromDateTimeException : Exception
    {
        /// <summary>
        /// Placeholder {1} takes the to value and {0} the from value, so the message names the
        /// later argument first; both are rendered with the current culture's DateTime.ToString().
        /// </summary>
        public ToDateTimeIsPriorToFromDateTimeException(DateTime from, DateTime to)
            : this(String.Format("The to date/time, {1}, is earlier than the from date/time, {0}.", 
                                 from.ToString(), to.ToString()))
        {
        }

        public ToDateTimeIsPriorToFromDateTimeException()
            : this("The to date/time cannot be prior to the from date/time.")
        {
        }

        public ToDateTimeIsPriorToFromDateTimeException(string message) : base(message)
        {
        }

        public ToDateTimeIsPriorToFromDateTimeException(string message, Exception inner) : base(message, inner)
        {
        }

        protected ToDateTimeIsPriorToFromDateTimeException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
