// Stands in for no library: a request as a web API stand-in received it, and the JSON reply it gives.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ApiStandIn
{
    public class StandInRequest
    {
        public string Method { get; }
        public string Path { get; }
        public NameValueCollection Query { get; }
        public NameValueCollection Headers { get; }
        public string ContentType { get; }
        public byte[] Body { get; }

        /// <summary>The values of the route pattern's {names}.</summary>
        public Dictionary<string, string> Values { get; } = new Dictionary<string, string>();

        /// <summary>The host name the client asked for, without a port.</summary>
        public string Host => (Headers["Host"] ?? "").Split(':')[0];

        public string Text => Encoding.UTF8.GetString(Body);

        public StandInRequest(HttpListenerRequest request)
        {
            Method = request.HttpMethod;
            Path = request.Url.AbsolutePath;
            Query = request.QueryString;
            Headers = request.Headers;
            ContentType = request.ContentType;
            using (var body = new MemoryStream())
            {
                request.InputStream.CopyTo(body);
                Body = body.ToArray();
            }
        }

        /// <summary>The body as JSON, dates kept as the strings sent; null when there is no body.</summary>
        public JToken Json()
        {
            using (var reader = new JsonTextReader(new StringReader(Text)) { DateParseHandling = DateParseHandling.None })
            {
                return Body.Length == 0 ? null : JToken.ReadFrom(reader);
            }
        }

        /// <summary>The fields of a multipart form body, each as its bytes.</summary>
        public Dictionary<string, byte[]> Form()
        {
            var latin1 = Encoding.GetEncoding("ISO-8859-1");
            var boundary = "--" + ContentType.Split(new[] { "boundary=" }, StringSplitOptions.None)[1].Trim('"');
            var fields = new Dictionary<string, byte[]>();
            foreach (var part in latin1.GetString(Body).Split(new[] { boundary }, StringSplitOptions.None))
            {
                var split = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                var name = Regex.Match(part, "name=\"?([^\";\r\n]+)\"?");
                if (split > 0 && name.Success)
                {
                    var value = part.Substring(split + 4);
                    fields[name.Groups[1].Value] = latin1.GetBytes(value.EndsWith("\r\n") ? value.Substring(0, value.Length - 2) : value);
                }
            }
            return fields;
        }
    }

    public class StandInResponse
    {
        public int Status { get; set; } = 200;
        public JToken Body { get; set; }
        /// <summary>A reply that is not JSON (e.g. a file): its bytes, sent as they are, and their type.</summary>
        public byte[] Content { get; set; }
        public string ContentType { get; set; } = "application/json; charset=utf-8";
        public Dictionary<string, string> Headers { get; } = new Dictionary<string, string>();

        public static StandInResponse Json(JToken body, int status = 200) => new StandInResponse { Body = body, Status = status };
    }
}
