/*
 * Copies selected fields of a RestSharp response into plain string, number, byte and list
 * properties so the result can be serialized, with each header converted to a
 * SerializableRestSharpParameter. The conversion is implicit, so a RestResponse can be assigned
 * straight to this type. A null response gives an instance whose strings are null and whose lists
 * and byte array keep their empty defaults.
 */
using RestSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace Quaberia.Core.Objects
{
    // Serializable wrapper class for RestSharp.RestResponse
    public class SerializableRestSharpResponse
    {
        public string StatusCode { get; set; }
        public string StatusDescription { get; set; }
        public string Content { get; set; }
        public string URL { get; set; }
        public string ErrorMessage { get; set; }
        public string ContentType { get; set; }

        public long? ContentLength { get; set; }

        [XmlArrayItem("Encoding")]
        public List<string> ContentEncoding { get; set; } = new List<string>();

        public string Server { get; set; }

        public byte[] RawBytes { get; set; } = new byte[0];

        [XmlArrayItem("Header")]
        public List<SerializableRestSharpParameter> Headers { get; set; } = new List<SerializableRestSharpParameter>();

        public SerializableRestSharpResponse()
        {
            // Empty constructor required for serialization
        }

        // Implicit conversion operator to create SerializableRestSharpResponse from RestResponse
        // only the minimal amount of properties are set to keep the size of the object small
        public static implicit operator SerializableRestSharpResponse(RestResponse restSharpResponse)
        {
            var sRestSharpResponse = new SerializableRestSharpResponse();
            if (restSharpResponse != null)
            {
                // Stored as the enum's text, for example OK rather than 200.
                sRestSharpResponse.StatusCode = restSharpResponse.StatusCode.ToString();
                sRestSharpResponse.StatusDescription = restSharpResponse.StatusDescription;
                sRestSharpResponse.Content = restSharpResponse.Content;
                sRestSharpResponse.ErrorMessage = restSharpResponse.ErrorMessage;
                sRestSharpResponse.URL = restSharpResponse.ResponseUri?.ToString();

                // These can replace the empty defaults with null when the response has no
                // encodings or bytes.
                sRestSharpResponse.ContentEncoding = restSharpResponse.ContentEncoding?.ToList();
                sRestSharpResponse.ContentType = restSharpResponse.ContentType;
                sRestSharpResponse.ContentLength = restSharpResponse.ContentLength;
                sRestSharpResponse.Server = restSharpResponse.Server;
                sRestSharpResponse.RawBytes = restSharpResponse.RawBytes;

                // Headers keep the empty default unless the response has at least one.
                if (restSharpResponse.Headers != null && restSharpResponse.Headers.Any())
                    sRestSharpResponse.Headers = restSharpResponse.Headers?.Select(p => (SerializableRestSharpParameter)p).ToList();
            }
            return sRestSharpResponse;
        }
    }
}
