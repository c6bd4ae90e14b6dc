// Stands in for the QuickBooks Online client services (Intuit.Ipp.Core, .Security, .Exception,
// .DataService, .QueryFilter) with only the members the connector calls. Every call is a real
// HTTPS request to the company's v3 API at the context's base URL, in JSON, signed by the
// context's request validator: queries, reads by id and batches of creates and updates. A refused
// token (401) is an InvalidTokenException; a fault the service answers is an IdsException with
// its errors.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Intuit.Ipp.Core;
using Intuit.Ipp.Data;
using Intuit.Ipp.Exception;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace Intuit.Ipp.Security
{
    /// <summary>Signs each request before it is sent.</summary>
    public interface IRequestValidator
    {
        void Authorize(WebRequest webRequest, string requestBody);
    }
}

namespace Intuit.Ipp.Core
{
    public enum IntuitServicesType
    {
        QBO
    }

    public class BaseUrl
    {
        /// <summary>The API's base URL, the production service unless set.</summary>
        public string Qbo { get; set; } = "https://quickbooks.api.intuit.com/";
    }

    public class IppConfiguration
    {
        public BaseUrl BaseUrl { get; } = new BaseUrl();
    }

    /// <summary>The company (realm) the calls are for, where they go and how they are signed.</summary>
    public class ServiceContext
    {
        public ServiceContext(string realmId, IntuitServicesType serviceType, Security.IRequestValidator requestValidator)
        {
            RealmId = realmId;
            RequestValidator = requestValidator;
        }

        public string RealmId { get; }

        public Security.IRequestValidator RequestValidator { get; }

        public IppConfiguration IppConfiguration { get; } = new IppConfiguration();
    }

    /// <summary>Sends a call of the v3 API and reads its JSON answer.</summary>
    internal static class RestHandler
    {
        internal static readonly JsonSerializer Serializer = JsonSerializer.Create(new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore,
            DateParseHandling = DateParseHandling.None,
            Converters = { new StringEnumConverter() }
        });

        internal static JObject Send(ServiceContext context, string method, string path, JToken body = null)
        {
            var request = (HttpWebRequest)WebRequest.Create(context.IppConfiguration.BaseUrl.Qbo.TrimEnd('/') + "/v3/company/" + Uri.EscapeDataString(context.RealmId) + path);
            request.Method = method;
            request.Accept = "application/json";
            var text = body?.ToString(Formatting.None);
            context.RequestValidator.Authorize(request, text);
            if (text != null)
            {
                var bytes = Encoding.UTF8.GetBytes(text);
                request.ContentType = "application/json";
                request.ContentLength = bytes.Length;
                using (var stream = request.GetRequestStream())
                {
                    stream.Write(bytes, 0, bytes.Length);
                }
            }
            try
            {
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    return Read(response);
                }
            }
            catch (WebException ex) when (ex.Response is HttpWebResponse response)
            {
                using (response)
                {
                    JObject answer;
                    try { answer = Read(response); } catch (JsonException) { answer = new JObject(); }
                    var fault = Fault(answer["Fault"] ?? answer["fault"], $"The service answered {(int)response.StatusCode} {response.StatusDescription}.");
                    if (response.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        throw new InvalidTokenException(fault.Message, fault.InnerExceptions);
                    }
                    throw fault;
                }
            }
        }

        private static JObject Read(HttpWebResponse response)
        {
            using (var reader = new JsonTextReader(new StreamReader(response.GetResponseStream(), Encoding.UTF8)) { DateParseHandling = DateParseHandling.None })
            {
                return JObject.Load(reader);
            }
        }

        /// <summary>The exception for a fault the service answered: one error for each it names.</summary>
        internal static IdsException Fault(JToken fault, string otherwise)
        {
            var errors = ((fault?["Error"] ?? fault?["error"]) as JArray ?? new JArray()).Select(e => new IdsError(
                (string)(e["Message"] ?? e["message"]), (string)(e["Detail"] ?? e["detail"]), (string)(e["element"] ?? e["Element"]))).ToList();
            return new IdsException(errors.Count > 0 ? string.Join(" ", errors.Select(e => e.Message + ": " + e.Detail)) : otherwise, errors);
        }

        internal static T ToEntity<T>(JToken json) => json.ToObject<T>(Serializer);

        internal static object ToEntity(JToken json, Type type) => json.ToObject(type, Serializer);

        internal static JObject FromEntity(object entity) => JObject.FromObject(entity, Serializer);
    }
}

namespace Intuit.Ipp.Exception
{
    /// <summary>A call the service refused or could not carry out, with the errors it named.</summary>
    public class IdsException : System.Exception
    {
        public IdsException(string message, List<IdsError> innerExceptions = null) : base(message)
        {
            InnerExceptions = innerExceptions ?? new List<IdsError>();
        }

        public List<IdsError> InnerExceptions { get; }
    }

    /// <summary>The access token was refused: wrong, expired or revoked.</summary>
    public class InvalidTokenException : IdsException
    {
        public InvalidTokenException(string message, List<IdsError> innerExceptions = null) : base(message, innerExceptions)
        {
        }
    }

    /// <summary>One error of a fault: its message, detail and the element it is about.</summary>
    public class IdsError : System.Exception
    {
        public IdsError(string message, string detail, string element) : base(message)
        {
            Detail = detail;
            Element = element;
        }

        public string Detail { get; }

        public string Element { get; }
    }
}

namespace Intuit.Ipp.QueryFilter
{
    /// <summary>Runs the service's query language for records of T.</summary>
    public class QueryService<T> where T : IEntity
    {
        private readonly ServiceContext _context;

        public QueryService(ServiceContext context)
        {
            _context = context;
        }

        public ReadOnlyCollection<T> ExecuteIdsQuery(string idsQuery)
        {
            return Query<T>(_context, idsQuery);
        }

        internal static ReadOnlyCollection<TEntity> Query<TEntity>(ServiceContext context, string query)
        {
            var answer = RestHandler.Send(context, "GET", "/query?query=" + Uri.EscapeDataString(query));
            var records = answer["QueryResponse"]?[typeof(TEntity).Name] as JArray ?? new JArray();
            return records.Select(r => RestHandler.ToEntity<TEntity>(r)).ToList().AsReadOnly();
        }
    }
}

namespace Intuit.Ipp.DataService
{
    public enum ResponseType
    {
        Entity,
        Exception
    }

    public class DataService
    {
        private readonly ServiceContext _context;

        public DataService(ServiceContext context)
        {
            _context = context;
        }

        /// <summary>One page of every record of the entity's type, from the 1-based start position.</summary>
        public ReadOnlyCollection<T> FindAll<T>(T entity, int startPosition = 1, int maxResults = 100) where T : IEntity
        {
            return QueryFilter.QueryService<T>.Query<T>(_context, $"select * from {typeof(T).Name} startPosition {startPosition} maxResults {maxResults}");
        }

        /// <summary>The record with the entity's Id.</summary>
        public T FindById<T>(T entity) where T : IEntity
        {
            var id = (entity as IntuitEntity)?.Id;
            var answer = RestHandler.Send(_context, "GET", $"/{typeof(T).Name.ToLowerInvariant()}/{Uri.EscapeDataString(id ?? "")}");
            return RestHandler.ToEntity<T>(answer[typeof(T).Name]);
        }

        public Batch CreateNewBatch()
        {
            return new Batch(_context);
        }
    }

    /// <summary>Creates and updates sent in one call; each answer carries the id its item was added with.</summary>
    public class Batch
    {
        private readonly ServiceContext _context;
        private readonly List<Tuple<IEntity, string, OperationEnum>> _items = new List<Tuple<IEntity, string, OperationEnum>>();
        private readonly List<IntuitBatchResponse> _responses = new List<IntuitBatchResponse>();

        internal Batch(ServiceContext context)
        {
            _context = context;
        }

        public int Count => _items.Count;

        public ReadOnlyCollection<IntuitBatchResponse> IntuitBatchItemResponses => _responses.AsReadOnly();

        public void Add(IEntity entity, string id, OperationEnum operation)
        {
            _items.Add(Tuple.Create(entity, id, operation));
        }

        public void Execute()
        {
            var request = new JArray(_items.Select(i => new JObject
            {
                ["bId"] = i.Item2,
                ["operation"] = i.Item3.ToString(),
                [i.Item1.GetType().Name] = RestHandler.FromEntity(i.Item1)
            }));
            var answer = RestHandler.Send(_context, "POST", "/batch", new JObject { ["BatchItemRequest"] = request });
            _responses.Clear();
            foreach (JObject item in answer["BatchItemResponse"] as JArray ?? new JArray())
            {
                var sent = _items.First(i => i.Item2 == (string)item["bId"]);
                var type = sent.Item1.GetType();
                var response = new IntuitBatchResponse { Id = sent.Item2 };
                if (item[type.Name] != null)
                {
                    response.ResponseType = ResponseType.Entity;
                    response.Entity = (IEntity)RestHandler.ToEntity(item[type.Name], type);
                }
                else
                {
                    response.ResponseType = ResponseType.Exception;
                    response.Exception = RestHandler.Fault(item["Fault"], "The service gave no answer for the item.");
                }
                _responses.Add(response);
            }
        }
    }

    public class IntuitBatchResponse
    {
        public string Id { get; internal set; }

        public ResponseType ResponseType { get; internal set; }

        public IEntity Entity { get; internal set; }

        public IdsException Exception { get; internal set; }
    }
}
