/*
 * Generic envelope types for GraphQL calls, plus the staged upload models. GraphQlRequest carries
 * the query text, an optional operation name and a typed variables object. GraphQlResponse carries
 * the typed data, the top-level errors and the cost extension. Callers deserialize into
 * GraphQlResponse<TData> and call ThrowErrors to turn reported errors into an exception before
 * reading Data.
 */
using System;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;

namespace Quaberia.Ecommerce.Shopify.Model.GraphQl
{
    public class GraphQlRequest<TVariables>
    {
        [JsonProperty("query")]
        public string Query { get; set; }
        /// <summary>
        /// Both FileApi methods leave this null, which works because each of their queries holds a
        /// single operation.
        /// </summary>
        [JsonProperty("operationName")]
        public string OperationName { get; set; }
        [JsonProperty("variables")]
        public TVariables Variables { get; set; }
    }

    public class GraphQlResponse<TData>
    {
        [JsonProperty("data")]
        public TData Data { get; set; }

        [JsonProperty("errors")]
        public List<Error> Errors { get; set; }

        [JsonProperty("extensions")]
        public GraphQlResponseExtensions Extensions { get; set; }

        /// <summary>
        /// Throws whenever the errors array was present, putting each message on its own line:
        /// errors "A" and "B" give the message "A", a newline, then "B". An array that is present
        /// but empty still throws, with an empty message. Errors nested inside the data payload,
        /// such as userErrors, are not checked here.
        /// </summary>
        public void ThrowErrors()
        {
            if (Errors != null)
            {
                throw new Exception(string.Join(Environment.NewLine, Errors.Select( e => e.Message)));
            }
        }
    }

    public class Error
    {
        [JsonProperty("message")]
        public string Message { get; set; }
        [JsonProperty("locations")]
        public List<ErrorLocation> Locations { get; set; }
        [JsonProperty("path")]
        public List<string> Path { get; set; }
        [JsonProperty("extensions")]
        public ErrorExtensions Extensions { get; set; }
    }

    public class ErrorLocation
    {
        /// <summary>
        /// Line and column are declared as strings, so numeric JSON values arrive as text.
        /// </summary>
        [JsonProperty("line")]
        public string Line { get; set; }

        [JsonProperty("column")]
        public string Column { get; set; }
    }

    public class ErrorExtensions
    {
        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("documentation")]
        public string Documentation { get; set; }
    }

    public class GraphQlResponseExtensions
    {
        [JsonProperty("cost")]
        public Cost Cost { get; set; }
    }

    /// <summary>
    /// Query cost figures from the response extensions. All of them are nullable, so they stay null
    /// when the server omits them.
    /// </summary>
    public class Cost
    {
        [JsonProperty("requestedQueryCost")]
        public int? RequestedQueryCost { get; set; }

        [JsonProperty("actualQueryCost")]
        public int? ActualQueryCost { get; set; }

        [JsonProperty("throttleStatus")]
        public ThrottleStatus ThrottleStatus { get; set; }
    }

    public class ThrottleStatus
    {
        [JsonProperty("maximumAvailable")]
        public double? MaximumAvailable { get; set; }   
        
        [JsonProperty("currentlyAvailable")]
        public double? CurrentlyAvailable { get; set; }

        [JsonProperty("restoreRate")]
        public double? RestoreRate { get; set; }
    }

    public class StagedUploadsCreateVariables
    {
        [JsonProperty("input")]
        public List<StagedUploadInput> Input { get; set; }
    }

    public class StagedUploadInput
    {
        /// <summary>
        /// FileSize is a string, so a size is sent as JSON text, for example "2048" rather than
        /// 2048.
        /// </summary>
        [JsonProperty("fileSize")]
        public string FileSize { get; set; }

        [JsonProperty("filename")]
        public string Filename { get; set; }

        [JsonProperty("httpMethod")]
        public string HttpMethod { get; set; }

        [JsonProperty("mimeType")]
        public string MimeType { get; set; }

        [JsonProperty("resource")]
        public string Resource { get; set; }
    }

    public class StagedUploadsCreateResponse
    {
        [JsonProperty("stagedUploadsCreate")]
        public StagedUploadsCreatePayload StagedUploadsCreate { get; set; }
    }

    public class StagedUploadsCreatePayload
    {
        [JsonProperty("stagedTargets")]
        public List<StagedMediaUploadTarget> StagedTargets { get; set; }

        [JsonProperty("userErrors")]
        public List<UserError> UserErrors { get; set; }
    }

    /// <summary>
    /// Matches the fields that the stagedUploadsCreate query in FileApi selects: resourceUrl, url
    /// and parameters.
    /// </summary>
    public class StagedMediaUploadTarget
    {
        [JsonProperty("resourceUrl")]
        public string ResourceUrl { get; set; }

        [JsonProperty("url")]
        public string Url { get; set; }

        [JsonProperty("parameters")]
        public List<StagedUploadParameter> Parameters { get; set; }
    }

    public class StagedUploadParameter
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("value")]
        public string Value { get; set; }
    }

    /// <summary>
    /// Unlike FilesUserError this has no Code property, and the staged upload query selects only
    /// field and message.
    /// </summary>
    public class UserError
    {
        [JsonProperty("field")]
        public string Field { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }
    }
}
