/*
 * Wraps lookups and JSON handling for a Magento REST API reached through MagentoV2ApiClient.
 * ProductHelper and OrderHelper run the requests, and each keeps a per-instance dictionary of
 * results keyed by ID, so a repeated lookup costs no further call. MagentoRestRequest turns a
 * SearchCriteria into the searchCriteria[...] query parameters used for list searches.
 * MagentoJsonSerializer handles request and response bodies: on output it applies an optional
 * JsonRoot wrapper and CustomObjectConverter, and on input it collects JSON members with no
 * matching property into CustomObject collections instead of failing. SingleOrArrayConverter and
 * the ConditionTypeEnum extensions cover values that may be single or arrays, and the mapping of
 * condition types to operator strings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using RestSharp.Serializers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.MagentoV2.Interfaces;
using Quaberia.Ecommerce.MagentoV2.Objects;

namespace Quaberia.Ecommerce.MagentoV2.ApiClient
{
    #region products.cs
    /// <summary>
    /// Helper class to assist in working with Products
    /// </summary>
    public class ProductHelper
    {
        /// <summary>
        /// Client that every product lookup goes through.
        /// </summary>
        private readonly MagentoV2ApiClient _client;
        /// <summary>
        /// Holds one entry per ID already looked up, including null entries for failed or empty
        /// lookups, so a later call for the same ID returns that null without another request.
        /// </summary>
        private readonly Dictionary<int, Product> _productCache;

        /// <summary>
        /// Initialise the ProductHelper with a client
        /// </summary>
        /// <param name="client">An instance of a MagentoV2ApiClient (or derived) object</param>
        public ProductHelper(MagentoV2ApiClient client)
        {
            _client = client;
            _productCache = new Dictionary<int, Product>();
        }

        /// <summary>
        /// Get product by Product Item ID
        /// </summary>
        /// <param name="id"></param>
        /// <param name="log">Writable log</param>
        /// <returns></returns>
        public Product GetProduct(int? id, ILog log, bool ignoreErrors = false)
        {
            // Null, zero and negative IDs skip the lookup entirely, so the method returns null
            // with no request and no cache entry.
            Product product = null;

            if (id.HasValue && id.Value > 0)
            {
                // A cached null counts as a hit, so an ID that failed before returns null here
                // even when ignoreErrors is false.
                if (_productCache.ContainsKey(id.Value))
                {
                    product = _productCache[id.Value];
                }
                else
                {
                    log.Debug($"Looking up product '{id.Value}'", LogLevelEnum.Task);

                    try
                    {
                        MagentoRestRequest request = new MagentoRestRequest();
                        request.Resource = "products";

                        // Searches by entity_id equality rather than fetching products/{id}, so a
                        // missing product comes back as an empty list instead of an error
                        // response.
                        Filter idFilter = new Filter()
                        {
                            Field = (QuaberiaObject)"entity_id",
                            Value = (QuaberiaObject)id.Value,
                            condition_type_enum = ConditionTypeEnum.Equal
                        };

                        SearchCriteria searchCriteria = new SearchCriteria();
                        // One filter group holding one filter, which AddSearchCriteria encodes
                        // under filter_groups index 0 and filters index 0.
                        searchCriteria.filter_groups.Add(new FilterGroup() { filters = new List<Filter>() { idFilter } });

                        request.AddSearchCriteria(searchCriteria);

                        RestResponse<ListResponse<Product>> response = this._client.Execute<ListResponse<Product>>(request);

                        // If the response, its Data or items is null, the lifted comparison is
                        // false and product stays null. Only the first item is taken when several
                        // match.
                        if (response?.Data?.items?.Count > 0)
                        {
                            product = response.Data.items[0];
                        }

                        // Caches the result even when it is null, so a product that is not found
                        // is not searched for again.
                        _productCache[id.Value] = product;
                    }
                    catch (Exception ex)
                    {
                        // Records the failure before deciding whether to rethrow, so only the
                        // first failing call for an ID throws.
                        _productCache[id.Value] = null;

                        if (ignoreErrors)
                        {
                            log.Warning($"Lookup failed for product '{id.Value}': {ex.Message}");
                        }
                        else
                        {
                            // Wraps the original exception as the inner exception, so the REST or
                            // deserialization failure is kept in the error.
                            throw new Exception($"Lookup failed for product '{id.Value}'", ex);
                        }
                    }
                }
            }

            return product;
        }
    }
    #endregion

    /// <summary>
    /// Reads a JSON value that may be a single item or an array into ArrayOrSingle&lt;T&gt;, and
    /// remembers which form it had so that WriteJson can write the same form back. It only accepts
    /// ArrayOrSingle&lt;T&gt; for the same T.
    /// </summary>
    public class SingleOrArrayConverter<T> : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return (objectType == typeof(ArrayOrSingle<T>));
        }

        public override bool CanRead
        {
            get { return true; }
        }

        public override bool CanWrite
        {
            get { return true; }
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Loads the whole token first, so the array check can look at its type before any
            // conversion is tried.
            var token = Newtonsoft.Json.Linq.JToken.Load(reader);
            var output = new ArrayOrSingle<T>();

            // Any conversion error is swallowed, so the caller gets an ArrayOrSingle whose values
            // may be left unset instead of an exception.
            try
            {
                if (token.Type == Newtonsoft.Json.Linq.JTokenType.Array)
                {
                    output.is_array = true;
                    output.values = token.ToObject<List<T>>();
                }
                else
                {
                    output.is_array = false;
                    // A single value is still stored as a one-item list, so readers can always go
                    // through values.
                    output.values = new List<T>() { token.ToObject<T>() };
                }
            }
            catch {}

            return output;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // If the value is not an ArrayOrSingle<T>, nothing is written.
            var input = value as ArrayOrSingle<T>;

            if (input != null)
            {
                // Writes an array when the value came in as one, or when it holds more than one
                // item, since a single value cannot hold several. Array items go through
                // the WriteValue helper, which falls back to the serializer for other types.
                if (input.is_array || (input.values?.Count > 1) )
                {
                    writer.WriteStartArray();

                    foreach (var item in input.values)
                    {
                        this.WriteValue(writer, item, serializer);
                    }

                    writer.WriteEndArray();
                }
                else if (input != null)
                {
                    // When values is null nothing is written at all. When it is empty,
                    // FirstOrDefault gives default(T), which is written as null for reference
                    // types or as that default for value types, for example 0 for int.
                    if (input.values != null)
                    {
                        T output = input.values.FirstOrDefault();
                        this.WriteValue(writer, output, serializer);
                    }
                }
            }
        }

        /// <summary>
        /// Value types and strings are written as JSON primitives. Other objects go through the
        /// serializer with their runtime type, so a derived type writes its own members and not
        /// only those of T0.
        /// </summary>
        private void WriteValue<T0>(JsonWriter writer, T0 value, JsonSerializer serializer)
        {
            if (value != null)
            {
                var type = value.GetType();

                if (type.IsValueType || type == typeof(string))
                {
                    writer.WriteValue(value);
                }
                else
                {
                    serializer.Serialize(writer, value, type);
                }
            }
            else
            {
                writer.WriteNull();
            }
        }
    }

    #region orders.cs
    /// <summary>
    /// Helper class to assist working with Magento Order objects
    /// </summary>
    public class OrderHelper
    {
        /// <summary>
        /// Client used for every order lookup and search.
        /// </summary>
        private readonly MagentoV2ApiClient _client;
        /// <summary>
        /// Holds one entry per order ID. GetOrder fills it, and GetOrderId also fills it from
        /// increment_id searches. Null entries mark failed or empty lookups.
        /// </summary>
        private readonly Dictionary<int, SalesOrder> _orderCache;

        /// <summary>
        /// Initialise a new OrderHelper
        /// </summary>
        /// <param name="client">An initialised MagentoV2ApiClient object</param>
        public OrderHelper(MagentoV2ApiClient client)
        {
            _client = client;
            _orderCache = new Dictionary<int, SalesOrder>();
        }

        /// <summary>
        /// Get the order object for a given order ID
        /// </summary>
        /// <param name="id">The Magento order ID</param>
        /// <returns></returns>
        public SalesOrder GetOrder(int? id, ILog log, bool ignoreErrors = false)
        {
            SalesOrder existingOrder = null;

            // Unlike GetProduct there is no positive check, so any ID with a value, including 0,
            // is requested.
            if (id.HasValue)
            {
                if (_orderCache.ContainsKey(id.Value))
                {
                    existingOrder = _orderCache[id.Value];
                }
                else
                {
                    try
                    {
                        MagentoRestRequest request = new MagentoRestRequest();
                        // Fetches the order directly by ID instead of through a search.
                        request.Resource = $"orders/{id.Value}";

                        RestResponse<SalesOrder> response = _client.Execute<SalesOrder>(request);
                        // The response Data, possibly null, is both cached and returned.
                        _orderCache[id.Value] = existingOrder = response?.Data;

                    }
                    catch (Exception ex)
                    {
                        // A failure is cached as null, so later calls for this ID return null
                        // without throwing, whatever ignoreErrors is.
                        _orderCache[id.Value] = null;

                        if (ignoreErrors)
                        {
                            log.Warning($"Lookup failed for order ID {id.Value}: {ex.Message}");
                        }
                        else
                        {
                            throw new Exception($"Lookup failed for order ID {id.Value}", ex);
                        }
                    }
                }
            }

            return existingOrder;
        }

        /// <summary>
        /// Get the order ID for a given order, performing a lookup if necessary where no order ID has been set on the order object
        /// </summary>
        /// <param name="order">The Order to check</param>
        /// <returns></returns>
        public int? GetOrderId(SalesOrder order, ILog log, out bool validated)
        {
            // Tries each source in turn and stops at the first one that gives an ID: an entity_id
            // already on the order, then the ID stored in the Truth store for unique_id when
            // external_id is set, then a Magento search by increment_id. validated is set to true
            // only by the search, because only that step confirms the order exists in Magento.
            int? orderId = order.entity_id;
            validated = false;

            // First check for an assigned ID
            if (orderId == null && !string.IsNullOrEmpty(order.external_id))
            {
                // No order ID provided on the order, so we check for the external ID against the unique ID that we may have already
                // stored in the Truth store

                string idString = Core.RunTime.Truth.GetInternalId(order, order.unique_id, null);
                int parsed;

                // The stored ID is a string and is used only if it parses as an int. A non-numeric
                // value leaves orderId null, so the increment_id search can still run.
                if (!string.IsNullOrEmpty(idString) && int.TryParse(idString, out parsed))
                {
                    log.Debug($"Found matching sales order where external_id = {order.external_id}", LogLevelEnum.Task);
                    orderId = parsed;
                }

                if (orderId == null)
                {
                    log.Debug($"No matching sales order found where external_id = {order.external_id}", LogLevelEnum.Task);
                }
            }

            // Runs only when neither the entity_id nor the Truth store gave an ID.
            if (orderId == null && !string.IsNullOrEmpty(order.increment_id))
            {
                // Check for a sales order with matching increment ID
                Filter incrementIdFilter = new Filter()
                {
                    Field = new QuaberiaObject(QuaberiaObjectType.StaticValue, "increment_id"),
                    Value = new QuaberiaObject(QuaberiaObjectType.StaticValue, order.increment_id),
                    condition_type_enum = ConditionTypeEnum.Equal
                };

                // Only whether an order exists and its ID are needed, so one result per page is
                // enough.
                SearchCriteria searchCriteria = new SearchCriteria()
                {
                    page_size = 1
                };

                searchCriteria.filter_groups.Add(new FilterGroup()
                {
                    filters = new List<Filter>() { incrementIdFilter }
                });

                MagentoRestRequest request = new MagentoRestRequest();
                request.Resource = "orders";
                request.AddSearchCriteria(searchCriteria);

                RestResponse<ListResponse<SalesOrder>> existingOrders = _client.Execute<ListResponse<SalesOrder>>(request);

                // A missing response, Data or items list throws. An empty items list just means no
                // match and leaves orderId null.
                if (existingOrders != null && existingOrders.Data != null && existingOrders.Data.items != null)
                {
                    if (existingOrders.Data.items.Count > 0)
                    {
                        log.Debug($"Found matching sales order in Magento where increment_id = {order.increment_id}", LogLevelEnum.Task);
                        // Caches the order found, so a later GetOrder for this ID is answered from
                        // memory.
                        _orderCache[existingOrders.Data.items[0].entity_id.Value] = existingOrders.Data.items[0];
                        orderId = existingOrders.Data.items[0].entity_id;
                        validated = true;
                    }
                }
                else
                {
                    throw new Exception($"An unexpected error occurred when trying to find the sales order with increment_id = {order.increment_id} in Magento");
                }

                if (orderId == null)
                {
                    log.Debug($"No matching sales order found in Magento where increment_id = {order.increment_id}", LogLevelEnum.Task);
                }
            }

            return orderId;
        }

        /// <summary>
        /// Ensures that an order has an order ID set
        /// </summary>
        public bool ValidateOrder(SalesOrder order, ILog log)
        {
            // Writes the resolved ID, possibly null, back onto the order, so the caller's object
            // changes even when validation fails.
            order.entity_id = GetOrderId(order, log, out bool idValidated);

            // Checks existence only when the ID did not come from the Magento search. For example,
            // an order that already has entity_id 42 gets validated false, so GetOrder(42)
            // requests orders/42 and the method returns true only if data came back. A null ID
            // makes GetOrder return null, so the result is false.
            if (!idValidated || !order.entity_id.HasValue)
            {
                // Ensure that the sales order actually exists
                SalesOrder existingOrder = GetOrder(order.entity_id, log);
                return existingOrder != null;
            }

            return true;
        }
    }
    #endregion

    /// <summary>
    /// Converts ConditionTypeEnum to SQL-style operators and to the condition_type codes used in
    /// Magento searchCriteria, and converts those codes back.
    /// </summary>
    public static class ConditionTypeEnumExtensions
    {
        /// <summary>
        /// Any value without a case falls back to the enum member name.
        /// </summary>
        public static string ToSqlString(this ConditionTypeEnum conditionType)
        {
            switch (conditionType)
            {
                case ConditionTypeEnum.Equal:
                    return "=";
                case ConditionTypeEnum.NotEqual:
                    return "!=";
                case ConditionTypeEnum.Like:
                    return "LIKE";
                case ConditionTypeEnum.In:
                    return "IN";
                case ConditionTypeEnum.NotIn:
                    return "NOT IN";
                case ConditionTypeEnum.Null:
                    return "IS NULL";
                case ConditionTypeEnum.NotNull:
                    return "NOT NULL";
                case ConditionTypeEnum.GreaterThan:
                    return ">";
                case ConditionTypeEnum.LessThan:
                    return "<";
                case ConditionTypeEnum.GreaterThanOrEqual:
                    return ">=";
                case ConditionTypeEnum.LessThanOrEqual:
                    return "<=";
            }

            return conditionType.ToString();
        }

        /// <summary>
        /// Gives the short codes that ToConditionTypeEnum accepts, so for example
        /// GreaterThanOrEqual gives "gteq", and "gteq" gives GreaterThanOrEqual again. Values
        /// without a case fall back to the enum member name.
        /// </summary>
        public static string ToMagentoString(this ConditionTypeEnum conditionType)
        {
            switch (conditionType)
            {
                case ConditionTypeEnum.Equal:
                    return "eq";
                case ConditionTypeEnum.NotEqual:
                    return "neq";
                case ConditionTypeEnum.Like:
                    return "like";
                case ConditionTypeEnum.In:
                    return "in";
                case ConditionTypeEnum.NotIn:
                    return "nin";
                case ConditionTypeEnum.Null:
                    return "null";
                case ConditionTypeEnum.NotNull:
                    return "notnull";
                case ConditionTypeEnum.GreaterThan:
                    return "gt";
                case ConditionTypeEnum.LessThan:
                    return "lt";
                case ConditionTypeEnum.GreaterThanOrEqual:
                    return "gteq";
                case ConditionTypeEnum.LessThanOrEqual:
                    return "lteq";
            }

            return conditionType.ToString();
        }

        /// <summary>
        /// Matches are exact and case-sensitive. Any other string, including null, goes to the
        /// default branch and throws.
        /// </summary>
        public static ConditionTypeEnum ToConditionTypeEnum(this string conditionType)
        {
            switch (conditionType)
            {
                case "eq":
                    return ConditionTypeEnum.Equal;
                case "neq":
                    return ConditionTypeEnum.NotEqual;
                case "like":
                    return ConditionTypeEnum.Like;
                case "in":
                    return ConditionTypeEnum.In;
                case "nin":
                    return ConditionTypeEnum.NotIn;
                case "null":
                    return ConditionTypeEnum.Null;
                case "notnull":
                    return ConditionTypeEnum.NotNull;
                case "gt":
                    return ConditionTypeEnum.GreaterThan;
                case "lt":
                    return ConditionTypeEnum.LessThan;
                case "gteq":
                    return ConditionTypeEnum.GreaterThanOrEqual;
                case "lteq":
                    return ConditionTypeEnum.LessThanOrEqual;
                default:
                    throw new Exception($"The condition_type {conditionType} was not recognised.");
            }
        }
    }


    /// <summary>
    /// Write-only converter for subclasses of CustomObject (not CustomObject itself). It writes the
    /// object's declared members and then adds its CustomValues entries as extra members of the
    /// same JSON object. Reading throws NotSupportedException.
    /// </summary>
    class CustomObjectConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType.IsSubclassOf(typeof(CustomObject));
        }


        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            string json;

            using (var stringWriter = new StringWriter())
            {
                using (JsonWriter jsonWriter = new JsonTextWriter(stringWriter))
                {
                    // This serializer does not have this converter registered, so the declared
                    // members are written in standard form without coming back here. Null members
                    // are left out.
                    var jsSerializer = new JsonSerializer
                    {
                        NullValueHandling = NullValueHandling.Ignore
                    };
                    jsSerializer.Serialize(jsonWriter, value);

                    json = stringWriter.ToString();
                }
            }

            // Removes the outer braces of the standard serialization, so the custom entries can be
            // added inside the same object. An object with no declared output serializes as "{}",
            // which leaves an empty string here. The custom entries are then added without a
            // leading comma.
            json = json.Substring(1, json.Length - 2);
       
            // The custom entries are built in a separate string so that a comma is put before them
            // only when the standard part is not empty. For example, "id":1 plus "color":"red"
            // becomes "id":1,"color":"red".
            if (value is CustomObject)
            {
                string customElementsJson = string.Empty;
                OutputObjectValues(ref customElementsJson, value as CustomObject);

                if (!string.IsNullOrWhiteSpace(customElementsJson))
                {
                    json += string.IsNullOrWhiteSpace(json) ? customElementsJson : $",{customElementsJson}";
                }
            }

            writer.WriteStartObject();
            // The combined text goes between the braces exactly as built, so every part must
            // already be valid JSON member text.
            writer.WriteRaw(json);
            writer.WriteEndObject();
        }

        /// <summary>
        /// Appends one custom entry as JSON text. Outside an array it is written as a "name":value
        /// member, and inside an array it is written as a bare value. Names and values are escaped
        /// with JsonConvert.ToString. An entry of any other type appends nothing.
        /// </summary>
        private void AppendToJSONString(ref string json, object value, bool inArray)
        {
            if (value is CustomValue)
            {
                var customValue = value as CustomValue;

                if (!inArray && string.IsNullOrEmpty(customValue.Name))
                {
                    throw new Exception("Invalid XML provided: CustomValue not contained within an array must have a Name");
                }

                // Values are always written as JSON strings from ToString, so a value of 5 becomes
                // "5" and null becomes "".
                json += $"{(!inArray ? $"{JsonConvert.ToString(customValue.Name)}:" : string.Empty)}{JsonConvert.ToString(customValue.Value != null ? customValue.Value.ToString() : string.Empty)}";
                return;
            }

            if (value is CustomArray)
            {
                var customArray = value as CustomArray;

                // A CustomArray requires a name in every position, inside an array or not, and the
                // name is always written.
                if (string.IsNullOrEmpty(customArray.Name))
                {
                    throw new Exception("Invalid XML provided: CustomArray must have a Name");
                }

                json += $"{JsonConvert.ToString(customArray.Name)}:[";

                for (int i = 0; i < customArray.CustomValues.Count; i++)
                {
                    Quaberia.Ecommerce.MagentoV2.Objects.BaseCustomEntry customValue = customArray.CustomValues[i];
                    AppendToJSONString(ref json, customValue, true);

                    // Puts a comma between items but not after the last one.
                    if (i < customArray.CustomValues.Count - 1)
                    {
                        json += ",";
                    }
                }

                json += "]";

                return;
            }

            if (value is CustomObject)
            {
                var customObject = value as CustomObject;

                if (!inArray && string.IsNullOrEmpty(customObject.Name))
                {
                    throw new Exception("Invalid XML provided: CustomObject not contained within an array must have a Name");
                }

                if (!inArray)
                {
                    json += $"{JsonConvert.ToString(customObject.Name)}:";
                }

                // A nested object's entries are written between their own braces through
                // OutputObjectValues, which calls this method again for each entry.
                json += "{";

                OutputObjectValues(ref json, customObject);

                json += "}";
            }
        }
        /// <summary>
        /// Writes an object's entries as named members separated by commas, with no surrounding
        /// braces. Callers add the braces, or merge the text into an object that is already open.
        /// </summary>
        private void OutputObjectValues(ref string json, CustomObject customObject)
        {
            for (int i = 0; i < customObject.CustomValues.Count; i++)
            {
                Quaberia.Ecommerce.MagentoV2.Objects.BaseCustomEntry customValue = customObject.CustomValues[i];
                AppendToJSONString(ref json, customValue, false);

                if (i < customObject.CustomValues.Count - 1)
                {
                    json += ",";
                }
            }
        }

    }

    #region BaseModels.cs
    /// <summary>
    /// Fields of an error or status response body, in the same lowercase form as the JSON keys.
    /// ListResponse adds its list fields to these.
    /// </summary>
    public class BaseResponse
    {
        public string message { get; set; }

        public List<Error> errors { get; set; }

        public int code { get; set; }

        public List<Parameter> parameters { get; set; }

        public string trace { get; set; }
    }

    public class Error
    {
        public string message { get; set; }

        public List<Parameter> parameters { get; set; }
    }

    /// <summary>
    /// Property names match the JSON keys exactly, including the camelCase fieldName and
    /// fieldValue.
    /// </summary>
    public class Parameter
    {
        public string resources { get; set; }
        public string fieldName { get; set; }
        public string fieldValue { get; set; }
    }
    #endregion

    #region XmlRoot.cs
    /// <summary>
    /// Names the outer JSON property that MagentoJsonSerializer.Serialize wraps a serialized object
    /// in. Only an attribute placed directly on the object's type is read.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class JsonRootAttribute : Attribute
    {
        public JsonRootAttribute(string root)
        {
            RootName = root;
        }

        public string RootName { get; set; }
    }
    #endregion

    /// <summary>
    /// Acts as RestSharp's combined serializer, serializer and deserializer at once: the Serializer
    /// and Deserializer properties both return this same instance. One CustomObjectConverter is
    /// created per instance and shared by every Serialize call.
    /// </summary>
    public class MagentoJsonSerializer : RestSharp.Serializers.IRestSerializer, RestSharp.Serializers.ISerializer, RestSharp.Serializers.IDeserializer
    {
        private Quaberia.Ecommerce.MagentoV2.ApiClient.CustomObjectConverter _converter;
        /// <summary>
        /// Null leaves Json.NET's own TypeNameHandling in effect. A value is applied to every
        /// Serialize call.
        /// </summary>
        private TypeNameHandling? _typeNameHandling;

        public RestSharp.Serializers.ISerializer Serializer
        {
            get
            {
                return this;
            }
        }

        public RestSharp.Serializers.IDeserializer Deserializer
        {
            get
            {
                return this;
            }
        }

        public RestSharp.Serializers.SupportsContentType SupportsContentType
        {
            get
            {
                return IsSupportedContentType;
            }
        }

        public RestSharp.DataFormat DataFormat { get; }

        public string ContentType { get; set; }
        public string[] AcceptedContentTypes { get; } = new string[]
        {
            "application/json", 
            "text/json", 
            "text/x-json", 
            "text/javascript", 
            "*+json"
        };

        public MagentoJsonSerializer()
        {
            ContentType = "application/json";
            _converter = new Quaberia.Ecommerce.MagentoV2.ApiClient.CustomObjectConverter();
            _typeNameHandling = null;
        }

        public MagentoJsonSerializer(TypeNameHandling typeNameHandling)
        {
            ContentType = "application/json";
            _converter = new Quaberia.Ecommerce.MagentoV2.ApiClient.CustomObjectConverter();
            _typeNameHandling = typeNameHandling;
        }

        /// <summary>
        /// Uses exact, case-sensitive comparison, so "*+json" only matches that literal text and
        /// "application/json; charset=utf-8" does not match.
        /// </summary>
        public bool IsSupportedContentType(string contentType)
        {
            return AcceptedContentTypes.Any(c => c.Equals(contentType, StringComparison.Ordinal));
        }

        public string Serialize(object obj)
        {
            // obj must not be null, because its runtime type is read to find the root name.
            var rootName = GetJsonRootName(obj.GetType());
            
            var jsSerializer = new JsonSerializer
            {
                NullValueHandling = NullValueHandling.Ignore
            };
            jsSerializer.Converters.Add(_converter);

            if (_typeNameHandling.HasValue)
            {
                jsSerializer.TypeNameHandling = _typeNameHandling.Value;
            }
                
            using (var stringWriter = new StringWriter())
            {
                using (var jsonWriter = new JsonTextWriter(stringWriter))
                {
                    jsSerializer.Serialize(jsonWriter, obj);

                    if (!string.IsNullOrEmpty(rootName))
                    {
                        // For example, root name "order" and body {"id":1} give
                        // {"order":{"id":1}}. The root name is inserted without escaping.
                        return "{" + "\"" + rootName + "\":" + stringWriter.ToString() + "}";
                    }
                    
                    return stringWriter.ToString();
                }
            }
        }

        /// <summary>
        /// Serializes only the parameter's Value, in the same way as the object overload.
        /// </summary>
        public string Serialize(RestSharp.Parameter parameter)
        {
            return Serialize(parameter.Value);
        }

        public static string GetJsonRootName(Type type)
        {
            // inherit is false, so an attribute declared only on a base type is ignored and the
            // result is null.
            object[] attributes = type.GetCustomAttributes(typeof(Quaberia.Ecommerce.MagentoV2.ApiClient.JsonRootAttribute), false);
            string output = null;

            if (attributes.Length > 0)
            {
                output = (attributes[0] as Quaberia.Ecommerce.MagentoV2.ApiClient.JsonRootAttribute).RootName;
            }

            return output;
        }
        
        #region Deserializer

        /// <summary>
        /// Parses the content twice. The JToken kept in obj lets the error handler look up the raw
        /// JSON at a failing path, while the typed result comes from a separate streaming pass.
        /// Invalid or empty content makes JToken.Parse throw before any typed reading starts.
        /// </summary>
        public T Deserialize<T>(RestSharp.RestResponse response)
        {
            T output = default(T);
            Newtonsoft.Json.Linq.JToken obj = Newtonsoft.Json.Linq.JToken.Parse(response.Content);

            JsonSerializer jsSerializer = new JsonSerializer();
            jsSerializer.Converters.Add(new NullableDateTimeConverter());
            // Makes every JSON member with no matching property raise an error event, which the
            // handler below either absorbs or turns into CustomObject entries.
            jsSerializer.MissingMemberHandling = MissingMemberHandling.Error;

            jsSerializer.Error += (sender, eventArgs) =>
            {
                // Turns a Json.NET path into steps for GetTokenByPath. For example,
                // "items[0].extra" becomes "items", "0]" and "extra". The trailing bracket is
                // removed later.
                var parts = eventArgs.ErrorContext.Path.Split('.', '[');
                var message = eventArgs.ErrorContext.Error.Message.ToLower();

                // Errors are told apart by the lowercased text of Json.NET's messages, so the
                // cases below rely on that wording.
                if (message.Contains("could not find member"))
                {
                    // Member was not found, we can treat a CustomObject as a "catch-all" in case custom values are returned in the data rather
                    // than being explicitly in the CustomValues collection
                    if (eventArgs.CurrentObject is CustomObject)
                    {
                        // A top-level "message" member left unhandled makes the error propagate,
                        // so Deserialize throws for it.
                        if (parts != null && (parts.Length == 1) && (parts[0] == "message"))
                        {
                            // Special case for parsing the property "message" - we have no data available to return as a value
                            eventArgs.ErrorContext.Handled = false;
                        }
                        else
                        {
                            // Look up the token by the specified path
                            var token = GetTokenByPath(obj, parts, out bool inArray);
                            var customObject = eventArgs.CurrentObject as Quaberia.Ecommerce.MagentoV2.Interfaces.ICustomValueCollection;

                            // Add the value to the current CustomObject collection
                            ReadCustomObject(token, customObject, inArray);
                            eventArgs.ErrorContext.Handled = true;
                        }
                    }
                    else
                    {
                        // Ignore all member not found errors
                        eventArgs.ErrorContext.Handled = true;
                    }
                }
                else if (message.Contains("cannot deserialize the current json array"))
                {
                    // In some cases we will get an error if we try and deserialize an empty array, so we need to account for that
                    var token = GetTokenByPath(obj, parts, out bool inArray);
                    // Handled only when the token at the path is an empty array, for example []
                    // arriving where an object is expected. Any other array mismatch propagates.
                    eventArgs.ErrorContext.Handled = token is Newtonsoft.Json.Linq.JArray arr && arr.Count == 0;
                }
                else
                {
                    // Every other error propagates and makes Deserialize throw.
                    eventArgs.ErrorContext.Handled = false;
                }
            };


            // The content is encoded back to UTF-8 bytes so that it can be read as a stream by the
            // JsonTextReader.
            using (var ms = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(response.Content)))
            using (var sr = new StreamReader(ms))
            using (JsonReader jsonTextReader = new JsonTextReader(sr))
            {
                output = jsSerializer.Deserialize<T>(jsonTextReader);
            }

            return output;
        }

        /// <summary>
        /// Follows split path steps from the root token: object steps use the key as a property
        /// name, and array steps strip the trailing ']' and parse the index. For example, "items",
        /// "1]", "sku" goes from the root object to the items array, then to element 1, then to its
        /// sku value. inArray shows only whether the last step was an array index.
        /// </summary>
        private Newtonsoft.Json.Linq.JToken GetTokenByPath(Newtonsoft.Json.Linq.JToken input, string[] pathParts, out bool inArray)
        {
            var output = input;

            inArray = false;

            for (int i = 0; i < pathParts.Length; i++)
            {
                string key = pathParts[i];

                // Once a step finds nothing, output stays null and the remaining steps are
                // skipped, so the method returns null.
                if (output != null)
                {
                    if (output is Newtonsoft.Json.Linq.JObject)
                    {
                        output = output[key];
                        inArray = false;
                    }
                    else if (output is Newtonsoft.Json.Linq.JArray && key != string.Empty)
                    {
                        key = key.Substring(0, key.Length - 1);
                        // An index that does not parse becomes 0, so element 0 is used.
                        _ = int.TryParse(key, out var result);
                        output = (output as Newtonsoft.Json.Linq.JArray)[result];

                        inArray = true;
                    }
                    else if (output is Newtonsoft.Json.Linq.JProperty)
                    {
                        output = output[key];
                        inArray = false;
                    }
                }
            }

            return output;
        }

        /// <summary>
        /// Turns raw JSON into custom entries. Arrays become a CustomArray whose items are added
        /// unnamed, primitive values become a CustomValue holding the text form, and any other
        /// token becomes a CustomObject built from its children. Names are taken from the text
        /// after the last '.' in the token path, so "items[0].extra_info" gives "extra_info".
        /// </summary>
        private void ReadCustomObject(Newtonsoft.Json.Linq.JToken value, ICustomValueCollection targetCustomObject, bool inArray)
        {
            if (value is Newtonsoft.Json.Linq.JArray)
            {
                var customValue = value as Newtonsoft.Json.Linq.JArray;
                var customArray = new CustomArray()
                {
                    Name = customValue.Path.Substring(customValue.Path.LastIndexOf('.') + 1)
                };

                foreach (var item in customValue)
                {
                    ReadCustomObject(item, customArray, true);
                }

                targetCustomObject.CustomValues.Add(customArray);
            }
            else if (value is Newtonsoft.Json.Linq.JProperty || value is Newtonsoft.Json.Linq.JValue)
            {
                var customValue = new CustomValue();

                // Items inside an array get no name, which matches AppendToJSONString writing
                // array items without names.
                if (!inArray)
                {
                    customValue.Name = value.Path.Substring(value.Path.LastIndexOf('.') + 1);
                }

                customValue.Value = value.ToString();
                targetCustomObject.CustomValues.Add(customValue);
            }
            else
            {
                var groupedValue = new CustomObject();

                if (!inArray)
                {
                    groupedValue.Name = value.Path.Substring(value.Path.LastIndexOf('.') + 1);
                }

                // Values() yields the child values of the object's properties. Each one is named
                // from its own path, since inArray is false.
                foreach (var item in value.Values())
                {
                    ReadCustomObject(item, groupedValue, false);
                }

                targetCustomObject.CustomValues.Add(groupedValue);
            }
        }
        #endregion
    }

    #region ListResponse.cs
    /// <summary>
    /// Paged list response: the matching items, the search criteria the request used, and
    /// total_count, the total number of matches.
    /// </summary>
    public class ListResponse<T> : BaseResponse
    {
        public List<T> items { get; set; }
        public SearchCriteria search_criteria { get; set; }
        public int total_count { get; set; }
    }
    #endregion

    #region MagentoRestRequest.cs
    public class MagentoRestRequest : RestSharp.RestRequest
    {
        public MagentoRestRequest()
        {
            // Marks request bodies as JSON, so RestSharp serializes them through its JSON
            // serializer.
            RequestFormat = RestSharp.DataFormat.Json;
        }

        public MagentoRestRequest(TypeNameHandling typeNameHandling)
        {
            RequestFormat = RestSharp.DataFormat.Json;
        }

        /// <summary>
        /// Every query-string parameter is removed first, not only earlier searchCriteria ones, so
        /// calling this again replaces the previous search instead of adding to it.
        /// </summary>
        public void AddSearchCriteria(SearchCriteria criteria)
        {
            // Reset the search criteria (there should only be one)
            while (this.Parameters.Any(p => p.Type == RestSharp.ParameterType.QueryString))
            {
                this.Parameters.RemoveParameter(this.Parameters.First(p => p.Type == RestSharp.ParameterType.QueryString));
            }

            for (int groupIndex = 0; groupIndex < criteria.filter_groups.Count; groupIndex++)
            {
                FilterGroup filterGroup = criteria.filter_groups[groupIndex];

                for (var filterIndex = 0; filterIndex < filterGroup.filters.Count; filterIndex++)
                {
                    Filter filter = filterGroup.filters[filterIndex];

                    // Field and Value go through the explicit QuaberiaObject-to-string conversion
                    // before being encoded.
                    var field = (string) filter.Field;
                    var val = (string) filter.Value;

                    // Groups and filters are numbered by their position in the lists, so the first
                    // filter of the first group goes under [filter_groups][0][filters][0]. The
                    // final true asks RestSharp to URL-encode the value.
                    this.AddQueryParameter(string.Format("searchCriteria[filter_groups][{0}][filters][{1}][field]", groupIndex, filterIndex), field, true);
                    this.AddQueryParameter(string.Format("searchCriteria[filter_groups][{0}][filters][{1}][value]", groupIndex, filterIndex), val, true);
                    this.AddQueryParameter(string.Format("searchCriteria[filter_groups][{0}][filters][{1}][condition_type]", groupIndex, filterIndex), filter.condition_type, true);
                }
            }

            for (var sortIndex = 0; sortIndex < criteria.sort_orders.Count; sortIndex++)
            {
                SortOrder sortOrder = criteria.sort_orders[sortIndex];

                this.AddQueryParameter(string.Format("searchCriteria[sortOrders][{0}][field]", sortIndex), sortOrder.field, true);
                // Direction is sent as its ToString form.
                this.AddQueryParameter(string.Format("searchCriteria[sortOrders][{0}][direction]", sortIndex), sortOrder.direction.ToString(), true);
            }

            // Page size and current page are always sent, even when never set, using whatever
            // values the criteria hold.
            this.AddQueryParameter("searchCriteria[pageSize]", criteria.page_size.ToString(), true);
            this.AddQueryParameter("searchCriteria[currentPage]", criteria.current_page.ToString(), true);
        }
    }
    #endregion
}
