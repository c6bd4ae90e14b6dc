/*
 * Models API errors. SageOneError is a plain serializable pair of name and description.
 * SageOneErrorResponse maps one JSON error entry whose keys begin with a dollar sign and formats
 * it as one line of text. SageOneException carries a list of those responses with the HTTP status
 * code and builds its Message by joining their texts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;

namespace WeltaFen.SageOne.Api.Objects
{
    [Serializable]
    public class SageOneError
    {
        public SageOneError() { }

        public SageOneError(string n, string d)
        {
            this.name = n;
            this.description = d;
        }

        public string name { get; set; }
        public string description { get; set; }
    }

    public class SageOneErrorResponse
    {
        [JsonProperty("$serverity")]
        public string severity { get; set; }
        [JsonProperty("$dataCode")]
        public string dataCode { get; set; }
        [JsonProperty("$message")]
        public string message { get; set; }
        [JsonProperty("$source")]
        public string source { get; set; }

        /// <summary>
        /// Builds dataCode, source and message joined by " - ", dropping any empty part. For
        /// example, dataCode "E1", no source and message "Bad value" give "E1 - Bad value"; an
        /// empty message gives "E1 - Unknown error".
        /// </summary>
        public override string ToString()
        {
            var output = string.Empty;
            if (!string.IsNullOrEmpty(dataCode))
            {
                output = dataCode + " - ";
            }
            if (!string.IsNullOrEmpty(source))
            {
                output += source + " - ";
            }
            if (!string.IsNullOrEmpty(message))
            {
                output += message;
            }
            else
            {
                output += "Unknown error";
            }
            return output;
        }
    }

    public class SageOneException : Exception
    {
        public List<SageOneErrorResponse> Errors { get; set; }
        public HttpStatusCode StatusCode { get; set; }

        public SageOneException(
            List<SageOneErrorResponse> errors,
            HttpStatusCode statusCode)
        {
            Errors = errors;
            StatusCode = statusCode;
        }

        /// <summary>
        /// Joins each error's text with a line break between entries and none after the last; an
        /// empty list yields an empty string, and Errors must not be null when this is read.
        /// </summary>
        public override string Message
        {
            get
            {
                var output = new StringBuilder();
                for (int idx = 0; idx < Errors.Count; idx++)
                {
                    output.Append(Errors[idx].ToString());
                    if (idx<Errors.Count-1)
                    {
                        output.AppendLine();
                    }
                }
                return output.ToString();
            }
        }
    }
}
