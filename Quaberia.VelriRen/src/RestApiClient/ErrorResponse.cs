/*
 * The shape of an API error body: a code, a message and per-field errors. Execute deserializes it
 * and VelriRenException formats it.
 */
using System.Collections.Generic;

namespace Quaberia.VelriRen.RestApiClient
{
    public class ErrorResponse
    {
        public string code { get; set; }
        public string message { get; set; }
        public List<Error> errors { get; set; }

        /// <summary>
        /// Newtonsoft's ShouldSerialize convention: errors is written only when it holds at least
        /// one item.
        /// </summary>
        public bool ShouldSerializeerrors()
        {
            return errors?.Count > 0;
        }

        public ErrorResponse()
        {
            errors = new List<Error>();
        }
    }

    public class Error
    {
        public string code { get; set; }
        public string message { get; set; }
        public string resource { get; set; }
        public string field { get; set; }
    } 
}
