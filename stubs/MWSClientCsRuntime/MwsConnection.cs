// Stands in for Amazon's MWS client runtime (MWSClientCsRuntime), for what the connector's clients
// use: a call of the MWS query API (the Action and its parameters signed with signature version 2,
// HmacSHA256, and POSTed over HTTPS to the service URL), the reading of its XML answer into the
// clients' model classes, and MwsException for an error answer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace MWSClientCsRuntime
{
    /// <summary>An error answer of the service: its HTTP status and the Error element it sent.</summary>
    public class MwsException : Exception
    {
        public MwsException(int statusCode, string errorCode, string errorType, string message, string requestId, string xml)
            : base(message)
        {
            StatusCode = statusCode;
            ErrorCode = errorCode;
            ErrorType = errorType;
            RequestId = requestId;
            XML = xml;
        }

        public int StatusCode { get; }
        public string ErrorCode { get; }
        public string ErrorType { get; }
        public string RequestId { get; }
        public string XML { get; }
    }

    /// <summary>A model object read from an answer; it keeps the element it was read from.</summary>
    public abstract class AbstractMwsObject
    {
        internal XElement Element;

        public string ToXML()
        {
            return (Element ?? new XElement(GetType().Name)).ToString(SaveOptions.DisableFormatting);
        }
    }

    /// <summary>The parameters of a call; null values are left out.</summary>
    public class MwsParameters : Dictionary<string, string>
    {
        public void Set(string name, object value)
        {
            if (value is DateTime date)
            {
                this[name] = date.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture);
            }
            else if (value != null)
            {
                this[name] = Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>A list as prefix.1, prefix.2, ...</summary>
        public void SetList(string prefix, IEnumerable<string> values)
        {
            var i = 0;
            foreach (var value in values ?? Enumerable.Empty<string>())
            {
                this[prefix + "." + ++i] = value;
            }
        }
    }

    /// <summary>The answer to a call: its XML, or (for a call whose answer is a document) the Content-MD5 of what was saved.</summary>
    public class MwsAnswer
    {
        public XElement Xml { get; set; }
        public string ContentMD5 { get; set; }
    }

    public class MwsConnection
    {
        private readonly string _accessKey;
        private readonly string _secretKey;
        private readonly string _userAgent;
        private readonly string _serviceUrl;
        private readonly IWebProxy _proxy;

        public MwsConnection(string accessKey, string secretKey, string applicationName, string applicationVersion, string serviceUrl, string proxyHost, int proxyPort)
        {
            _accessKey = accessKey;
            _secretKey = secretKey;
            _userAgent = $"{applicationName}/{applicationVersion} (Language=C#)";
            _serviceUrl = (serviceUrl ?? "").TrimEnd('/');
            _proxy = string.IsNullOrEmpty(proxyHost) ? null : new WebProxy(proxyHost, proxyPort);
        }

        /// <summary>
        /// Signs and sends one call. The parameters go in the form body, or, when content is sent
        /// (a feed), in the query with the content as the body and its MD5 in Content-MD5. With
        /// saveTo the answer's body is copied there (and the stream rewound) after its MD5 is checked.
        /// </summary>
        public MwsAnswer Call(string path, string version, string action, MwsParameters parameters, Stream content = null, string contentMd5 = null, Stream saveTo = null)
        {
            var uri = new Uri(_serviceUrl + path);
            parameters["AWSAccessKeyId"] = _accessKey;
            parameters["Action"] = action;
            parameters["SignatureMethod"] = "HmacSHA256";
            parameters["SignatureVersion"] = "2";
            parameters["Timestamp"] = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture);
            parameters["Version"] = version;
            parameters.Remove("Signature");
            var query = Canonical(parameters);
            var toSign = "POST\n" + uri.Host.ToLowerInvariant() + "\n" + (uri.AbsolutePath == "" ? "/" : uri.AbsolutePath) + "\n" + query;
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(_secretKey ?? "")))
            {
                query += "&Signature=" + Encode(Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(toSign))));
            }

            var request = (HttpWebRequest)WebRequest.Create(content == null ? uri.ToString() : uri + "?" + query);
            request.Method = "POST";
            request.UserAgent = _userAgent;
            if (_proxy != null) request.Proxy = _proxy;
            byte[] body;
            if (content == null)
            {
                request.ContentType = "application/x-www-form-urlencoded; charset=utf-8";
                body = Encoding.UTF8.GetBytes(query);
            }
            else
            {
                request.ContentType = "application/octet-stream";
                request.Headers["Content-MD5"] = contentMd5;
                using (var copy = new MemoryStream())
                {
                    content.CopyTo(copy);
                    body = copy.ToArray();
                }
            }
            request.ContentLength = body.Length;
            using (var stream = request.GetRequestStream())
            {
                stream.Write(body, 0, body.Length);
            }

            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException ex) when (ex.Response is HttpWebResponse error)
            {
                throw Error(error);
            }
            using (response)
            using (var stream = response.GetResponseStream())
            {
                if (saveTo == null)
                {
                    return new MwsAnswer { Xml = XDocument.Load(stream).Root };
                }
                var bytes = ReadAll(stream);
                var md5 = response.Headers["Content-MD5"];
                if (md5 != null && md5 != Md5(bytes))
                {
                    throw new MwsException(200, "ContentMD5DoesNotMatch", "Receiver", "The Content-MD5 of the document received does not match its content.", null, null);
                }
                saveTo.Write(bytes, 0, bytes.Length);
                if (saveTo.CanSeek) saveTo.Position = 0;
                return new MwsAnswer { ContentMD5 = md5 };
            }
        }

        public static string Md5(byte[] bytes)
        {
            using (var md5 = MD5.Create())
            {
                return Convert.ToBase64String(md5.ComputeHash(bytes));
            }
        }

        /// <summary>The parameters sorted by name (ordinal), each name and value RFC 3986-encoded.</summary>
        public static string Canonical(IDictionary<string, string> parameters)
        {
            return string.Join("&", parameters.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => Encode(p.Key) + "=" + Encode(p.Value)));
        }

        public static string Encode(string value)
        {
            return Uri.EscapeDataString(value ?? "").Replace("!", "%21").Replace("*", "%2A").Replace("'", "%27").Replace("(", "%28").Replace(")", "%29");
        }

        private static byte[] ReadAll(Stream stream)
        {
            using (var copy = new MemoryStream())
            {
                stream.CopyTo(copy);
                return copy.ToArray();
            }
        }

        private static MwsException Error(HttpWebResponse response)
        {
            using (response)
            {
                var text = Encoding.UTF8.GetString(ReadAll(response.GetResponseStream()));
                try
                {
                    var root = XDocument.Parse(text).Root;
                    var error = root.Descendants().FirstOrDefault(e => e.Name.LocalName == "Error") ?? root;
                    string Value(XElement e, string name) => e.Elements().FirstOrDefault(c => c.Name.LocalName == name)?.Value;
                    return new MwsException((int)response.StatusCode, Value(error, "Code"), Value(error, "Type"), Value(error, "Message"),
                        Value(root, "RequestID") ?? Value(root, "RequestId"), text);
                }
                catch (XmlException)
                {
                    return new MwsException((int)response.StatusCode, response.StatusCode.ToString(), null, text, null, text);
                }
            }
        }
    }

    /// <summary>
    /// Reads an answer into a model class: each settable property from the attribute or the child
    /// element of its name (namespaces ignored). A list is either the elements of its name, or the
    /// children of the one element of its name when they are all named after the item type.
    /// </summary>
    public static class MwsXml
    {
        public static T Read<T>(XElement element) => (T)Read(typeof(T), element);

        public static object Read(Type type, XElement element)
        {
            var value = Activator.CreateInstance(type);
            if (value is AbstractMwsObject mws) mws.Element = element;
            foreach (var property in type.GetProperties().Where(p => p.CanWrite))
            {
                var attribute = element.Attributes().FirstOrDefault(a => a.Name.LocalName == property.Name);
                var children = element.Elements().Where(e => e.Name.LocalName == property.Name).ToList();
                if (attribute != null)
                {
                    property.SetValue(value, Simple(property.PropertyType, attribute.Value));
                }
                else if (children.Count > 0)
                {
                    property.SetValue(value, Value(property.PropertyType, children));
                }
            }
            return value;
        }

        private static object Value(Type type, List<XElement> elements)
        {
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var itemType = type.GetGenericArguments()[0];
                var items = elements;
                if (items.Count == 1 && !items[0].HasAttributes &&
                    (itemType == typeof(string) ? items[0].HasElements || items[0].IsEmpty : items[0].Elements().All(e => e.Name.LocalName == itemType.Name)))
                {
                    items = items[0].Elements().ToList();
                }
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in items)
                {
                    list.Add(Value(itemType, new List<XElement> { item }));
                }
                return list;
            }
            var plain = Nullable.GetUnderlyingType(type) ?? type;
            if (plain == typeof(string) || plain.IsPrimitive || plain == typeof(decimal) || plain == typeof(DateTime))
            {
                return Simple(type, elements[0].Value);
            }
            return Read(type, elements[0]);
        }

        private static object Simple(Type type, string text)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(string)) return text;
            if (type == typeof(DateTime)) return XmlConvert.ToDateTime(text, XmlDateTimeSerializationMode.Utc);
            if (type == typeof(bool)) return XmlConvert.ToBoolean(text.ToLowerInvariant());
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }
}
