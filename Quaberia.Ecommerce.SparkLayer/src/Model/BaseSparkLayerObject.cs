/*
 * Defines the shared shape of the import records and the error types used when reporting on them.
 * Each record exposes a read-only InternalId, a settable ExternalId and a list of errors, and none
 * of these is sent as JSON. The ShouldSerialize methods follow the XmlSerializer naming pattern,
 * so ExternalId and Errors appear in XML output only when they hold a value. ErrorResponse turns a
 * JSON error body into one readable message.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.SparkLayer.Model
{
    public abstract class BaseSparkLayerObject
    {
        [JsonIgnore]
        public abstract string InternalId { get; }

        [JsonIgnore]
        public string ExternalId { get; set; }

        /// <summary>
        /// Returns false for both null and "", so a record read without an ExternalId is written
        /// back without an empty element.
        /// </summary>
        public bool ShouldSerializeExternalId()
        {
            return !string.IsNullOrEmpty(ExternalId);
        }

        [XmlArrayItem("Error")]
        [JsonIgnore]
        public List<ErrorMessage> Errors { get; set; }

        /// <summary>
        /// Errors starts out null, so both the null list and the empty list leave the element out.
        /// </summary>
        public bool ShouldSerializeErrors()
        {
            return Errors != null && Errors.Count > 0;
        }
    }

    public class ErrorMessage
    {
        public string Name { get; set; }

        public string Description { get; set; }
    }

    public class ErrorResponse
    {
        [JsonProperty("detail")]
        public string Detail { get; set; }

        [JsonProperty("status")]
        public int? Status { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("errors")]
        public List<Error> Errors { get; set; }

        /// <summary>
        /// For example, Detail "Bad request", Title "x" and one error with Message "m" and Code "c"
        /// give "Bad request (Code: 'x')", a line break, then "  - m (Code: 'c')".
        /// </summary>
        public override string ToString()
        {
            var result = new System.Text.StringBuilder();
            result.Append(Detail);

            if (!string.IsNullOrEmpty(Title))
            {
                result.Append(" (Code: '" + Title + "')");
            }

            if (Errors != null)
            {
                foreach (var error in Errors)
                {
                    result.AppendLine();
                    result.Append("  - " + error.Message);

                    if (!string.IsNullOrEmpty(error.Code))
                    {
                        result.Append(" (Code: '" + error.Code + "')");
                    }

                    if (!string.IsNullOrEmpty(error.Property))
                    {
                        result.Append(" (Property: '" + error.Property + "')");
                    }
                }
            }


            return result.ToString();
        }
    }
}
