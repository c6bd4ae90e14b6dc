using System;
using System.Linq;

namespace Quaberia.ERP.SageEvolutionV7.Model
{
    /// <summary>
    /// An Error Response received from API
    /// </summary>
    public class Error
    {
        /// <summary>
        /// When Did the error occur
        /// </summary>
        public DateTime Date { get; set; }
        /// <summary>
        /// The Message
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public Error()
        {
            // Stamped with local time, not UTC, when the error is created.
            Date = DateTime.Now;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message">Error Message</param>
        public Error(string message) : this()
        {
            // Chains through the parameterless constructor first, so Date is always set before
            // Message.
            Message = message;
        }
    }
}
