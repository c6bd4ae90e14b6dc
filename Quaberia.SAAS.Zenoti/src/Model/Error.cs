/*
 * Holds an API error code and message. ToString gives "401: Denied" for code 401, or just the
 * message when ErrorCode is null.
 */
using System;
using Newtonsoft.Json;

namespace Quaberia.SAAS.Zenoti.Model
{
    /// <summary>
    /// Object model for Error
    /// </summary>
    public class Error
    {
        public int? ErrorCode { get; set; }

        public string Message { get; set; }

        public override string ToString()
        {
            if (ErrorCode.HasValue)
                return $"{ErrorCode}: {Message}";

            return Message;
        }
    }
}
