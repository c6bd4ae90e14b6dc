/*
 * Wraps a SOAP purchasing service so callers can read, create, update and delete purchase orders
 * and their line items, list open product demands, turn demands into a purchase order, and search
 * purchase orders, each in an async and a sync form. PurchasingApi keeps one lazily built SOAP
 * client plus credentials, a cookie and a client id, all fixed at construction. Every public
 * method follows the same order: check arguments, make sure the endpoint URI and client exist,
 * open an operation-context scope, attach the Cookie and clientId HTTP headers, apply the timeout,
 * call the service, then map the service types back to local ones through MappingHelper. Any
 * failure, argument checks included, is passed through GetAccurateException before being rethrown.
 * The four exception classes carry only the standard constructors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;

namespace DorteRen
{
    /// <summary>
    /// Exception type with the usual four constructors; it adds no fields of its own, so message
    /// and inner exception are all it carries.
    /// </summary>
    [Serializable]
    public class PurchaseOrderLineItemUpdateException : Exception
    {
        public PurchaseOrderLineItemUpdateException()
        {
        }

        public PurchaseOrderLineItemUpdateException(string message)
            : base(message)
        {
        }

        public PurchaseOrderLineItemUpdateException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Serialization constructor; together with the Serializable attribute it lets the
        /// exception be rebuilt by runtime serialization from the stored info and context.
        /// </summary>
        public PurchaseOrderLineItemUpdateException(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// Exception type with the usual four constructors and no extra state.
    /// </summary>
    [Serializable]
    public class PurchaseOrderUpdateException : Exception
    {
        public PurchaseOrderUpdateException()
        {
        }

        public PurchaseOrderUpdateException(string message)
            : base(message)
        {
        }

        public PurchaseOrderUpdateException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Serialization constructor so the type can be rebuilt from serialized data, matching the
        /// Serializable attribute.
        /// </summary>
        public PurchaseOrderUpdateException(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// Client for the purchasing SOAP service. Construction does no network work; the endpoint URI
    /// and SOAP client are built on the first call, or earlier if MaxReceivedMessageSize is set.
    /// All methods share one client and one credentials object.
    /// </summary>
    public class PurchasingApi : VelriRenApiBase
    {
        #region fields and properties

        /// <summary>
        /// The generated SOAP client; null until setUrlIfNeeded or resetSoapClient creates it, and
        /// replaced whole whenever MaxReceivedMessageSize changes.
        /// </summary>
        PurchasingApiService.PurchasingApiSoapClient purchasingApi;

        /// <summary>
        /// Service credentials built once in the constructor and passed as the first argument of
        /// every service call.
        /// </summary>
        private readonly PurchasingApiService.ApiCredentials credentials;
        /// <summary>
        /// Endpoint built by setUri; only meaningful once _wasUriSet is true.
        /// </summary>
        private Uri uri;
        private readonly string _company;
        private readonly string _site;
        /// <summary>
        /// Value sent on every request inside the Cookie header, after the cw-app-id= prefix.
        /// </summary>
        private readonly string _cookie;
        /// <summary>
        /// Sent on every request as the clientId header; unlike the other constructor arguments it
        /// is not checked for empty.
        /// </summary>
        private readonly string _clientId;
        /// <summary>
        /// Guards setUri so the endpoint, and the GetCodeBase lookup behind it, are worked out at
        /// most once per instance.
        /// </summary>
        private bool _wasUriSet;
        /// <summary>
        /// Path segment placed between the site and apis/2.0 in the URI; filled by GetCodeBase the
        /// first time setUri runs and reused afterwards.
        /// </summary>
        private string _codebase;
        /// <summary>
        /// Converts between local model types and the generated service types in both directions.
        /// </summary>
        private readonly MappingHelper mappingHelper;
        /// <summary>
        /// Passed to the HTTPS binding when the client is built; starts at Int32.MaxValue.
        /// </summary>
        private long _maxReceivedMessageSize;
        /// <summary>
        /// Copied onto the client channel just before each call rather than baked into the binding.
        /// </summary>
        private TimeSpan _operationTimeout;

        /// <summary>
        /// Changing this does not rebuild the client; every method writes the value onto
        /// InnerChannel.OperationTimeout right before its request, so the new value takes effect on
        /// the next call.
        /// </summary>
        public TimeSpan OperationTimeout
        {
            get { return _operationTimeout; }
            set
            {
                _operationTimeout = value;
            }
        }

        /// <summary>
        /// Unlike OperationTimeout, a binding setting, so a change needs a new client.
        /// </summary>
        public long MaxReceivedMessageSize
        {
            get { return _maxReceivedMessageSize; }
            set
            {
                // Stored first so that a later lazy build in setUrlIfNeeded would also use this
                // size.
                _maxReceivedMessageSize = value;
                // Rebuilds the client straight away; if no call has happened yet this also
                // triggers setUri and its GetCodeBase lookup.
                resetSoapClient(value);
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor to use CW Manage Purchasing API
        /// </summary>
        public PurchasingApi(string site, string company, string integratorLoginUserName, string integratorLoginPassword, string cookie, string clientId)
        {
            #region checks

            // Five of the six values must be non-null and non-empty; clientId is deliberately
            // outside this check and may be null or empty.
            if (string.IsNullOrEmpty(site)
                || string.IsNullOrEmpty(company)
                || string.IsNullOrEmpty(integratorLoginUserName)
                || string.IsNullOrEmpty(integratorLoginPassword)
                || string.IsNullOrEmpty(cookie)
                )
            {
                // Raised before any field is set, so a half-built instance never escapes.
                throw new ArgumentException("All fields are required");
            }

            #endregion

            // No client or URI is created here; both wait for the first request.
            mappingHelper = new MappingHelper();
            // Default receive limit is the largest Int32, so responses are effectively unbounded
            // unless a caller lowers it.
            _maxReceivedMessageSize = Int32.MaxValue;
            // Default per-call timeout of one minute.
            _operationTimeout = TimeSpan.FromMinutes(1);
            _company = company;
            _site = RemoveProtocolIfPassed(site);
            _cookie = cookie;
            _clientId = clientId;
            _wasUriSet = false;
            // The company value is used twice: as CompanyId here and, with the site, for the
            // GetCodeBase lookup in setUri.
            credentials = new PurchasingApiService.ApiCredentials
            {
                CompanyId = company,
                IntegratorLoginId = integratorLoginUserName,
                IntegratorPassword = integratorLoginPassword,
            };
        }

        /// <summary>
        /// Convenience overload that unpacks a Credentials object into the main constructor, so the
        /// same empty-value checks apply; a null credentials argument fails while reading its
        /// properties.
        /// </summary>
        public PurchasingApi(Credentials credentials)
            : this(
                credentials.Site,
                credentials.Company,
                credentials.IntegratorLoginUsername,
                credentials.IntegratorLoginPassword,
                credentials.Cookie,
                credentials.ClientID)
        {
        }

        #endregion Constructors

        #region Async methods

        #region purchase order

        /// <summary>
        /// Async fetch of one purchase order by id. The service result is mapped to a local
        /// PurchaseOrder; a null result is handed to the mapper as is.
        /// </summary>
        public async Task<PurchaseOrder> GetPurchaseOrderAsync(int id)
        {
            try
            {
                // Only negative ids are rejected, so 0 passes through to the service. Because this
                // throw sits inside the try, it also goes through GetAccurateException.
                if (id < 0) throw new ArgumentException("Please enter all required parameters");
                // Must run before the scope line, which reads purchasingApi.InnerChannel; on a
                // fresh instance purchasingApi is still null.
                setUrlIfNeeded();
                // FlowingOperationContextScope and ContinueOnScope are used instead of a plain
                // OperationContextScope, which is bound to the thread that created it and does not
                // carry across an await.
                using (var scope = new FlowingOperationContextScope(purchasingApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    // The cookie is sent as cw-app-id=<cookie>; with _cookie "abc" the header
                    // value is cw-app-id=abc.
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    // Headers only reach the wire once stored under
                    // HttpRequestMessageProperty.Name in the current context's outgoing message
                    // properties, which is why this must happen inside the scope.
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    // Reapplied on every call so a changed OperationTimeout takes effect without
                    // rebuilding the client.
                    purchasingApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // The async proxy returns a response wrapper, so the actual order is read from
                    // res.Body below.
                    var res = await purchasingApi.GetPurchaseOrderAsync(credentials, id).ContinueOnScope(scope);

                    // Result is converted back to the local PurchaseOrder type before leaving the
                    // scope.
                    return mappingHelper.GetLocalPurchaseOrder(res.Body.GetPurchaseOrderResult);
                }
            }
            catch (Exception ex)
            {
                // Every exception, including the argument check above, is replaced by whatever
                // GetAccurateException returns.
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Async create or update: the local update values are mapped onto a new service object,
        /// sent, and the order the service returns is mapped back.
        /// </summary>
        public async Task<PurchaseOrder> AddOrUpdatePurchaseOrderAsync(PurchaseOrderUpdateValues updateValues)
        {
            try
            {
                // Only null is rejected; the contents of updateValues are not checked here.
                if (updateValues == null) throw new ArgumentException("Please enter all required parameters");
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(purchasingApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    purchasingApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // Mapping into a freshly created service object means no state carries over
                    // from earlier calls.
                    var apiPurchaseOrderUpdateValues = mappingHelper.GetApiPurchaseOrderUpdateValues(
                        updateValues,
                        new PurchasingApiService.PurchaseOrderUpdateValues());

                    var res =
                        await
                        purchasingApi.AddOrUpdatePurchaseOrderAsync(credentials, apiPurchaseOrderUpdateValues)
                                     .ContinueOnScope(scope);

                    // Returns the order as the service reports it after the save, not the values
                    // that were sent.
                    return mappingHelper.GetLocalPurchaseOrder(res.Body.AddOrUpdatePurchaseOrderResult);
                }
            }
            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Async delete by id; nothing is returned, so success is signalled only by the absence of
        /// an exception.
        /// </summary>
        public async Task DeletePurchaseOrderAsync(int id)
        {
            try
            {
                if (id < 0) throw new ArgumentException("Please enter all required parameters");
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(purchasingApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    purchasingApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // The awaited task is still bound to the scope so the outgoing headers stay
                    // attached until the call finishes.
                    await purchasingApi.DeletePurchaseOrderAsync(credentials, id).ContinueOnScope(scope);
                }
            }
            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }
        }

        #endregion

        #region purchase order line item

        /// <summary>
        /// Async add or update of one line item on the purchase order given by purchaseOrderId; the
        /// service result is mapped back to a local line item.
        /// </summary>
        public async Task<PurchaseOrderLineItem> AddOrUpdatePurchaseOrderLineItemAsync(int purchaseOrderId, PurchaseOrderLineItem lineItem)
        {
            try
            {
                // Either a negative order id or a null line item fails; order id 0 is accepted.
                if (purchaseOrderId < 0 || lineItem == null) throw new ArgumentException("Please enter all required parameters");
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(purchasingApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    purchasingApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // The local line item is copied onto a new service line item; the order id
                    // travels as a separate argument, not inside the item.
                    var apiPurchaseOrderLineItem = mappingHelper.GetApiPurchaseOrderLineItem(
                        lineItem,
                        new PurchasingApiService.PurchaseOrderLineItem());

                    var res =
                            await
                            purchasingApi
                                .AddOrUpdatePurchaseOrderLineItemAsync(credentials, purchaseOrderId, apiPurchaseOrderLineItem)
                                .ContinueOnScope(scope);

                    // The returned item reflects what the service stored.
                    return mappingHelper.GetLocalPurchaseOrderLineItem(res.Body.AddOrUpdatePurchaseOrderLineItemResult);
                }
            }
            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Async delete of a single line item by its own id; no purchase order id is needed.
        /// </summary>
        public async Task DeletePurchaseOrderLineItemAsync(int id)
        {
            try
            {
                if (id < 0) throw new ArgumentException("Please enter all required parameters");
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(purchasingApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    purchasingApi.InnerChannel.OperationTimeout = _operationTimeout;
                    await purchasingApi.DeletePurchaseOrderLineItemAsync(credentials, id).ContinueOnScope(scope);
                }
            }
            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }
        }

        #endregion

        #region manual actions

        /// <summary>
        /// Async list of open product demands; the flag is passed straight to the service to decide
        /// whether demands already covered by warehouse stock are included.
        /// </summary>
        public async Task<List<ProductDemand>> GetAllOpenProductDemandsAsync(bool includeDemandsFullySatisfiedByWarehouseStock)
        {
            try
            {
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(purchasingApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    purchasingApi.InnerChannel.OperationTimeout = _operationTimeout;
                    var res =
                        await
                        purchasingApi.GetAllOpenProductDemandsAsync(
                        credentials,
                        includeDemandsFullySatisfiedByWarehouseStock)
                                     .ContinueOnScope(scope);

                    // A null or empty service result both become a new empty list, so callers
                    // never receive null.
                    if (res.Body.GetAllOpenProductDemandsResult == null || res.Body.GetAllOpenProductDemandsResult.Count <= 0)
                        return new List<ProductDemand>();
                    // Each service demand is mapped one by one; order is kept as the service
                    // returned it.
                    return
                        res.Body.GetAllOpenProductDemandsResult.Select(
                            r => mappingHelper.GetLocalProductDemand(r)).ToList();
                }
            }
            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Async creation of a purchase order from demand references for one vendor; the service
        /// builds the order and the mapped result is returned.
        /// </summary>
        public async Task<PurchaseOrder> CreatePurchaseOrderFromProductDemandsActionAsync(List<ProductDemandReference> demands, string vendorCompanyId)
        {
            try
            {
                // A null list or empty vendor id is rejected, but an empty list is allowed
                // through.
                if (demands == null || string.IsNullOrEmpty(vendorCompanyId))
                    throw new ArgumentException("Please enter all required parameters");
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(purchasingApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    purchasingApi.InnerChannel.OperationTimeout = _operationTimeout;
                    List<PurchasingApiService.ProductDemandReference> productDemands = new List<PurchasingApiService.ProductDemandReference>();
                    // With an empty demands list the loop is skipped and an empty list is sent to
                    // the service.
                    if (demands != null && demands.Count > 0)
                    {
                        foreach (var demand in demands)
                        {
                            productDemands.Add(mappingHelper.GetApiProductDemandReference(demand,
                                new PurchasingApiService.ProductDemandReference()));
                        }
                    }

                    // The mapped references and vendor id go out in a single request.
                    var res =
                        await
                        purchasingApi.CreatePurchaseOrderFromProductDemandsActionAsync(credentials, productDemands, vendorCompanyId)
                                     .ContinueOnScope(scope);

                    return mappingHelper.GetLocalPurchaseOrder(res.Body.CreatePurchaseOrderFromProductDemandsActionResult);
                }
            }
            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }
        }

        #endregion

        #region generic CRUD

        //handle find
        public async Task<List<PurchaseOrderFindResult>> FindPurchaseOrdersAsync(string conditions, string orderBy, int? limit, int? skip, List<string> returnFields)
        {
            // Async search: conditions and orderBy are sent unchecked as given, and limit and skip
            // stay null when not supplied, leaving paging to the service.
            try
            {
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(purchasingApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    purchasingApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // An empty field list is always sent, even when returnFields is null.
                    PurchasingApiService.ArrayOfString fieldNames = new PurchasingApiService.ArrayOfString();
                    // Null or empty returnFields leaves fieldNames empty; otherwise each name is
                    // copied in order, duplicates included.
                    if (returnFields != null && returnFields.Count > 0)
                    {
                        foreach (var fieldName in returnFields)
                        {
                            fieldNames.Add(fieldName);
                        }
                    }

                    // All five search arguments are forwarded unchanged along with the
                    // credentials.
                    var res =
                        await
                        purchasingApi.FindPurchaseOrdersAsync(credentials, conditions, orderBy, limit, skip, fieldNames)
                                     .ContinueOnScope(scope);

                    // An absent or empty result becomes a new empty list rather than null.
                    if (res.Body.FindPurchaseOrdersResult == null || res.Body.FindPurchaseOrdersResult.Count <= 0)
                        return new List<PurchaseOrderFindResult>();
                    return
                        res.Body.FindPurchaseOrdersResult.Select(
                            r =>
                            mappingHelper.GetLocalPurchaseOrderFindResult(r)).ToList();
                }
            }
            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }
        }

        #endregion

        #endregion

        #region Sync methods

        #region purchase order

        /// <summary>
        /// Sync fetch of one purchase order; same steps as the async version, but the proxy call
        /// returns the service object directly instead of a response wrapper.
        /// </summary>
        public PurchaseOrder GetPurchaseOrder(int id)
        {
            try
            {
                if (id < 0) throw new ArgumentException("Please enter all required parameters");
                this.setUrlIfNeeded();
                // A plain OperationContextScope works here because the call runs on the current
                // thread with no await.
                using (var scope = new OperationContextScope(purchasingApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    // Reads the OperationTimeout property, which holds the same value the async
                    // methods read from the field.
                    purchasingApi.InnerChannel.OperationTimeout = this.OperationTimeout;
                    PurchasingApiService.PurchaseOrder purchaseOrderResult = purchasingApi.GetPurchaseOrder(credentials, id);

                    return mappingHelper.GetLocalPurchaseOrder(purchaseOrderResult);
                }
            }
            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Sync create or update; null update values are rejected and the saved order from the
        /// service is mapped back.
        /// </summary>
        public PurchaseOrder AddOrUpdatePurchaseOrder(PurchaseOrderUpdateValues updateValues)
        {
            try
            {
                if (updateValues == null) throw new ArgumentException("Please enter all required parameters");
                this.setUrlIfNeeded();
                using (var scope = new OperationContextScope(purchasingApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    purchasingApi.InnerChannel.OperationTimeout = this.OperationTimeout;
                    // The local values are copied onto a new service object before sending.
                    PurchasingApiService.PurchaseOrderUpdateValues apiPurchaseOrder = mappingHelper.GetApiPurchaseOrderUpdateValues(updateValues, new PurchasingApiService.PurchaseOrderUpdateValues());
                    PurchasingApiService.PurchaseOrder purchaseOrderResult = purchasingApi.AddOrUpdatePurchaseOrder(credentials, apiPurchaseOrder);

                    return mappingHelper.GetLocalPurchaseOrder(purchaseOrderResult);
                }
            }
            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Sync delete by id; id 0 is allowed, negatives are rejected.
        /// </summary>
        public void DeletePurchaseOrder(int id)
        {
            try
            {
                if (id < 0) throw new ArgumentException("Please enter all required parameters");
                this.setUrlIfNeeded();
                using (var scope = new OperationContextScope(purchasingApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    purchasingApi.InnerChannel.OperationTimeout = this.OperationTimeout;
                    purchasingApi.DeletePurchaseOrder(credentials, id);
                }
            }
            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }
        }

        #endregion

        #region purchase order line item

        /// <summary>
        /// Sync add or update of a line item on the given purchase order.
        /// </summary>
        public PurchaseOrderLineItem AddOrUpdatePurchaseOrderLineItem(int purchaseOrderId, PurchaseOrderLineItem lineItem)
        {
            try
            {
                if (purchaseOrderId < 0 || lineItem == null)
                    throw new ArgumentException("Please enter all required parameters");
                this.setUrlIfNeeded();
                using (var scope = new OperationContextScope(purchasingApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    purchasingApi.InnerChannel.OperationTimeout = this.OperationTimeout;
                    // Copies the local item into a new service line item; the order id is passed
                    // separately.
                    PurchasingApiService.PurchaseOrderLineItem apiPurchaseOrderLineItem = mappingHelper.GetApiPurchaseOrderLineItem(lineItem, new PurchasingApiService.PurchaseOrderLineItem());
                    PurchasingApiService.PurchaseOrderLineItem lineItemResult = purchasingApi.AddOrUpdatePurchaseOrderLineItem(credentials, purchaseOrderId, apiPurchaseOrderLineItem);

                    return mappingHelper.GetLocalPurchaseOrderLineItem(lineItemResult);
                }
            }
            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Sync delete of one line item by its own id.
        /// </summary>
        public void DeletePurchaseOrderLineItem(int id)
        {
            try
            {
                if (id < 0) throw new ArgumentException("Please enter all required parameters");
                this.setUrlIfNeeded();
                using (var scope = new OperationContextScope(purchasingApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    purchasingApi.InnerChannel.OperationTimeout = this.OperationTimeout;
                    purchasingApi.DeletePurchaseOrderLineItem(credentials, id);
                }
            }
            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }
        }

        #endregion

        #region manual actions

        /// <summary>
        /// Sync list of open product demands, optionally including those fully met by warehouse
        /// stock.
        /// </summary>
        public List<ProductDemand> GetAllOpenProductDemands(bool includeDemandsFullySatisfiedByWarehouseStock)
        {
            try
            {
                setUrlIfNeeded();
                using (var scope = new OperationContextScope(purchasingApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    purchasingApi.InnerChannel.OperationTimeout = this.OperationTimeout;
                    // The sync proxy hands back the list itself, so no Body unwrapping is needed.
                    List<PurchasingApiService.ProductDemand> localProductDemands = purchasingApi.GetAllOpenProductDemands(credentials, includeDemandsFullySatisfiedByWarehouseStock);

                    // Null or empty becomes an empty list, keeping the never-null result of the
                    // async version.
                    if (localProductDemands == null || localProductDemands.Count <= 0) return new List<ProductDemand>();
                    return localProductDemands.Select(r => mappingHelper.GetLocalProductDemand(r)).ToList();
                }
            }
            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Sync creation of a purchase order from demand references for one vendor.
        /// </summary>
        public PurchaseOrder CreatePurchaseOrderFromProductDemandsAction(List<ProductDemandReference> demands, string vendorCompanyId)
        {
            try
            {
                if (demands == null || string.IsNullOrEmpty(vendorCompanyId))
                    throw new ArgumentException("Please enter all required parameters");
                setUrlIfNeeded();
                using (var scope = new OperationContextScope(purchasingApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    purchasingApi.InnerChannel.OperationTimeout = this.OperationTimeout;
                    // An empty input list still produces an empty list sent to the service rather
                    // than an error.
                    List<PurchasingApiService.ProductDemandReference> productDemands = new List<PurchasingApiService.ProductDemandReference>();
                    if (demands != null && demands.Count > 0)
                    {
                        foreach (var demand in demands)
                        {
                            productDemands.Add(mappingHelper.GetApiProductDemandReference(demand,
                                new PurchasingApiService.ProductDemandReference()));
                        }
                    }
                    // The service returns the created order, which is mapped back to the local
                    // type.
                    PurchasingApiService.PurchaseOrder purchaseOrderResult = purchasingApi.CreatePurchaseOrderFromProductDemandsAction(credentials, productDemands, vendorCompanyId);

                    return mappingHelper.GetLocalPurchaseOrder(purchaseOrderResult);
                }
            }
            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }
        }

        #endregion

        #region generic CRUD

        //handle find
        public List<PurchaseOrderFindResult> FindPurchaseOrders(string conditions, string orderBy, int? limit, int? skip, List<string> returnFields)
        {
            // Sync search with the same argument handling as the async version: conditions and
            // orderBy unchecked, limit and skip nullable.
            try
            {
                setUrlIfNeeded();
                using (var scope = new OperationContextScope(purchasingApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    purchasingApi.InnerChannel.OperationTimeout = this.OperationTimeout;
                    // Always created, so the service receives an empty field list when none are
                    // requested.
                    PurchasingApiService.ArrayOfString fieldNames = new PurchasingApiService.ArrayOfString();
                    if (returnFields != null && returnFields.Count>0)
                    {
                        foreach (var fieldName in returnFields)
                        {
                            fieldNames.Add(fieldName);
                        }
                    }
                    // Raw service results, converted one by one below.
                    List<PurchasingApiService.PurchaseOrderFindResult> complex =
                        purchasingApi.FindPurchaseOrders(credentials, conditions, orderBy, limit, skip, fieldNames);
                    // Null or empty results turn into a new empty list.
                    if (complex == null || complex.Count <= 0) return new List<PurchaseOrderFindResult>();
                    return
                        complex.Select(
                            r =>
                            mappingHelper.GetLocalPurchaseOrderFindResult(r)).ToList();
                }
            }
            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }
        }

        #endregion

        #endregion

        #region helper methods

        /// <summary>
        /// Rebuilds the client with a new receive limit. It first makes sure the URI exists, then
        /// replaces purchasingApi unconditionally, so any earlier client instance is dropped.
        /// </summary>
        private void resetSoapClient(long maxReceive)
        {
            // The URI must be known before the EndpointAddress below is built from it.
            if(!_wasUriSet)
                setUri();
            // Always HTTPS; only the receive size differs from the defaults of this binding.
            var httpsBinding = new System.ServiceModel.BasicHttpsBinding();
            httpsBinding.MaxReceivedMessageSize = maxReceive;

            // create a client for making requests
            purchasingApi = new PurchasingApiService.PurchasingApiSoapClient(httpsBinding, new EndpointAddress(uri));
        }
        
        private void setUri()
        {
            // GetCodeBase is consulted only while _codebase is null or empty, so once it returns a
            // non-empty value later rebuilds reuse it.
            if (string.IsNullOrEmpty(_codebase))
                _codebase = GetCodeBase(_site, _company);
            // The site reaches here with RemoveProtocolIfPassed already applied in the
            // constructor, and the scheme is fixed to https.
            uri = new Uri("https://" + _site + "/" + _codebase + "apis/2.0/PurchasingApi.asmx");
            // Set last, so if building the Uri throws, the next call tries again.
            _wasUriSet = true;
        }

        /// <summary>
        /// Lazy setup called at the start of every public method: resolves the URI once, then
        /// builds the client only if none exists yet.
        /// </summary>
        private void setUrlIfNeeded()
        {
            // Skipped when the URI was already resolved, including by resetSoapClient.
            if (!_wasUriSet)
            {
                this.setUri();
            }
            // A client made by resetSoapClient is kept, so its receive limit is not overwritten
            // here.
            if (purchasingApi == null)
            {
                // Uses the current _maxReceivedMessageSize, which is Int32.MaxValue unless the
                // property was changed.
                var httpsBinding = new System.ServiceModel.BasicHttpsBinding();
                httpsBinding.MaxReceivedMessageSize = _maxReceivedMessageSize;

                // create a client for making requests
                purchasingApi = new PurchasingApiService.PurchasingApiSoapClient(httpsBinding, new EndpointAddress(uri));
            }
        }

        #endregion
    }

    /// <summary>
    /// Exception type with the usual four constructors and no extra state.
    /// </summary>
    [Serializable]
    public class RecordAlreadyExistsException : Exception
    {
        public RecordAlreadyExistsException()
        {
        }

        public RecordAlreadyExistsException(string message)
            : base(message)
        {
        }

        public RecordAlreadyExistsException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Serialization constructor that restores message and inner exception from serialized
        /// data.
        /// </summary>
        public RecordAlreadyExistsException(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// Exception type with the usual four constructors and no extra state.
    /// </summary>
    [Serializable]
    public class RecordInUseException : Exception
    {
        public RecordInUseException()
        {
        }

        public RecordInUseException(string message)
            : base(message)
        {
        }

        public RecordInUseException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Serialization constructor matching the Serializable attribute, so instances can be
        /// rebuilt from serialized data.
        /// </summary>
        public RecordInUseException(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
