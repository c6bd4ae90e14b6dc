/*
 * Wraps a SOAP opportunity-service client so that callers work with local Opportunity, item,
 * forecast and document types, while every request carries the same credentials, HTTP headers and
 * timeout. The constructor only validates and stores settings. The endpoint URI and the SOAP
 * client are built lazily by setUrlIfNeeded on the first operation, or at once when
 * MaxReceivedMessageSize is set, and that client is then reused by later calls. Each public
 * operation follows one sequence: check its input, ensure the client exists, open an
 * operation-context scope on the client's channel, attach the Cookie and clientId headers, set the
 * channel timeout, map local objects to service objects through MappingHelper, invoke the service
 * and map the reply back. Any exception, including the local argument checks, leaves as whatever
 * GetAccurateException returns for it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading.Tasks;
using DorteRen.OpportunityApiService;

namespace DorteRen
{
    /// <summary>
    /// Every operation comes in an async form returning a Task and a blocking form; the two share
    /// the same fields and the same client instance. The async forms pair
    /// FlowingOperationContextScope with ContinueOnScope on the awaited call, and the blocking
    /// forms use OperationContextScope directly.
    /// </summary>
    public class OpportunityApi : VelriRenApiBase
    {
        /// <summary>
        /// Stays null until setUrlIfNeeded or the MaxReceivedMessageSize setter creates it. After
        /// that, only the MaxReceivedMessageSize setter replaces it.
        /// </summary>
        private OpportunityApiService.OpportunityApiSoapClient opportunityApi;
        /// <summary>
        /// Passed as the first argument of every service call. It is built once in the constructor
        /// and never reassigned.
        /// </summary>
        readonly ApiCredentials credentials;
        /// <summary>
        /// Composed by setUri from _site and _codebase. It is meaningful only once _wasUriSet is
        /// true.
        /// </summary>
        private Uri uri;
        /// <summary>
        /// Used for the CompanyId in credentials and as the second argument to GetCodeBase.
        /// </summary>
        private readonly string _company;
        private readonly string _site;
        /// <summary>
        /// Sent on every request as the value after "cw-app-id=" in the Cookie header.
        /// </summary>
        private readonly string _cookie;
        /// <summary>
        /// Sent on every request as the clientId header. Unlike the other constructor arguments, it
        /// is not required to be non-empty.
        /// </summary>
        private readonly string _clientId;

        /// <summary>
        /// Keeps setUri from running again once a URI has been composed. Both resetSoapClient and
        /// setUrlIfNeeded test it before building a client.
        /// </summary>
        private bool _wasUriSet;
        /// <summary>
        /// Cached result of GetCodeBase; it is fetched only while empty. It goes into the URI path
        /// directly before "apis/".
        /// </summary>
        private string _codebase;

        /// <summary>
        /// Converts in both directions between local model types and the OpportunityApiService
        /// types. The Api-side mappers are given a freshly constructed service object to fill.
        /// </summary>
        private readonly MappingHelper mappingHelper;

        /// <summary>
        /// Size limit handed to BasicHttpsBinding whenever a client is constructed. It is stored as
        /// long but defaults to int.MaxValue.
        /// </summary>
        private long _maxReceivedMessageSize;

        /// <summary>
        /// Applied to InnerChannel.OperationTimeout just before every service call.
        /// </summary>
        private TimeSpan _operationTimeout;

        /// <summary>
        /// Changing this needs no client rebuild, because each operation copies the value onto the
        /// channel before its call, so the next request picks it up.
        /// </summary>
        public TimeSpan OperationTimeout
        {
            get { return _operationTimeout; }
            set { _operationTimeout = value; }
        }

        /// <summary>
        /// Unlike OperationTimeout, the setter rebuilds the SOAP client immediately. This also
        /// composes the URI, with a possible GetCodeBase lookup, if no operation has run yet.
        /// </summary>
        public long MaxReceivedMessageSize
        {
            get { return _maxReceivedMessageSize; }
            set
            {
                _maxReceivedMessageSize = value;
                // A rebuild is needed because the binding's size limit is fixed when the client is
                // constructed. Storing only the field would leave an existing client on the old
                // limit. A client created here is later kept by setUrlIfNeeded, since that method
                // only creates one when none exists.
                resetSoapClient(value);
            }
        }

        /// <summary>
        /// Stores settings and builds credentials without creating any client or URI. Those wait
        /// for the first operation or for the MaxReceivedMessageSize setter.
        /// </summary>
        public OpportunityApi(string site, string company, string integratorLoginUserName,
            string integratorLoginPassword, string cookie, string clientId)
        {
            // Null and empty both fail this check, but a whitespace-only value such as " " passes,
            // since IsNullOrEmpty does not trim. clientId is deliberately absent from the list.
            if (String.IsNullOrEmpty(site) ||
                String.IsNullOrEmpty(company) ||
                String.IsNullOrEmpty(integratorLoginUserName) ||
                String.IsNullOrEmpty(integratorLoginPassword) ||
                String.IsNullOrEmpty(cookie))
            {
                // Thrown directly from the constructor, so it does not pass through
                // GetAccurateException as errors in the operations do.
                throw new ArgumentException("All fields are required");
            }
            
            // Created per instance and shared by every operation of this object.
            mappingHelper = new MappingHelper();

            // Default of 2147483647 bytes, widened to long. The binding uses it unless
            // MaxReceivedMessageSize is set.
            _maxReceivedMessageSize = int.MaxValue;

            // Default request timeout of one minute, copied to the channel on each call.
            _operationTimeout = TimeSpan.FromMinutes(1);

            _company = company;
            _site = RemoveProtocolIfPassed(site);
            _cookie = cookie;
            _clientId = clientId;
            // Starting false makes the first operation compose the URI before building a client.
            _wasUriSet = false;

            // Only company and integrator login go into ApiCredentials. The site, cookie and
            // clientId reach the service through the URI and HTTP headers instead.
            credentials = new ApiCredentials { CompanyId = company, IntegratorLoginId = integratorLoginUserName, IntegratorPassword = integratorLoginPassword };
        }

        /// <summary>
        /// Forwards every field to the main constructor, so the same checks apply. A null
        /// credentials object throws NullReferenceException while the arguments are read, before
        /// those checks run.
        /// </summary>
        public OpportunityApi(Credentials credentials)
            : this(credentials.Site, credentials.Company, credentials.IntegratorLoginUsername, credentials.IntegratorLoginPassword, credentials.Cookie, credentials.ClientID)
        {
            
        }

        /// <summary>
        /// Builds a new client even if one already exists, replacing the reference. Its only caller
        /// is the MaxReceivedMessageSize setter, which passes the value just stored.
        /// </summary>
        private void resetSoapClient(long maxReceive)
        {
            // Makes sure uri is set before EndpointAddress is built from it.
            if (!_wasUriSet)
            {
                setUri();
            }
            // BasicHttpsBinding fits the https scheme that setUri always produces.
            opportunityApi = new OpportunityApiService.OpportunityApiSoapClient(new BasicHttpsBinding() { MaxReceivedMessageSize = maxReceive }, new EndpointAddress(uri));
        }

        /// <summary>
        /// Composes the endpoint from the stored site and the codebase, fetching the codebase only
        /// if it is not cached.
        /// </summary>
        private void setUri()
        {
            // A cached non-empty codebase is reused. An empty result from GetCodeBase is not
            // cached in effect, because it would be fetched again on a later setUri.
            if (String.IsNullOrEmpty(_codebase))
            {
                _codebase = GetCodeBase(_site, _company);
            }
            
            uri = new Uri("https://" + _site + "/" + _codebase + "apis/2.0/OpportunityApi.asmx");
            // This line runs only after the Uri constructor succeeds. If GetCodeBase or new Uri
            // throws, the flag stays false and the next operation tries again.
            _wasUriSet = true;
        }

        /// <summary>
        /// Called by every public operation after its argument checks. It ensures the URI and
        /// client exist, and creates a client only when there is none.
        /// </summary>
        private void setUrlIfNeeded()
        {
            if (!_wasUriSet)
            {
                setUri();
            }
            // An existing client is kept, including one built by the MaxReceivedMessageSize setter
            // with a custom size.
            if (opportunityApi == null)
            {
                // Built with the current _maxReceivedMessageSize, which is int.MaxValue if the
                // setter was never used.
                opportunityApi = new OpportunityApiService.OpportunityApiSoapClient(new BasicHttpsBinding() { MaxReceivedMessageSize = _maxReceivedMessageSize }, new EndpointAddress(uri));
            }
        }

        /// <summary>
        /// Fetches one opportunity by id and returns it mapped to the local Opportunity type.
        /// </summary>
        public async Task<Opportunity> GetOpportunityAsync(int id)
        {
            try
            {
                // Only negative ids are rejected locally: -1 throws here, while 0 and up go to the
                // service. The throw happens inside the try, so the catch below also handles it.
                if (id < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }

                // Must run before the scope is opened, since opportunityApi is still null before
                // the first operation and InnerChannel is read from it.
                setUrlIfNeeded();
                // The scope ties OperationContext.Current to this client's channel, so the headers
                // set next apply to the call made inside it.
                using (FlowingOperationContextScope scope = new FlowingOperationContextScope(opportunityApi.InnerChannel))
                {
                    
                    // WCF turns an HttpRequestMessageProperty, stored under its Name key in the
                    // outgoing message properties, into HTTP headers on the request. It must be
                    // set after the scope opens, because OperationContext.Current comes from that
                    // scope.
                    var requestProperty = new HttpRequestMessageProperty();
                    // For example, a stored cookie "abc" produces the header value
                    // "cw-app-id=abc".
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    // Set on the shared channel right before each call, so the latest
                    // OperationTimeout value governs this request.
                    opportunityApi.InnerChannel.OperationTimeout = _operationTimeout;

                    // The awaited response is a wrapper whose Body carries the actual result.
                    OpportunityApiService.GetOpportunityResponse serviceResponse =
                        await opportunityApi.GetOpportunityAsync(credentials, id).ContinueOnScope(scope);

                    // Maps the service opportunity from the response body into a local
                    // Opportunity.
                    return mappingHelper.GetLocalOpportunity(serviceResponse.Body.GetOpportunityResult);
                }

            }
            catch (Exception e)
            {
                // Every failure in this method, including the ArgumentException above and service
                // or transport errors, is replaced by whatever GetAccurateException returns for
                // it.
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Returns the service's reply mapped to a new local object, not the instance passed in.
        /// Callers therefore see whatever values the service assigned or changed.
        /// </summary>
        public async Task<Opportunity> AddOrUpdateOpportunityAsync(Opportunity opportunity)
        {
            try
            {

                // Null is the only local check. The contents of the opportunity are left for the
                // service to judge.
                if (opportunity == null)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }

                setUrlIfNeeded();
                // Same scope and header sequence as every other async operation in this class.
                using (FlowingOperationContextScope scope = new FlowingOperationContextScope(opportunityApi.InnerChannel))
                {

                    //Add cookie and set timeout
                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    opportunityApi.InnerChannel.OperationTimeout = _operationTimeout;

                    //Get soap object from partner's object
                    var apiOpportunity = mappingHelper.GetApiOpportunity(opportunity, new OpportunityApiService.Opportunity());

                    // The local opportunity has already been copied into a new service Opportunity
                    // by GetApiOpportunity. The reply body's AddOrUpdateOpportunityResult is then
                    // mapped back for the return value.
                    OpportunityApiService.AddOrUpdateOpportunityResponse result =
                        await opportunityApi.AddOrUpdateOpportunityAsync(credentials, apiOpportunity).ContinueOnScope(scope);

                    //pull the results and map them to a local object
                    return mappingHelper.GetLocalOpportunity(result.Body.AddOrUpdateOpportunityResult);
                }
            }
            catch (Exception e)
            {
                // Rethrows through GetAccurateException like every other operation here.
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Returns nothing. The task completes when the service call returns, and any fault reaches
        /// the caller through the catch.
        /// </summary>
        public async Task DeleteOpportunityAsync(int id)
        {
            try
            {

                // Negative ids fail locally, and 0 is passed on.
                if (id < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }

                setUrlIfNeeded();
                using (FlowingOperationContextScope scope = new FlowingOperationContextScope(opportunityApi.InnerChannel))
                {

                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    opportunityApi.InnerChannel.OperationTimeout = _operationTimeout;

                    // The response is awaited only for completion and its contents are not read.
                    await opportunityApi.DeleteOpportunityAsync(credentials, id).ContinueOnScope(scope);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Does no local checks. conditions, orderBy, limit, skip and isOpen reach the service
        /// exactly as given, nulls included.
        /// </summary>
        public async Task<List<OpportunityFindResult>> FindOpportunitiesAsync(String conditions, String orderBy, int? limit, int? skip, bool? isOpen, List<string> returnFields)
        {
            try
            {
                // Without argument checks, this is the first step, so even a search with null
                // conditions resolves the URI and client.
                setUrlIfNeeded();
                using (FlowingOperationContextScope scope = new FlowingOperationContextScope(opportunityApi.InnerChannel))
                {

                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    opportunityApi.InnerChannel.OperationTimeout = _operationTimeout;

                    // A non-null ArrayOfString is always sent. Null or empty returnFields give an
                    // empty one, and ["id","name"] gives two entries in that order.
                    ArrayOfString serviceReturnFields = new ArrayOfString();
                    if (returnFields != null && returnFields.Count > 0)
                    {
                        foreach (string returnField in returnFields)
                        {
                            serviceReturnFields.Add(returnField);
                        }
                    }

                    OpportunityApiService.FindOpportunitiesResponse serviceResponse =
                        await
                            opportunityApi.FindOpportunitiesAsync(credentials, conditions, orderBy, limit, skip, isOpen,
                                serviceReturnFields).ContinueOnScope(scope);

                    // A null result and an empty result both become a new empty list, so callers
                    // never receive null.
                    if (serviceResponse.Body.FindOpportunitiesResult == null || serviceResponse.Body.FindOpportunitiesResult.Count <= 0)
                    {
                        return new List<OpportunityFindResult>();
                    }

                    // Maps each service result one-to-one into a local OpportunityFindResult,
                    // keeping the service's order.
                    return
                        serviceResponse.Body.FindOpportunitiesResult.Select(
                            (OpportunityApiService.OpportunityFindResult r) =>
                            {
                                return mappingHelper.GetLocalOpportunityFindResult(r);
                            }).ToList();
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Counts matching opportunities with the same conditions and isOpen filter as the search,
        /// and performs no local checks.
        /// </summary>
        public async Task<int> FindOpportunityCountAsync(String conditions, bool? isOpen)
        {
            try
            {
                setUrlIfNeeded();
                using (FlowingOperationContextScope scope = new FlowingOperationContextScope(opportunityApi.InnerChannel))
                {

                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    opportunityApi.InnerChannel.OperationTimeout = _operationTimeout;

                    OpportunityApiService.FindOpportunityCountResponse serviceResponse =
                        await opportunityApi.FindOpportunityCountAsync(credentials, conditions, isOpen).ContinueOnScope(scope);
                    // The count comes straight from the response body with no mapping step.
                    return serviceResponse.Body.FindOpportunityCountResult;
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Sends forecast and recurring-revenue data in one call and returns the service's version
        /// mapped back to a local ForecastRevenueInfo.
        /// </summary>
        public async Task<ForecastRevenueInfo> AddOrUpdateForecastAndRecurringRevenueAsync(
            ForecastRevenueInfo forecastRevenueInfo)
        {
            try
            {

                // Null is rejected. Any other object is mapped and sent as is.
                if (forecastRevenueInfo == null)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }

                setUrlIfNeeded();
                using (FlowingOperationContextScope scope = new FlowingOperationContextScope(opportunityApi.InnerChannel))
                {

                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    opportunityApi.InnerChannel.OperationTimeout = _operationTimeout;

                    // GetApiForecastRevenueInfo fills the new service object passed to it from the
                    // local one.
                    var  apiForecastRevenue = mappingHelper.GetApiForecastRevenueInfo(forecastRevenueInfo, new OpportunityApiService.ForecastRevenueInfo());

                    OpportunityApiService.AddOrUpdateForecastAndRecurringRevenueResponse serviceResult =
                        await
                            opportunityApi.AddOrUpdateForecastAndRecurringRevenueAsync(credentials, apiForecastRevenue)
                                .ContinueOnScope(scope);

                    // Reads AddOrUpdateForecastAndRecurringRevenueResult from the body and maps it
                    // to the local type.
                    return mappingHelper.GetLocalForecastRevenueInfo(serviceResult.Body.AddOrUpdateForecastAndRecurringRevenueResult);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Deletes a forecast by id. Only a negative id is refused before the request.
        /// </summary>
        public async Task DeleteForecastAsync(int id)
        {
            try
            {
                if (id < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }

                setUrlIfNeeded();
                using (FlowingOperationContextScope scope = new FlowingOperationContextScope(opportunityApi.InnerChannel))
                {

                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    opportunityApi.InnerChannel.OperationTimeout = _operationTimeout;

                    // The response body is not inspected, so success means only that no exception
                    // was raised.
                    await opportunityApi.DeleteForecastAsync(credentials, id).ContinueOnScope(scope);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Deletes recurring revenue by id, with the same negative-id check and request sequence as
        /// the other deletes.
        /// </summary>
        public async Task DeleteRecurringRevenueAsync(int id)
        {
            try
            {
                if (id < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }

                setUrlIfNeeded();
                using (FlowingOperationContextScope scope = new FlowingOperationContextScope(opportunityApi.InnerChannel))
                {

                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    opportunityApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // The timeout is set just before this call, inside the same scope.
                    await opportunityApi.DeleteRecurringRevenueAsync(credentials, id).ContinueOnScope(scope);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Saves an opportunity item. bypassForecastUpdate is passed through unchanged, and the
        /// reply is mapped back into a new local OpportunityItem.
        /// </summary>
        public async Task<OpportunityItem> AddOrUpdateOpportunityItemAsync(OpportunityItem item, bool bypassForecastUpdate)
        {
            try
            {

                // Null is rejected, and the item's fields are not checked locally.
                if (item == null)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }

                setUrlIfNeeded();
                using (FlowingOperationContextScope scope = new FlowingOperationContextScope(opportunityApi.InnerChannel))
                {

                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    opportunityApi.InnerChannel.OperationTimeout = _operationTimeout;

                    // GetApiOpportunityItem copies the local item into the fresh service
                    // OpportunityItem passed to it.
                    var apiItem = mappingHelper.GetApiOpportunityItem(item, new OpportunityApiService.OpportunityItem());

                    OpportunityApiService.AddOrUpdateOpportunityItemResponse serviceResult =
                        await opportunityApi.AddOrUpdateOpportunityItemAsync(credentials, apiItem, bypassForecastUpdate)
                        .ContinueOnScope(scope);

                    // The returned item is the mapped reply, not the argument.
                    return mappingHelper.GetLocalOpportunityItem(serviceResult.Body.AddOrUpdateOpportunityItemResult);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Deletes an opportunity item by id. Only negative ids are refused locally.
        /// </summary>
        public async Task DeleteOpportunityItemAsync(int id)
        {
            try
            {

                if (id < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }

                setUrlIfNeeded();
                using (FlowingOperationContextScope scope = new FlowingOperationContextScope(opportunityApi.InnerChannel))
                {

                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    opportunityApi.InnerChannel.OperationTimeout = _operationTimeout;

                    // Completion of this await ends the operation, and nothing is returned.
                    await opportunityApi.DeleteOpportunityItemAsync(credentials, id).ContinueOnScope(scope);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Lists the documents of one opportunity, mapped to local DocumentInfo objects.
        /// </summary>
        public async Task<List<DocumentInfo>> GetOpportunityDocumentsAsync(int id)
        {
            try
            {
                // 0 is accepted, and -1 fails before any client work.
                if (id < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }

                setUrlIfNeeded();
                using (FlowingOperationContextScope scope = new FlowingOperationContextScope(opportunityApi.InnerChannel))
                {

                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    opportunityApi.InnerChannel.OperationTimeout = _operationTimeout;

                    var serviceResult =
                        await
                            opportunityApi.GetOpportunityDocumentsAsync(credentials, id)
                                .ContinueOnScope(scope);

                    // Null or empty results both yield a new empty list rather than null.
                    if (serviceResult.Body.GetOpportunityDocumentsResult == null ||
                        serviceResult.Body.GetOpportunityDocumentsResult.Count <= 0)
                    {
                        return new List<DocumentInfo>();
                    }

                    // Maps one local DocumentInfo per service entry, in the service's order.
                    return
                        serviceResult.Body.GetOpportunityDocumentsResult.Select(
                            (OpportunityApiService.DocumentInfo r) => { return mappingHelper.GetLocalDocumentInfo(r); })
                            .ToList();
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Deletes one document of an opportunity; both ids go to the service.
        /// </summary>
        public async Task DeleteOpportunityDocumentAsync(int id, int opportunityId)
        {
            try
            {
                // Either id being negative fails the call. For example, id 5 with opportunityId -1
                // throws.
                if (id < 0 || opportunityId < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }

                setUrlIfNeeded();
                using (FlowingOperationContextScope scope = new FlowingOperationContextScope(opportunityApi.InnerChannel))
                {

                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    opportunityApi.InnerChannel.OperationTimeout = _operationTimeout;

                    // id comes before opportunityId in the service call, matching this method's
                    // parameter order.
                    await
                        opportunityApi.DeleteOpportunityDocumentAsync(credentials, id, opportunityId)
                            .ContinueOnScope(scope);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Deletes an opportunity note by id, using the same checks and request sequence as the
        /// other deletes.
        /// </summary>
        public async Task DeleteOpportunityNoteAsync(int id)
        {
            try
            {

                if (id < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }

                setUrlIfNeeded();
                using (FlowingOperationContextScope scope = new FlowingOperationContextScope(opportunityApi.InnerChannel))
                {

                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    opportunityApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // No result is read from the awaited call.
                    await opportunityApi.DeleteOpportunityNoteAsync(credentials, id).ContinueOnScope(scope);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Maps each local document to a service OppDocumentInfo, sends them all in one call for
        /// the given opportunity, and returns the mapped reply list.
        /// </summary>
        public async Task<List<OppDocumentInfo>> AddOpportunityDocumentsAsync(int opportunityId, List<OppDocumentInfo> opportunityDocument)
        {
            try
            {
                // A null list is refused, but an empty list is allowed through.
                if (opportunityId < 0 || opportunityDocument == null)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }

                setUrlIfNeeded();
                using (FlowingOperationContextScope scope = new FlowingOperationContextScope(opportunityApi.InnerChannel))
                {

                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    opportunityApi.InnerChannel.OperationTimeout = _operationTimeout;

                    // Built fresh so the service receives its own objects, never the caller's
                    // local ones.
                    List<OpportunityApiService.OppDocumentInfo> serviceOpportunityDocument = new List<OpportunityApiService.OppDocumentInfo>();
                    // The null test repeats the check above, so only Count matters here. An empty
                    // input sends an empty list to the service.
                    if (opportunityDocument != null && opportunityDocument.Count > 0)
                    {
                        foreach (OppDocumentInfo doc in opportunityDocument)
                        {
                            // Each entry is mapped into a new service object in input order. For
                            // example, three local documents yield three service documents.
                            serviceOpportunityDocument.Add(mappingHelper.GetApiOppDocumentInfo(doc, new OpportunityApiService.OppDocumentInfo()));
                        }
                    }

                    // The whole converted list travels in a single request together with
                    // opportunityId.
                    OpportunityApiService.AddOpportunityDocumentsResponse serviceResult =
                        await
                            opportunityApi.AddOpportunityDocumentsAsync(credentials, opportunityId,
                                serviceOpportunityDocument)
                                .ContinueOnScope(scope);

                    // A null or empty reply becomes an empty local list.
                    if (serviceResult.Body.AddOpportunityDocumentsResult == null ||
                        serviceResult.Body.AddOpportunityDocumentsResult.Count <= 0)
                    {
                        return new List<OppDocumentInfo>();
                    }

                    // Each returned service document is mapped back, keeping the service's order.
                    return
                        serviceResult.Body.AddOpportunityDocumentsResult.Select(
                            (OpportunityApiService.OppDocumentInfo r) =>
                            {
                                return mappingHelper.GetLocalOppDocumentInfo(r);
                            }).ToList();
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }
        
        /// <summary>
        /// Blocking form of GetOpportunityAsync. The reply comes back as the service Opportunity
        /// itself rather than inside a response Body.
        /// </summary>
        public Opportunity GetOpportunity(int id)
        {
            try
            {
                // As in the async form, negative ids throw inside the try, so GetAccurateException
                // handles them too.
                if (id < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }

                setUrlIfNeeded();
                // OperationContextScope sets OperationContext.Current for this channel until the
                // using block ends, which covers the blocking call below.
                using (OperationContextScope scope = new OperationContextScope(opportunityApi.InnerChannel))
                {
                    //Add cookie and set timeout
                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    // Reads the OperationTimeout property, which returns the same field that the
                    // async methods read directly.
                    opportunityApi.InnerChannel.OperationTimeout = OperationTimeout;

                    // Blocks until the service replies or the channel timeout set above expires.
                    OpportunityApiService.Opportunity result = opportunityApi.GetOpportunity(credentials, id);
                    return mappingHelper.GetLocalOpportunity(result);

                }

            }
            catch (Exception e)
            {
                // Same exception conversion as in the async methods.
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Blocking form of AddOrUpdateOpportunityAsync. It returns the service's saved version
        /// mapped to a new local object.
        /// </summary>
        public Opportunity AddOrUpdateOpportunity(Opportunity opportunity)
        {
            try
            {

                // Only null is refused before the request.
                if (opportunity == null)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }

                setUrlIfNeeded();
                using (OperationContextScope scope = new OperationContextScope(opportunityApi.InnerChannel))
                {

                    //Add cookie and set timeout
                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    opportunityApi.InnerChannel.OperationTimeout = OperationTimeout;

                    //Get soap object from partner's object
                    var apiOpportunity = mappingHelper.GetApiOpportunity(opportunity, new OpportunityApiService.Opportunity());

                    // The returned service Opportunity is mapped directly; there is no Body
                    // wrapper in the blocking call.
                    OpportunityApiService.Opportunity result =
                        opportunityApi.AddOrUpdateOpportunity(credentials, apiOpportunity);
                    //pull the results and map them to a local object
                    return mappingHelper.GetLocalOpportunity(result);

                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Blocking delete by id. It returns once the service call completes.
        /// </summary>
        public void DeleteOpportunity(int id)
        {
            try
            {

                // -1 fails here, and 0 is sent to the service.
                if (id < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }

                setUrlIfNeeded();
                using (OperationContextScope scope = new OperationContextScope(opportunityApi.InnerChannel))
                {

                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    opportunityApi.InnerChannel.OperationTimeout = OperationTimeout;

                    // Any fault from the service goes to the catch and leaves through
                    // GetAccurateException.
                    opportunityApi.DeleteOpportunity(credentials, id);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Blocking form of FindOpportunitiesAsync. It has no argument checks and passes the
        /// filter, order and paging values as given.
        /// </summary>
        public List<OpportunityFindResult> FindOpportunities(String conditions, String orderBy, int? limit, int? skip, bool? isOpen, List<string> returnFields)
        {
            try
            {
                setUrlIfNeeded();
                using (OperationContextScope scope = new OperationContextScope(opportunityApi.InnerChannel))
                {

                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    opportunityApi.InnerChannel.OperationTimeout = OperationTimeout;

                    // An empty ArrayOfString is sent when returnFields is null or empty; otherwise
                    // each name is copied in order.
                    ArrayOfString serviceReturnFields = new ArrayOfString();
                    if (returnFields != null && returnFields.Count > 0)
                    {
                        foreach (string returnField in returnFields)
                        {
                            serviceReturnFields.Add(returnField);
                        }
                    }

                    // The blocking call returns the list directly, without a response wrapper.
                    List<OpportunityApiService.OpportunityFindResult> serviceResult =
                        opportunityApi.FindOpportunities(credentials, conditions, orderBy, limit, skip, isOpen,
                            serviceReturnFields);

                    // Null or empty both give a new empty list, so callers can iterate the result
                    // without a null check.
                    if (serviceResult == null || serviceResult.Count <= 0)
                    {
                        return new List<OpportunityFindResult>();
                    }

                    // Maps each service result one-to-one into the local type.
                    return
                        serviceResult.Select(
                            (OpportunityApiService.OpportunityFindResult r) =>
                            {
                                return mappingHelper.GetLocalOpportunityFindResult(r);
                            }).ToList();

                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Blocking count query, with the same filters as FindOpportunities and no local checks.
        /// </summary>
        public int FindOpportunityCount(String conditions, bool? isOpen)
        {
            try
            {
                setUrlIfNeeded();
                using (OperationContextScope scope = new OperationContextScope(opportunityApi.InnerChannel))
                {
                    //Add cookie and set timeout
                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    opportunityApi.InnerChannel.OperationTimeout = OperationTimeout;

                    // The service's integer is returned unchanged.
                    int serviceResult = opportunityApi.FindOpportunityCount(credentials, conditions, isOpen);
                    return serviceResult;

                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Blocking save of forecast and recurring revenue. Null is the only local rejection.
        /// </summary>
        public ForecastRevenueInfo AddOrUpdateForecastAndRecurringRevenue(ForecastRevenueInfo forecastRevenueInfo)
        {
            try
            {

                if (forecastRevenueInfo == null)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }

                setUrlIfNeeded();
                using (OperationContextScope scope = new OperationContextScope(opportunityApi.InnerChannel))
                {

                    //Add cookie and set timeout
                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    opportunityApi.InnerChannel.OperationTimeout = OperationTimeout;

                    //Get soap object from partner's object
                    var apiForecastRevenue = mappingHelper.GetApiForecastRevenueInfo(forecastRevenueInfo, new OpportunityApiService.ForecastRevenueInfo());

                    // The service's returned object is mapped back and returned in place of the
                    // input.
                    OpportunityApiService.ForecastRevenueInfo result =
                        opportunityApi.AddOrUpdateForecastAndRecurringRevenue(credentials, apiForecastRevenue);
                    //pull the results and map them to a local object
                    return mappingHelper.GetLocalForecastRevenueInfo(result);

                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Blocking forecast delete. A negative id throws before the client is touched.
        /// </summary>
        public void DeleteForecast(int id)
        {
            try
            {
                if (id < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }

                setUrlIfNeeded();
                using (OperationContextScope scope = new OperationContextScope(opportunityApi.InnerChannel))
                {

                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    opportunityApi.InnerChannel.OperationTimeout = OperationTimeout;

                    // No return value is read from this call.
                    opportunityApi.DeleteForecast(credentials, id);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Blocking recurring-revenue delete, using the same negative-id rule as the other deletes.
        /// </summary>
        public void DeleteRecurringRevenue(int id)
        {
            try
            {
                if (id < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }

                setUrlIfNeeded();
                using (OperationContextScope scope = new OperationContextScope(opportunityApi.InnerChannel))
                {

                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    opportunityApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // Runs inside the scope, after the headers and timeout are applied.
                    opportunityApi.DeleteRecurringRevenue(credentials, id);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Blocking item save. bypassForecastUpdate goes to the service unchanged.
        /// </summary>
        public OpportunityItem AddOrUpdateOpportunityItem(OpportunityItem item, bool bypassForecastUpdate)
        {
            try
            {

                if (item == null)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }

                setUrlIfNeeded();
                using (OperationContextScope scope = new OperationContextScope(opportunityApi.InnerChannel))
                {

                    //Add cookie and set timeout
                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    opportunityApi.InnerChannel.OperationTimeout = OperationTimeout;

                    //Get soap object from partner's object
                    var apiItem = mappingHelper.GetApiOpportunityItem(item, new OpportunityApiService.OpportunityItem());

                    // The reply item, not the argument, is what gets mapped and returned.
                    OpportunityApiService.OpportunityItem result =
                        opportunityApi.AddOrUpdateOpportunityItem(credentials, apiItem, bypassForecastUpdate);
                    //pull the results and map them to a local object
                    return mappingHelper.GetLocalOpportunityItem(result);

                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Blocking item delete by id.
        /// </summary>
        public void DeleteOpportunityItem(int id)
        {
            try
            {

                if (id < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }

                setUrlIfNeeded();
                using (OperationContextScope scope = new OperationContextScope(opportunityApi.InnerChannel))
                {

                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    opportunityApi.InnerChannel.OperationTimeout = OperationTimeout;

                    // Completes silently on success, and faults go through the catch.
                    opportunityApi.DeleteOpportunityItem(credentials, id);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Blocking document listing for one opportunity.
        /// </summary>
        public List<DocumentInfo> GetOpportunityDocuments(int id)
        {
            try
            {
                if (id < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }

                setUrlIfNeeded();
                using (OperationContextScope scope = new OperationContextScope(opportunityApi.InnerChannel))
                {

                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    opportunityApi.InnerChannel.OperationTimeout = OperationTimeout;

                    // The service returns the list directly in the blocking form.
                    List<OpportunityApiService.DocumentInfo> serviceResult = opportunityApi.GetOpportunityDocuments(credentials, id);

                    // A null or empty reply turns into a new empty list.
                    if (serviceResult == null || serviceResult.Count <= 0)
                    {
                        return new List<DocumentInfo>();
                    }

                    // Each service DocumentInfo becomes one local DocumentInfo, in order.
                    return
                        serviceResult.Select(
                            (OpportunityApiService.DocumentInfo r) => { return mappingHelper.GetLocalDocumentInfo(r); })
                            .ToList();

                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Blocking document delete; id and opportunityId must both be zero or more.
        /// </summary>
        public void DeleteOpportunityDocument(int id, int opportunityId)
        {
            try
            {
                if (id < 0 || opportunityId < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }

                setUrlIfNeeded();
                using (OperationContextScope scope = new OperationContextScope(opportunityApi.InnerChannel))
                {

                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    opportunityApi.InnerChannel.OperationTimeout = OperationTimeout;

                    // The two ids are passed in the same order as this method's parameters.
                    opportunityApi.DeleteOpportunityDocument(credentials, id, opportunityId);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Blocking note delete by id.
        /// </summary>
        public void DeleteOpportunityNote(int id)
        {
            try
            {

                if (id < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }

                setUrlIfNeeded();
                using (OperationContextScope scope = new OperationContextScope(opportunityApi.InnerChannel))
                {

                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    opportunityApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // Nothing is returned, so the caller learns of failure only through an
                    // exception.
                    opportunityApi.DeleteOpportunityNote(credentials, id);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Blocking form of AddOpportunityDocumentsAsync, with the same mapping in both directions.
        /// </summary>
        public List<OppDocumentInfo> AddOpportunityDocuments(int opportunityId, List<OppDocumentInfo> opportunityDocument)
        {
            try
            {
                // A negative opportunityId or a null list throws, while an empty list passes.
                if (opportunityId < 0 || opportunityDocument == null)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }

                setUrlIfNeeded();
                using (OperationContextScope scope = new OperationContextScope(opportunityApi.InnerChannel))
                {

                    //Add cookie and set timeout
                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    opportunityApi.InnerChannel.OperationTimeout = OperationTimeout;

                    List<OpportunityApiService.OppDocumentInfo> serviceOpportunityDocument = new List<OpportunityApiService.OppDocumentInfo>();
                    // Since null was already refused, this only skips the loop for an empty list,
                    // leaving an empty list to send.
                    if (opportunityDocument != null && opportunityDocument.Count > 0)
                    {
                        foreach (OppDocumentInfo doc in opportunityDocument)
                        {
                            serviceOpportunityDocument.Add(mappingHelper.GetApiOppDocumentInfo(doc, new OpportunityApiService.OppDocumentInfo()));
                        }
                    }

                    // All converted documents are sent together in one request.
                    List<OpportunityApiService.OppDocumentInfo> result =
                        opportunityApi.AddOpportunityDocuments(credentials, opportunityId, serviceOpportunityDocument);

                    // A null or empty reply becomes an empty local list instead of null.
                    if (result == null || result.Count <= 0)
                    {
                        return new List<OppDocumentInfo>();
                    }

                    // Maps each returned service document to a local OppDocumentInfo, preserving
                    // order.
                    return result.Select((OpportunityApiService.OppDocumentInfo r) => { return mappingHelper.GetLocalOppDocumentInfo(r); }).ToList();

                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }
    }
}
