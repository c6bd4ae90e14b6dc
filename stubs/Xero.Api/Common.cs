// Stands in for the Xero accounting API client library (Xero.Api): the base record types, the
// read and update endpoints (query string, modified-since header, JSON body), the response lists
// and the exceptions that the API's error answers become.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xero.Api.Core.Model.Status;
using Xero.Api.Infrastructure.Interfaces;
using Xero.Api.Infrastructure.Model;

namespace Xero.Api.Common
{
    public interface IHasId
    {
        Guid Id { get; set; }
    }

    /// <summary>What every record the API answers with carries: whether it was accepted, and why not.</summary>
    public abstract class CoreData
    {
        [JsonProperty("StatusAttributeString")]
        public ValidationStatus ValidationStatus { get; set; }

        [JsonProperty("ValidationErrors")]
        public List<ValidationError> Errors { get; set; } = new List<ValidationError>();
    }

    public interface IXeroReadEndpoint<TEndpoint, T, TResponse>
    {
        TEndpoint ModifiedSince(DateTime? modifiedSince);
        TEndpoint Where(string filter);
        TEndpoint Page(int page);
        IEnumerable<T> Find();
    }

    public abstract class HasUpdatedDate : CoreData
    {
        [JsonProperty("UpdatedDateUTC")]
        public DateTime? UpdatedDateUtc { get; set; }
    }

    /// <summary>
    /// An endpoint (a list of the API, e.g. Contacts): the query options set on it are sent with
    /// the next Find, which then forgets them.
    /// </summary>
    public abstract class XeroReadEndpoint<TEndpoint, T, TResponse> : IXeroReadEndpoint<TEndpoint, T, TResponse>
        where TEndpoint : XeroReadEndpoint<TEndpoint, T, TResponse>
        where TResponse : IXeroResponse<T>, new()
    {
        internal readonly XeroHttpClient Client;
        internal readonly string ApiPath;
        protected NameValueCollection Parameters = new NameValueCollection();
        private DateTime? _modifiedSince;

        internal XeroReadEndpoint(XeroHttpClient client, string apiPath)
        {
            Client = client;
            ApiPath = apiPath;
        }

        public TEndpoint ModifiedSince(DateTime? modifiedSince)
        {
            _modifiedSince = modifiedSince;
            return (TEndpoint)this;
        }

        public TEndpoint Where(string filter)
        {
            Parameters["where"] = filter;
            return (TEndpoint)this;
        }

        public TEndpoint Page(int page)
        {
            Parameters["page"] = page.ToString();
            return (TEndpoint)this;
        }

        protected TEndpoint Parameter(string name, string value)
        {
            Parameters[name] = value;
            return (TEndpoint)this;
        }

        public IEnumerable<T> Find()
        {
            var query = Parameters;
            var modifiedSince = _modifiedSince;
            Parameters = new NameValueCollection();
            _modifiedSince = null;
            return Client.Send<TResponse>("GET", ApiPath, query, null, modifiedSince).Values ?? new List<T>();
        }
    }

    /// <summary>An endpoint that also takes records: POST creates or updates, PUT only creates.</summary>
    public abstract class XeroUpdateEndpoint<TEndpoint, T, TResponse> : XeroReadEndpoint<TEndpoint, T, TResponse>
        where TEndpoint : XeroUpdateEndpoint<TEndpoint, T, TResponse>
        where TResponse : IXeroResponse<T>, new()
    {
        private bool _summarizeErrors = true;

        internal XeroUpdateEndpoint(XeroHttpClient client, string apiPath) : base(client, apiPath)
        {
        }

        /// <summary>False: every record comes back with its own status and errors instead of one error for the batch.</summary>
        public TEndpoint SummarizeErrors(bool summarizeErrors)
        {
            _summarizeErrors = summarizeErrors;
            return (TEndpoint)this;
        }

        public T Update(T item) => Update(new[] { item }).First();

        public IEnumerable<T> Update(IEnumerable<T> items) => Send("POST", items);

        public IEnumerable<T> Create(IEnumerable<T> items) => Send("PUT", items);

        private IEnumerable<T> Send(string method, IEnumerable<T> items)
        {
            var query = new NameValueCollection { ["summarizeErrors"] = _summarizeErrors ? "true" : "false" };
            var body = new JObject { [ApiPath] = JArray.FromObject(items.ToList(), XeroHttpClient.Serializer) };
            return Client.Send<TResponse>(method, ApiPath, query, body, null).Values;
        }
    }

    /// <summary>Sends the requests of one organisation with its current access token.</summary>
    internal class XeroHttpClient
    {
        internal static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore,
            DateTimeZoneHandling = DateTimeZoneHandling.Utc,
            Converters = { new Newtonsoft.Json.Converters.StringEnumConverter() }
        };

        internal static readonly JsonSerializer Serializer = JsonSerializer.Create(Settings);

        private readonly string _baseUri;
        private readonly Func<string> _accessToken;
        private readonly string _tenantId;

        internal XeroHttpClient(string baseUri, Func<string> accessToken, string tenantId)
        {
            _baseUri = baseUri.TrimEnd('/') + "/";
            _accessToken = accessToken;
            _tenantId = tenantId;
        }

        internal TResponse Send<TResponse>(string method, string path, NameValueCollection query, JToken body, DateTime? modifiedSince)
        {
            var url = _baseUri + path;
            if (query != null && query.Count > 0)
            {
                url += "?" + string.Join("&", query.AllKeys.Select(k => k + "=" + Uri.EscapeDataString(query[k])));
            }
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = method;
            request.Accept = "application/json";
            request.Headers["Authorization"] = "Bearer " + _accessToken();
            request.Headers["Xero-tenant-id"] = _tenantId;
            if (modifiedSince.HasValue)
            {
                request.IfModifiedSince = modifiedSince.Value;
            }
            if (body != null)
            {
                var bytes = System.Text.Encoding.UTF8.GetBytes(body.ToString(Formatting.None));
                request.ContentType = "application/json";
                request.ContentLength = bytes.Length;
                using (var stream = request.GetRequestStream())
                {
                    stream.Write(bytes, 0, bytes.Length);
                }
            }
            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException ex) when (ex.Response is HttpWebResponse error)
            {
                throw Failure(error.StatusCode, Read(error));
            }
            return JsonConvert.DeserializeObject<TResponse>(Read(response), Settings);
        }

        private static string Read(HttpWebResponse response)
        {
            using (response)
            using (var reader = new System.IO.StreamReader(response.GetResponseStream()))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>The exception an error answer stands for; a validation answer lists every record's errors.</summary>
        private static Exception Failure(HttpStatusCode code, string body)
        {
            JObject json = null;
            try { json = JObject.Parse(body); } catch (JsonException) { }
            if ((int)code == 429)
            {
                return new Infrastructure.Exceptions.RateExceededException(body);
            }
            if (json != null && (string)json["Type"] == "ValidationException")
            {
                var errors = (json["Elements"] ?? new JArray()).SelectMany(e => e["ValidationErrors"] ?? new JArray())
                    .Select(e => new ValidationError { Message = (string)e["Message"] }).ToList();
                return new Infrastructure.Exceptions.ValidationException((string)json["Message"], errors);
            }
            return new Infrastructure.Exceptions.XeroApiException(code, (string)json?["Detail"] ?? (string)json?["Message"] ?? body);
        }
    }
}

namespace Xero.Api.Infrastructure.Interfaces
{
    public interface IXeroResponse<T>
    {
        List<T> Values { get; }
    }
}

namespace Xero.Api.Infrastructure.Model
{
    public class ValidationError
    {
        public string Message { get; set; }
    }
}

namespace Xero.Api.Infrastructure.Exceptions
{
    public class XeroApiException : Exception
    {
        public HttpStatusCode Code { get; }

        public XeroApiException(HttpStatusCode code, string message) : base(message)
        {
            Code = code;
        }
    }

    public class ValidationException : XeroApiException
    {
        public List<ValidationError> ValidationErrors { get; }

        public ValidationException(string message, List<ValidationError> validationErrors) : base(HttpStatusCode.BadRequest, message)
        {
            ValidationErrors = validationErrors;
        }
    }

    public class RateExceededException : XeroApiException
    {
        public RateExceededException(string message) : base((HttpStatusCode)429, message)
        {
        }
    }
}
