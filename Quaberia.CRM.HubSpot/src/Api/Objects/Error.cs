/*
 * Holds one entry of an API error list, read by Newtonsoft.Json from the "subCategory", "code",
 * "in" and "message" keys, and renders it as a single line of text.
 */
using Newtonsoft.Json;
using System.Text;

namespace Quaberia.CRM.HubSpot.Api.Objects
{
    public class Error
    {
        [JsonProperty("subCategory")]
        public string SubCategory { get; set; }

        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("in")]
        public string In { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        public override string ToString()
        {
            // A null Message gives an empty builder rather than an exception, so the text may
            // begin directly with the details.
            var result = new StringBuilder(Message);
            var details = new System.Collections.Generic.List<string>();
            if (!string.IsNullOrEmpty(In))
            {
                details.Add("In: " + In);
            }
            if (!string.IsNullOrEmpty(SubCategory))
            {
                details.Add("Sub-category: " + SubCategory);
            }
            if (!string.IsNullOrEmpty(Code))
            {
                details.Add("Code: " + Code);
            }
            // Details are bracketed only when at least one is non-empty, e.g. Message "Bad value",
            // In "email", Code "X" gives "Bad value (In: email, Code: X)".
            if (details.Count > 0)
            {
                result.Append(" (");
                result.Append(string.Join(", ", details));
                result.Append(")");
            }
            return result.ToString();
        }
    }
}
