/*
 * Models the top-level error body returned by the API and formats it for display. The first line
 * holds the message and any non-empty category, sub-category, status and correlation id. Each
 * nested Error then follows on its own line, rendered by Error.ToString.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Text;

namespace Quaberia.CRM.HubSpot.Api.Objects
{
    /// <summary>
    /// See https://developers.hubspot.com/docs/api/error-handling
    /// </summary>
    public class ErrorResponse
    {
        [JsonProperty("subCategory")]
        public string SubCategory { get; set; }

        [JsonProperty("correlationId")]
        public string CorrelationId { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("category")]
        public string Category { get; set; }

        /// <summary>
        /// Stays null when the JSON has no "errors" key, and ToString checks for that.
        /// </summary>
        [JsonProperty("errors")]
        public List<Error> Errors { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        public override string ToString()
        {
            var result = new StringBuilder(Message);
            var details = new List<string>();
            if (!string.IsNullOrEmpty(Category))
            {
                details.Add("Category: " + Category);
            }
            if (!string.IsNullOrEmpty(SubCategory))
            {
                details.Add("Sub-category: " + SubCategory);
            }
            if (!string.IsNullOrEmpty(Status))
            {
                details.Add("Status: " + Status);
            }
            if (!string.IsNullOrEmpty(CorrelationId))
            {
                details.Add("CorrelationId: " + CorrelationId);
            }
            // Empty strings count as absent, so a response with only a message renders as the bare
            // message with no brackets.
            if (details.Count > 0)
            {
                result.Append(" (");
                result.Append(string.Join(", ", details));
                result.Append(")");
            }
            // A null or empty Errors list adds nothing, so the result stays on one line.
            if (Errors != null && Errors.Count > 0)
            {
                foreach (var error in Errors)
                {
                    // AppendLine uses Environment.NewLine and each error is indented four spaces,
                    // e.g. "Invalid input (Category: VALIDATION_ERROR)" followed by "    Bad value
                    // (Code: X)".
                    result.AppendLine();
                    result.Append( "    ");
                    result.Append(error.ToString());
                }
            }
            return result.ToString();
        }
    }
}
