/*
 * Holds the error body returned by the API and turns it into one readable message. ToString
 * prefers the detail text and, when a title is present, adds the title and a bulleted list of any
 * additional details. With no detail, it falls back to status, message and instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Quaberia.SAAS.DhlExpress.Model
{
    public class ErrorResponse
    {
        #region Properties

        [JsonProperty("instance")]
        public string Instance { get; set; }

        [JsonProperty("detail")]
        public string Detail { get; set; }
        
        [JsonProperty("title")]
        public string Title { get; set; }
        
        [JsonProperty("message")]
        public string Message { get; set; }
        
        [JsonProperty("additionalDetails")]
        public List<string> AdditionalDetails { get; set; }
        
        [JsonProperty("status")]
        public string Status { get; set; }

        #endregion



        #region Public Methods

        /// <summary>
        /// Example: Title "Not Found", Detail "x" and details ["a", "b"] give "Not Found: x",
        /// followed by " - a" and " - b" on new lines. Additional details are dropped when Title is
        /// empty. With Detail empty, Status "500", Message "Error" and Instance "/x" give "500
        /// Error when calling /x", and any null part becomes empty text.
        /// </summary>
        public override string ToString()
        {
            if (!String.IsNullOrEmpty(Detail))
            {
                if (!String.IsNullOrEmpty(Title))
                {
                    if (AdditionalDetails?.Count > 0)
                    {
                        var details = String.Join(Environment.NewLine, AdditionalDetails.Select(d => " - " + d));
                        return Title + ": " + Detail + Environment.NewLine + details;
                    }
                    else
                    {
                        return Title + ": " + Detail;
                    }
                }
                else
                {
                    return Detail;
                }
            }
            else
            {
                return Status + " " + Message + " when calling " + Instance;
            }
        }
        
        #endregion



        #region Constructors

        public ErrorResponse()
        {
        }

        #endregion
    }
}
