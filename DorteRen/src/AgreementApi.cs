using System;
using System.Collections.Generic;
using System.Linq;
using DorteRen.AgreementApiService;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading.Tasks;
using System.Net;

namespace DorteRen
{
    /// <summary>
    /// The AgreementApi class is a wrapper for AgreementApiSoapClient.
    /// </summary>
    public class AgreementApi : VelriRenApiBase
    {
        /// <summary>
        /// Created lazily by setUrlIfNeeded and replaced wholesale by resetSoapClient. Every
        /// request method reads it only after setUrlIfNeeded has run, because it is null until
        /// then.
        /// </summary>
        private AgreementApiSoapClient agreementApi; // Use this object to make API calls to velriren
        private readonly ApiCredentials credentials; // Credentials used to access the Manage instance 
        /// <summary>
        /// Built once by setUri from _site and _codebase. It stays null until the first request or
        /// the first assignment to MaxReceivedMessageSize.
        /// </summary>
        private Uri uri; // Uri of Velriren
        private readonly string _company;
        private readonly string _site;
        private readonly string _cookie;
        private readonly string _clientId;
        /// <summary>
        /// Only setUri sets this, and nothing clears it. Once the endpoint is resolved, it stays
        /// fixed for the life of this object.
        /// </summary>
        private bool _wasUriSet;
        /// <summary>
        /// Caches the value from GetCodeBase. setUri repeats the lookup only while this is null or
        /// empty, and setUri itself runs at most once.
        /// </summary>
        private string _codebase;
        /// <summary>
        /// Converts between the local entity types and the AgreementApiService types. One instance
        /// serves every call on this object.
        /// </summary>
        private readonly MappingHelper mappingHelper;

        #region Options

        /// <summary>
        /// The field value is used only when a client is built. Assigning it through the property
        /// rebuilds the client; writing the field directly would leave the current client on its
        /// old binding.
        /// </summary>
        private long _maxReceivedMessageSize; // gets/returns the max file size that the web service can send
        /// <summary>
        /// Copied onto the channel at the start of every request, so a new value takes effect on
        /// the next call without rebuilding the client.
        /// </summary>
        private TimeSpan _operationTimeout; // gets/returns the timeout used for API requests

        /// <summary>
        /// Get/Set the operation timeout used when API requests are made to Manage
        /// </summary>
        public TimeSpan OperationTimeout
        {
            get
            {
                return _operationTimeout;
            }
            set
            {
                // The value is not pushed to the existing channel here. Each request method copies
                // it onto InnerChannel.OperationTimeout just before sending.
                _operationTimeout = value;
            }
        }

        /// <summary>
        /// Get/Set the max received message size used when API requests are made to Manage
        /// </summary>
        public long MaxReceivedMessageSize
        {
            get
            {
                return _maxReceivedMessageSize;
            }
            set
            {
                // Only the stored value changes at this point. The binding that enforces it is
                // built by the next line.
                _maxReceivedMessageSize = value;
                // Rebuilds the client at once, so later requests use a binding with the new limit.
                // This also resolves the endpoint on first use, so GetCodeBase can run from inside
                // this setter rather than at the first request.
                resetSoapClient(value);
            }
        }

        #endregion Options 

        #region ctor

        /// <summary>
        /// Create a new AgreementApi object.
        /// </summary>
        /// <param name="site">Server URL</param>
        /// <param name="company">CompanyId</param>
        /// <param name="integratorLoginUserName">Integrator Login Username</param>
        /// <param name="integratorLoginPassword">Integrator Login Password</param>
        /// <param name="cookie">cw-app-id sent to Velriren in the header. This can be anything, but will be needed if Velriren support needs to troubleshoot</param>
        /// <param name="clientId">ClientID</param>
        public AgreementApi(string site, string company, string integratorLoginUserName, string integratorLoginPassword, string cookie, string clientId)
        {
            #region Validation
            // clientId is not part of this check, so any clientId value is accepted and later sent
            // as the clientId header as given. The message does not name which argument was
            // missing.
            if (String.IsNullOrEmpty(site) || String.IsNullOrEmpty(company) || String.IsNullOrEmpty(integratorLoginUserName) || String.IsNullOrEmpty(integratorLoginPassword) ||
                String.IsNullOrEmpty(cookie))
                throw new ArgumentException("All fields are required");
            #endregion Validation
            
            // Created before any request can run, because every mapping step and every result
            // conversion goes through it.
            mappingHelper = new MappingHelper();
            // 2147483647 is int.MaxValue, that is 2^31 − 1 bytes, just under 2 GiB. It is the size
            // limit for a single reply.
            this._maxReceivedMessageSize = int.MaxValue; // Default to 2gig
            // One minute per request by default. Because the value is copied onto the channel per
            // call, it can be changed later through OperationTimeout.
            this._operationTimeout = TimeSpan.FromMinutes(1);
            this._company = company;
            this._site = RemoveProtocolIfPassed(site);
            this._cookie = cookie;
            this._clientId = clientId;
            // Endpoint resolution is deferred. Nothing in the constructor calls GetCodeBase or
            // builds a client, so constructing the object does no lookup.
            this._wasUriSet = false;

            // Build the credentials object
            credentials = new ApiCredentials {CompanyId = company, IntegratorLoginId = integratorLoginUserName, IntegratorPassword = integratorLoginPassword};

        }

        /// <summary>
        /// Create a new AgreementApi object.
        /// </summary>
        /// <param name="credentials">Credentials object that contains all of the data needed to create the class</param>
        public AgreementApi(Credentials credentials)
            : this(credentials.Site, credentials.Company, credentials.IntegratorLoginUsername, credentials.IntegratorLoginPassword, credentials.Cookie, credentials.ClientID)
        {
        }
        #endregion ctor

        #region Utility

        /// <summary>
        /// Replaces the current client with one whose binding allows replies up to maxReceive
        /// bytes. The endpoint is resolved first because the EndpointAddress below needs a non-null
        /// uri.
        /// </summary>
        private void resetSoapClient(long maxReceive)
        {
            // This guard keeps the codebase lookup to a single run, even when the setter is called
            // several times.
            if (!_wasUriSet)
                setUri();
            // BasicHttpsBinding accepts only an https endpoint, which matches the scheme setUri
            // hard-codes. After this line setUrlIfNeeded finds a non-null client and keeps it.
            agreementApi = new AgreementApiSoapClient(new BasicHttpsBinding { MaxReceivedMessageSize = maxReceive }, new EndpointAddress(uri));
        }

        private void setUri()
        {
            // The lookup runs only when nothing is cached. A codebase already fetched is reused
            // without calling GetCodeBase again.
            if (String.IsNullOrEmpty(_codebase))
            {
                _codebase = GetCodeBase(_site, _company);
            }
            // For example, a codebase of "v1/" gives the path /v1/apis/2.0/AgreementApi.asmx under
            // the site host.
            uri = new Uri("https://" + _site + "/" + _codebase + "apis/2.0/AgreementApi.asmx");
            // Marks the endpoint as final. After this, neither setUrlIfNeeded nor resetSoapClient
            // calls setUri again.
            _wasUriSet = true;
        }

        /// <summary>
        /// Called at the start of every request. On first use it creates the client with the
        /// current _maxReceivedMessageSize; an existing client is left alone, including one built
        /// by resetSoapClient.
        /// </summary>
        private void setUrlIfNeeded()
        {
            if (!_wasUriSet)
                setUri();

            // The client is created only when absent, so one channel is shared by every call on
            // this object.
            if (agreementApi == null)
                agreementApi = new AgreementApiSoapClient(new BasicHttpsBinding { MaxReceivedMessageSize = _maxReceivedMessageSize }, new EndpointAddress(uri));

        }
        #endregion Utility

        #region API
        #region Async
        #region GetAgreementSite
        /// <summary>
        /// This method returns an AgreementSite entity with the matching ID.
        /// </summary>
        /// <param name="id">System generated unique id for AgreementSite entity</param>
        public async Task<AgreementSite> GetAgreementSiteAsync(int id)
        {
            // The argument check below also runs inside this try. Even the ArgumentException
            // therefore reaches the caller only after passing through GetAccurateException.
            try
            {
                #region Required Parameter Validation
                // Only negative IDs are rejected. Zero passes this check and is sent to the
                // service as it is.
                if (id < 0)
                    throw new ArgumentException("Please enter all required parameters");
                #endregion Required Parameter Validation


                // This must come before the scope, because the scope is created on
                // agreementApi.InnerChannel, which is null until this has run on the first call.
                setUrlIfNeeded();

                // A plain OperationContextScope is bound to the thread that created it, and an
                // await can resume on another thread. For that reason the async methods pair
                // FlowingOperationContextScope with ContinueOnScope on the awaited call.
                using (var scope = new FlowingOperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    // A cookie argument of "app1" goes out as the header Cookie: cw-app-id=app1.
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    // The indexer replaces any HttpRequestMessageProperty already present.
                    // OperationContext.Current here is the context the scope has just installed,
                    // so these headers attach only to the request made inside this using block.
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    // The timeout is set on the shared channel. Calls running at the same time
                    // through one instance use whichever value was assigned last.
                    agreementApi.InnerChannel.OperationTimeout = _operationTimeout;


                    // ContinueOnScope is applied to the service task itself, so the scope is in
                    // force for the awaited request.
                    var response = await agreementApi.GetAgreementSiteAsync(credentials, id).ContinueOnScope(scope);

                    // The service entity is handed to the mapper without a null check. What an
                    // absent record turns into depends on GetLocalAgreementSite.
                    return mappingHelper.GetLocalAgreementSite(response.Body.GetAgreementSiteResult);
                }
            }
            catch (Exception e)
            {
                // The caught exception is replaced by whatever GetAccurateException returns, so
                // that method decides the exception type callers see.
                throw GetAccurateException(e);
            }
        }
        #endregion GetAgreementSite

        #region AddOrUpdateAgreementSite
        /// <summary>
        /// This method adds a AgreementSite entity passed in and creates a new one or updates an entity with the same ID.
        /// </summary>
        /// <param name="agreementSite">
        /// This is an AgreementSite entity containing the ID and the properties to be updated.
        ///  ID (required, getter-only): Unique identifier of this record. AuditTrail (getter-only):  Billing (optional): Information in the Billing tab associated with this  Information (optional): Information in the Info tab associated with this  Name (optional): Name assigned to this Type (optional): Naming convention  ConfigTypes (getter-only, optional):
        /// </param>
        public async Task<AgreementSite> AddOrUpdateAgreementSiteAsync(AgreementSite agreementSite)
        {
            // The null check, the request and the reply mapping all run inside this try. A failure
            // at any of these steps leaves through GetAccurateException.
            try
            {
                #region Required Parameter Validation
                // Only a null entity is rejected. Its contents are not checked here, so any rule
                // about its fields is enforced by the service.
                if (agreementSite == null)
                    throw new ArgumentException("Please enter all required parameters");
                #endregion Required Parameter Validation


                // The client must exist before InnerChannel is read on the next line.
                setUrlIfNeeded();

                // The scope spans both the mapping and the awaited call. The headers set next
                // therefore belong to this one request.
                using (var scope = new FlowingOperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    // The same shared channel setting as in the other methods; the last value
                    // assigned applies.
                    agreementApi.InnerChannel.OperationTimeout = _operationTimeout;


                    // The entity is mapped onto a newly created service-side AgreementSite. No
                    // service object is reused from an earlier call.
                    var apiAgreementSite = mappingHelper.GetApiAgreementSite(agreementSite, new AgreementApiService.AgreementSite());
                    // Insert and update go through this same request. Whether a record is created
                    // or updated is decided by the service.
                    var response = await agreementApi.AddOrUpdateAgreementSiteAsync(credentials, apiAgreementSite).ContinueOnScope(scope);

                    // The value returned is built from the service reply, not from the argument
                    // passed in.
                    return mappingHelper.GetLocalAgreementSite(response.Body.AddOrUpdateAgreementSiteResult);
                }
            }
            catch (Exception e)
            {
                // Validation failures, transport errors and service faults all leave through
                // GetAccurateException.
                throw GetAccurateException(e);
            }
        }
        #endregion AddOrUpdateAgreementSite

        #region FindAgreementSites
        /// <summary>
        /// This method returns List of AgreementSite entities with the matching criteria specified.
        /// </summary>
        /// <param name="conditions">
        /// String containing the find criteria to be applied to the query
        /// </param>
        /// <param name="orderBy">
        /// String containing the sort order parameters
        /// </param>
        /// <param name="limit">
        /// Number of rows that you want to return.
        /// </param>
        /// <param name="skip">
        /// Number of rows you want to skip (sent along with limit).
        /// </param>
        /// <param name="isOpen">
        ///  Indicates whether this site is active. Default option “True” means Yes  
        /// </param>
        /// <param name="returnFields">
        /// Strings containing the properties that will actually be populated on the returned results
        /// </param>
        public async Task<List<AgreementSiteFindResult>> FindAgreementSitesAsync(string conditions, string orderBy, int? limit,int? skip, bool? isOpen, List<string> returnFields)
        {
            // No argument is required. Null conditions, orderBy, limit, skip and isOpen are all
            // passed to the service unchanged.
            try
            {
                #region Required Parameter Validation
                #endregion Required Parameter Validation


                // The client has to be created here, since no earlier call may have created it.
                setUrlIfNeeded();

                using (var scope = new FlowingOperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    // The timeout is applied before the request is built, so it also covers this
                    // search.
                    agreementApi.InnerChannel.OperationTimeout = _operationTimeout;


                        // An ArrayOfString is always sent and never null. Null returnFields and an
                        // empty list both produce an empty one.
                        var arrayOfReturnFields = new ArrayOfString();
                        if (returnFields != null && returnFields.Count > 0)
                        {
                            // copy string array
                            foreach (var r in returnFields)
                            {
                                // The field names keep the order and duplicates they had in the
                                // caller's list.
                                arrayOfReturnFields.Add(r);
                            }
                        }

                    // limit and skip go out as nullable values. For example, limit 25 with skip 50
                    // asks for 25 rows after the first 50.
                    var response = await agreementApi.FindAgreementSitesAsync(credentials, conditions, orderBy, limit, skip, isOpen, arrayOfReturnFields).ContinueOnScope(scope);

                    // response.Body itself is not checked; only the result list is. A null list
                    // and an empty list both return a new empty list, so callers never receive
                    // null.
                    if (response.Body.FindAgreementSitesResult != null && response.Body.FindAgreementSitesResult.Count > 0)
                    {
                        // Each row is mapped on its own, and Select keeps the order the service
                        // returned.
                        return response.Body.FindAgreementSitesResult.Select(r =>
                        {
                            return mappingHelper.GetLocalAgreementSiteFindResult(r);
                        }).ToList();
                    }
                    else
                        return new List<AgreementSiteFindResult>();
                }
            }
            catch (Exception ex)
            {
                // Search failures are rethrown in the form GetAccurateException produces, not the
                // original.
                throw GetAccurateException(ex);
            }
        }
        #endregion FindAgreementSites

        #region DeleteAgreementSite
        /// <summary>
        /// This method deletes the AgreementSite entitity with matching ID.
        /// </summary>
        /// <param name="id">System generated unique id for AgreementSite entity</param>
        public async Task DeleteAgreementSiteAsync(int id)
        {
            try
            {
                #region Required Parameter Validation
                // Only negative IDs are rejected. An ID of zero reaches the service, which decides
                // the outcome.
                if (id < 0)
                    throw new ArgumentException("Please enter all required parameters");
                #endregion Required Parameter Validation


                // This runs before the scope is opened, because the scope needs the client's
                // InnerChannel.
                setUrlIfNeeded();

                // This is the same flowing scope as in the other async calls, so the headers stay
                // attached across the await.
                using (var scope = new FlowingOperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    // As in every request, the timeout is read from the field just before sending.
                    agreementApi.InnerChannel.OperationTimeout = _operationTimeout;

                    // The reply carries no data. Finishing without an exception is the only sign
                    // that the delete succeeded.
                    await agreementApi.DeleteAgreementSiteAsync(credentials, id).ContinueOnScope(scope);

                    // Returning from inside the using block still disposes the scope.
                    return;
                }
            }
            catch (Exception e)
            {
                // A failed delete reaches the caller only in the form GetAccurateException gives
                // it.
                throw GetAccurateException(e);
            }
        }
        #endregion DeleteAgreementSite
        #region GetAgreementWorkType
        /// <summary>
        /// This method returns an AgreementWorkType entity with the matching ID.
        /// </summary>
        /// <param name="id">System generated unique id for AgreementWorkType entity</param>
        public async Task<AgreementWorkType> GetAgreementWorkTypeAsync(int id)
        {
            // The ID check sits inside this try, so a negative ID is also rethrown through
            // GetAccurateException.
            try
            {
                #region Required Parameter Validation
                // Zero is accepted; only IDs below zero are turned away before any request is
                // made.
                if (id < 0)
                    throw new ArgumentException("Please enter all required parameters");
                #endregion Required Parameter Validation


                // This must precede the scope, which is built on the client's channel.
                setUrlIfNeeded();

                // The flowing scope keeps the outgoing headers in force for this request across
                // the await below.
                using (var scope = new FlowingOperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    // The headers are stored on the context the scope installed, so they do not
                    // leak into other requests.
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = _operationTimeout;


                    // The wrapped reply is unwrapped through response.Body on the next line.
                    var response = await agreementApi.GetAgreementWorkTypeAsync(credentials, id).ContinueOnScope(scope);

                    // The result is mapped without a null check, so a missing record yields
                    // whatever the mapper returns for null.
                    return mappingHelper.GetLocalAgreementWorkType(response.Body.GetAgreementWorkTypeResult);
                }
            }
            catch (Exception e)
            {
                // This method rethrows the exception GetAccurateException builds, not the one
                // caught.
                throw GetAccurateException(e);
            }
        }
        #endregion GetAgreementWorkType

        #region AddOrUpdateAgreementWorkType
        /// <summary>
        /// This method adds a AgreementWorkType entity passed in and creates a new one or updates an entity with the same ID.
        /// </summary>
        /// <param name="agreementWorkType">
        /// This is an AgreementWorkType entity containing the ID and the properties to be updated.
        ///  AgreementType (required, getter-only, optional): For port migration purposes, "Support Service" indicates a Service agreement and "Support Product" indicates a Product agreement  AuditTrail (getter-only):  DefaultBillingRateType (required, optional): Default billing rate when negative value effective hours is not used  Description (required, optional): Description of the work type  EffectiveHoursPerOccurrence (required, optional): Used with the prepaid hours allowed amount to calculate the effective amount by over riding the actual hours entered in a service ticket associated with this work type inclusion  IsLimitedByEffectiveHours (required, optional): Indicator of whether when notification thresholds apply to restricted hours can be based on predefined effective hours rather than actual hours  PercentageOfTime (required, optional): Percent of an agreement's prepaid hours allowed to be used for this work type  WorkType (required, optional): WorkType entity that the criteria of this exclusion applies to
        /// </param>
        public async Task<AgreementWorkType> AddOrUpdateAgreementWorkTypeAsync(AgreementWorkType agreementWorkType)
        {
            try
            {
                #region Required Parameter Validation
                // Only the null case is checked. Which fields are required for a work type is left
                // to the service.
                if (agreementWorkType == null)
                    throw new ArgumentException("Please enter all required parameters");
                #endregion Required Parameter Validation


                // This creates the client on first use; otherwise the existing one is kept.
                setUrlIfNeeded();

                using (var scope = new FlowingOperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    // The timeout is applied to the shared channel before this request is sent.
                    agreementApi.InnerChannel.OperationTimeout = _operationTimeout;


                    // The caller's work type is mapped onto a fresh service-side AgreementWorkType
                    // for this request only.
                    var apiAgreementWorkType = mappingHelper.GetApiAgreementWorkType(agreementWorkType, new AgreementApiService.AgreementWorkType());
                    // Whether this adds or updates is decided by the service; this side sends the
                    // same request in both cases.
                    var response = await agreementApi.AddOrUpdateAgreementWorkTypeAsync(credentials, apiAgreementWorkType).ContinueOnScope(scope);

                    // The returned work type comes from the service reply, not from the argument.
                    return mappingHelper.GetLocalAgreementWorkType(response.Body.AddOrUpdateAgreementWorkTypeResult);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }
        #endregion AddOrUpdateAgreementWorkType

        #region FindAgreementWorkTypes
        /// <summary>
        /// This method returns List of AgreementWorkType entities with the matching criteria specified.
        /// </summary>
        /// <param name="conditions">
        /// String containing the find criteria to be applied to the query
        /// </param>
        /// <param name="orderBy">
        /// String containing the sort order parameters
        /// </param>
        /// <param name="limit">
        /// Number of rows that you want to return.
        /// </param>
        /// <param name="skip">
        /// Number of rows you want to skip (sent along with limit).
        /// </param>
        /// <param name="isOpen">
        ///  Indicates whether this site is active. Default option “True” means Yes  
        /// </param>
        /// <param name="returnFields">
        /// Strings containing the properties that will actually be populated on the returned results
        /// </param>
        public async Task<List<AgreementWorkTypeFindResult>> FindAgreementWorkTypesAsync(string conditions, string orderBy, int? limit,int? skip, bool? isOpen, List<string> returnFields    )
        {
            // There are no required arguments. Null filters, paging values and isOpen are all sent
            // as given.
            try
            {
                #region Required Parameter Validation
                #endregion Required Parameter Validation


                setUrlIfNeeded();

                using (var scope = new FlowingOperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = _operationTimeout;


                        // The field list is never null in the request; with no fields given, an
                        // empty list is sent.
                        var arrayOfReturnFields = new ArrayOfString();
                        if (returnFields != null && returnFields.Count > 0)
                        {
                            // copy string array
                            foreach (var r in returnFields)
                            {
                                // The strings are copied one by one, keeping their order.
                                arrayOfReturnFields.Add(r);
                            }
                        }

                    // The filter strings are passed through without any checking or escaping on
                    // this side.
                    var response = await agreementApi.FindAgreementWorkTypesAsync(credentials, conditions, orderBy, limit, skip, isOpen, arrayOfReturnFields).ContinueOnScope(scope);

                    // A null or empty result list becomes a new empty list, never null.
                    if (response.Body.FindAgreementWorkTypesResult != null && response.Body.FindAgreementWorkTypesResult.Count > 0)
                    {
                        // The mapped rows keep the order of the service result.
                        return response.Body.FindAgreementWorkTypesResult.Select(r =>
                        {
                            return mappingHelper.GetLocalAgreementWorkTypeFindResult(r);
                        }).ToList();
                    }
                    else
                        return new List<AgreementWorkTypeFindResult>();
                }
            }
            catch (Exception ex)
            {
                // Search errors are rethrown through GetAccurateException.
                throw GetAccurateException(ex);
            }
        }
        #endregion FindAgreementWorkTypes

        #region DeleteAgreementWorkType
        /// <summary>
        /// This method deletes the AgreementWorkType entitity with matching ID.
        /// </summary>
        /// <param name="id">System generated unique id for AgreementWorkType entity</param>
        public async Task DeleteAgreementWorkTypeAsync(int id)
        {
            try
            {
                #region Required Parameter Validation
                // A negative ID fails here without any request being made.
                if (id < 0)
                    throw new ArgumentException("Please enter all required parameters");
                #endregion Required Parameter Validation


                setUrlIfNeeded();

                // The scope is created only after setUrlIfNeeded, so InnerChannel is available.
                using (var scope = new FlowingOperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = _operationTimeout;

                    // Nothing comes back from this call. Success is signalled only by the absence
                    // of an exception.
                    await agreementApi.DeleteAgreementWorkTypeAsync(credentials, id).ContinueOnScope(scope);

                    // Leaving the using block by this return disposes the scope.
                    return;
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }
        #endregion DeleteAgreementWorkType
        #region GetAgreementWorkRole
        /// <summary>
        /// This method returns an AgreementWorkRole entity with the matching ID.
        /// </summary>
        /// <param name="id">System generated unique id for AgreementWorkRole entity</param>
        public async Task<AgreementWorkRole> GetAgreementWorkRoleAsync(int id)
        {
            try
            {
                #region Required Parameter Validation
                // The ID must be zero or greater; anything lower is rejected before any request is
                // made.
                if (id < 0)
                    throw new ArgumentException("Please enter all required parameters");
                #endregion Required Parameter Validation


                // The endpoint and client are resolved here on the first call of any kind.
                setUrlIfNeeded();

                using (var scope = new FlowingOperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    // The timeout is set per call on the shared channel, so the last value
                    // assigned wins.
                    agreementApi.InnerChannel.OperationTimeout = _operationTimeout;


                    // ContinueOnScope ties the awaited call to this scope.
                    var response = await agreementApi.GetAgreementWorkRoleAsync(credentials, id).ContinueOnScope(scope);

                    // The mapper receives the service result as it is, with no null check here.
                    return mappingHelper.GetLocalAgreementWorkRole(response.Body.GetAgreementWorkRoleResult);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }
        #endregion GetAgreementWorkRole

        #region AddOrUpdateAgreementWorkRole
        /// <summary>
        /// This method adds a AgreementWorkRole entity passed in and creates a new one or updates an entity with the same ID.
        /// </summary>
        /// <param name="agreementWorkRole">
        /// This is an AgreementWorkRole entity containing the ID and the properties to be updated.
        ///  AgreementType (required, getter-only, optional): For port migration purposes, "Support Service" indicates a Service agreement and "Support Product" indicates a Product agreement  AuditTrail (getter-only):  DefaultBillingRateType (required, optional): Default billing rate when negative value effective hours is not used  Description (required, optional): Description of the work role  EffectiveHoursPerOccurrence (required, optional): Used with the prepaid hours allowed amount to calculate the effective amount by over riding the actual hours entered in a service ticket associated with this work role inclusion  IsLimitedByEffectiveHours (required, optional): Indicator of whether when notification thresholds apply to restricted hours can be based on predefined effective hours rather than actual hours  PercentageOfTime (required, optional): Percent of an agreement's prepaid hours allowed to be used for this work role  WorkRole (required, optional): WorkRole entity that criteria of this exclusion applies to
        /// </param>
        public async Task<AgreementWorkRole> AddOrUpdateAgreementWorkRoleAsync(AgreementWorkRole agreementWorkRole)
        {
            try
            {
                #region Required Parameter Validation
                // A null work role is rejected. Its contents are not validated on this side.
                if (agreementWorkRole == null)
                    throw new ArgumentException("Please enter all required parameters");
                #endregion Required Parameter Validation


                setUrlIfNeeded();

                using (var scope = new FlowingOperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = _operationTimeout;


                    // The mapping targets a new service-side AgreementWorkRole built for this
                    // call.
                    var apiAgreementWorkRole = mappingHelper.GetApiAgreementWorkRole(agreementWorkRole, new AgreementApiService.AgreementWorkRole());
                    // The service decides whether this request inserts or updates.
                    var response = await agreementApi.AddOrUpdateAgreementWorkRoleAsync(credentials, apiAgreementWorkRole).ContinueOnScope(scope);

                    // The returned role is built from the reply, not from the argument passed in.
                    return mappingHelper.GetLocalAgreementWorkRole(response.Body.AddOrUpdateAgreementWorkRoleResult);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }
        #endregion AddOrUpdateAgreementWorkRole

        #region FindAgreementWorkRoles
        /// <summary>
        /// This method returns List of AgreementWorkRole entities with the matching criteria specified.
        /// </summary>
        /// <param name="conditions">
        /// String containing the find criteria to be applied to the query
        /// </param>
        /// <param name="orderBy">
        /// String containing the sort order parameters
        /// </param>
        /// <param name="limit">
        /// Number of rows that you want to return.
        /// </param>
        /// <param name="skip">
        /// Number of rows you want to skip (sent along with limit).
        /// </param>
        /// <param name="isOpen">
        ///  Indicates whether this site is active. Default option “True” means Yes  
        /// </param>
        /// <param name="returnFields">
        /// Strings containing the properties that will actually be populated on the returned results
        /// </param>
        public async Task<List<AgreementWorkRoleFindResult>> FindAgreementWorkRolesAsync(string conditions, string orderBy, int? limit,int? skip, bool? isOpen, List<string> returnFields    )
        {
            try
            {
                #region Required Parameter Validation
                #endregion Required Parameter Validation


                // With no argument checks, the first thing to run here is resolving the client.
                setUrlIfNeeded();

                using (var scope = new FlowingOperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = _operationTimeout;


                        // An empty ArrayOfString stands in for null or empty returnFields.
                        var arrayOfReturnFields = new ArrayOfString();
                        if (returnFields != null && returnFields.Count > 0)
                        {
                            // copy string array
                            foreach (var r in returnFields)
                            {
                                arrayOfReturnFields.Add(r);
                            }
                        }

                    // conditions and orderBy are forwarded verbatim to the service.
                    var response = await agreementApi.FindAgreementWorkRolesAsync(credentials, conditions, orderBy, limit, skip, isOpen, arrayOfReturnFields).ContinueOnScope(scope);

                    // Null and empty results both return an empty list instead of null.
                    if (response.Body.FindAgreementWorkRolesResult != null && response.Body.FindAgreementWorkRolesResult.Count > 0)
                    {
                        return response.Body.FindAgreementWorkRolesResult.Select(r =>
                        {
                            // Each service row becomes one local find result, in the same order.
                            return mappingHelper.GetLocalAgreementWorkRoleFindResult(r);
                        }).ToList();
                    }
                    else
                        return new List<AgreementWorkRoleFindResult>();
                }
            }
            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }
        }
        #endregion FindAgreementWorkRoles

        #region DeleteAgreementWorkRole
        /// <summary>
        /// This method deletes the AgreementWorkRole entitity with matching ID.
        /// </summary>
        /// <param name="id">System generated unique id for AgreementWorkRole entity</param>
        public async Task DeleteAgreementWorkRoleAsync(int id)
        {
            try
            {
                #region Required Parameter Validation
                // Zero passes this check; only negative IDs are refused.
                if (id < 0)
                    throw new ArgumentException("Please enter all required parameters");
                #endregion Required Parameter Validation


                setUrlIfNeeded();

                using (var scope = new FlowingOperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = _operationTimeout;

                    // The only indication of success is the absence of an exception.
                    await agreementApi.DeleteAgreementWorkRoleAsync(credentials, id).ContinueOnScope(scope);

                    return;
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }
        #endregion DeleteAgreementWorkRole
        #region GetAgreementAdjustment
        /// <summary>
        /// This method returns an AgreementAdjustment entity with the matching ID.
        /// </summary>
        /// <param name="id">System generated unique id for AgreementAdjustment entity</param>
        public async Task<AgreementAdjustment> GetAgreementAdjustmentAsync(int id)
        {
            try
            {
                #region Required Parameter Validation
                // A negative ID is refused before any request is made; zero is passed through.
                if (id < 0)
                    throw new ArgumentException("Please enter all required parameters");
                #endregion Required Parameter Validation


                // This is the first use of the client in this call and may create it.
                setUrlIfNeeded();

                using (var scope = new FlowingOperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = _operationTimeout;


                    // The reply wraps the entity in Body.GetAgreementAdjustmentResult.
                    var response = await agreementApi.GetAgreementAdjustmentAsync(credentials, id).ContinueOnScope(scope);

                    // The adjustment is mapped without checking for a null result.
                    return mappingHelper.GetLocalAgreementAdjustment(response.Body.GetAgreementAdjustmentResult);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }
        #endregion GetAgreementAdjustment

        #region AddOrUpdateAgreementAdjustment
        /// <summary>
        /// This method adds a AgreementAdjustment entity passed in and creates a new one or updates an entity with the same ID.
        /// </summary>
        /// <param name="agreementAdjustment">
        /// This is an AgreementAdjustment entity containing the ID and the properties to be updated.
        ///  Agreement (optional): Information about an agreement related to this adjustment  AuditTrail (getter-only):  CreatedBy (optional): Staff member who created this record  DebitMemo (optional): Debit memo of this adjustment  ID (getter-only): Unique identifier of this record  Invoice (optional): Invoice of this adjustment  PostedDate (optional): Date and time this adjustment was posted  PrepaidBurned (optional): Indicator of whether burning of prepaid hours was completed  Status (optional): Status  Type (optional): Type
        /// </param>
        public async Task<AgreementAdjustment> AddOrUpdateAgreementAdjustmentAsync(AgreementAdjustment agreementAdjustment)
        {
            try
            {
                #region Required Parameter Validation
                // Only a null adjustment is rejected; the service enforces anything else.
                if (agreementAdjustment == null)
                    throw new ArgumentException("Please enter all required parameters");
                #endregion Required Parameter Validation


                setUrlIfNeeded();

                using (var scope = new FlowingOperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = _operationTimeout;


                    // A fresh service-side AgreementAdjustment receives the mapped values.
                    var apiAgreementAdjustment = mappingHelper.GetApiAgreementAdjustment(agreementAdjustment, new AgreementApiService.AgreementAdjustment());
                    // The same request covers both adding and updating; the service chooses which.
                    var response = await agreementApi.AddOrUpdateAgreementAdjustmentAsync(credentials, apiAgreementAdjustment).ContinueOnScope(scope);

                    // The caller receives the adjustment as the service returned it, not the
                    // object passed in.
                    return mappingHelper.GetLocalAgreementAdjustment(response.Body.AddOrUpdateAgreementAdjustmentResult);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }
        #endregion AddOrUpdateAgreementAdjustment

        #region FindAgreementAdjustments
        /// <summary>
        /// This method returns List of AgreementAdjustment entities with the matching criteria specified.
        /// </summary>
        /// <param name="conditions">
        /// String containing the find criteria to be applied to the query
        /// </param>
        /// <param name="orderBy">
        /// String containing the sort order parameters
        /// </param>
        /// <param name="limit">
        /// Number of rows that you want to return.
        /// </param>
        /// <param name="skip">
        /// Number of rows you want to skip (sent along with limit).
        /// </param>
        /// <param name="isOpen">
        ///  Indicates whether this site is active. Default option “True” means Yes  
        /// </param>
        /// <param name="returnFields">
        /// Strings containing the properties that will actually be populated on the returned results
        /// </param>
        public async Task<List<AgreementAdjustmentFindResult>> FindAgreementAdjustmentsAsync(string conditions, string orderBy, int? limit,int? skip, bool? isOpen, List<string> returnFields    )
        {
            try
            {
                #region Required Parameter Validation
                #endregion Required Parameter Validation


                // No required arguments; the method goes straight to resolving the client.
                setUrlIfNeeded();

                using (var scope = new FlowingOperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = _operationTimeout;


                        // The request always carries a field list, empty when nothing was asked
                        // for.
                        var arrayOfReturnFields = new ArrayOfString();
                        if (returnFields != null && returnFields.Count > 0)
                        {
                            // copy string array
                            foreach (var r in returnFields)
                            {
                                arrayOfReturnFields.Add(r);
                            }
                        }

                    // Nullable limit, skip and isOpen are forwarded without defaults being filled
                    // in.
                    var response = await agreementApi.FindAgreementAdjustmentsAsync(credentials, conditions, orderBy, limit, skip, isOpen, arrayOfReturnFields).ContinueOnScope(scope);

                    // A missing or empty result list turns into a new empty list.
                    if (response.Body.FindAgreementAdjustmentsResult != null && response.Body.FindAgreementAdjustmentsResult.Count > 0)
                    {
                        return response.Body.FindAgreementAdjustmentsResult.Select(r =>
                        {
                            return mappingHelper.GetLocalAgreementAdjustmentFindResult(r);
                        }).ToList();
                    }
                    else
                        return new List<AgreementAdjustmentFindResult>();
                }
            }
            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }
        }
        #endregion FindAgreementAdjustments

        #region DeleteAgreementAdjustment
        /// <summary>
        /// This method deletes the AgreementAdjustment entitity with matching ID.
        /// </summary>
        /// <param name="id">System generated unique id for AgreementAdjustment entity</param>
        public async Task DeleteAgreementAdjustmentAsync(int id)
        {
            try
            {
                #region Required Parameter Validation
                // Only negative IDs are stopped here.
                if (id < 0)
                    throw new ArgumentException("Please enter all required parameters");
                #endregion Required Parameter Validation


                setUrlIfNeeded();

                using (var scope = new FlowingOperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = _operationTimeout;

                    // The delete returns no data. An exception is the only failure signal.
                    await agreementApi.DeleteAgreementAdjustmentAsync(credentials, id).ContinueOnScope(scope);

                    return;
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }
        #endregion DeleteAgreementAdjustment
        #region GetAgreement
        /// <summary>
        /// This method returns an Agreement entity with the matching ID.
        /// </summary>
        /// <param name="id">System generated unique id for Agreement entity</param>
        public async Task<Agreement> GetAgreementAsync(int id)
        {
            try
            {
                #region Required Parameter Validation
                // An Agreement ID below zero is refused before any request is made; zero is sent.
                if (id < 0)
                    throw new ArgumentException("Please enter all required parameters");
                #endregion Required Parameter Validation


                // This resolves the endpoint on first use, possibly calling GetCodeBase.
                setUrlIfNeeded();

                using (var scope = new FlowingOperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = _operationTimeout;


                    // The headers and the timeout set above apply to this request only.
                    var response = await agreementApi.GetAgreementAsync(credentials, id).ContinueOnScope(scope);

                    // The agreement result goes to the mapper as it is, without a null check.
                    return mappingHelper.GetLocalAgreement(response.Body.GetAgreementResult);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }
        #endregion GetAgreement
        #region DeleteAgreement
        /// <summary>
        /// This method deletes the Agreement entitity with matching ID.
        /// </summary>
        /// <param name="id">System generated unique id for Agreement entity</param>
        public async Task DeleteAgreementAsync(int id)
        {
            try
            {
                #region Required Parameter Validation
                // Only negative IDs are blocked; the service judges every other value.
                if (id < 0)
                    throw new ArgumentException("Please enter all required parameters");
                #endregion Required Parameter Validation


                setUrlIfNeeded();

                using (var scope = new FlowingOperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = _operationTimeout;

                    // Success is signalled only by the absence of an exception; no data is
                    // returned.
                    await agreementApi.DeleteAgreementAsync(credentials, id).ContinueOnScope(scope);

                    return;
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }
        #endregion DeleteAgreement

        #region FindAgreements
        /// <summary>
        /// This method returns List of Agreement entities with the matching criteria specified.
        /// </summary>
        /// <param name="conditions">
        /// String containing the find criteria to be applied to the query
        /// </param>
        /// <param name="orderBy">
        /// String containing the sort order parameters
        /// </param>
        /// <param name="limit">
        /// Number of rows that you want to return.
        /// </param>
        /// <param name="skip">
        /// Number of rows you want to skip (sent along with limit).
        /// </param>
        /// <param name="isOpen">
        ///  Indicates whether this site is active. Default option “True” means Yes  
        /// </param>
        /// <param name="returnFields">
        /// Strings containing the properties that will actually be populated on the returned results
        /// </param>
        public async Task<List<AgreementFindResult>> FindAgreementsAsync(string conditions, string orderBy, int? limit,int? skip, bool? isOpen, List<string> returnFields    )
        {
            try
            {
                #region Required Parameter Validation
                #endregion Required Parameter Validation


                // Every filter argument is optional, so nothing is checked before the request.
                setUrlIfNeeded();

                using (var scope = new FlowingOperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = _operationTimeout;


                        // Null or empty returnFields still produce a non-null, empty field list.
                        var arrayOfReturnFields = new ArrayOfString();
                        if (returnFields != null && returnFields.Count > 0)
                        {
                            // copy string array
                            foreach (var r in returnFields)
                            {
                                arrayOfReturnFields.Add(r);
                            }
                        }

                    // The service applies conditions, order and paging; none of them is
                    // interpreted on this side.
                    var response = await agreementApi.FindAgreementsAsync(credentials, conditions, orderBy, limit, skip, isOpen, arrayOfReturnFields).ContinueOnScope(scope);

                    // An empty list, never null, is returned when the service finds nothing.
                    if (response.Body.FindAgreementsResult != null && response.Body.FindAgreementsResult.Count > 0)
                    {
                        return response.Body.FindAgreementsResult.Select(r =>
                        {
                            return mappingHelper.GetLocalAgreementFindResult(r);
                        }).ToList();
                    }
                    else
                        return new List<AgreementFindResult>();
                }
            }
            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }
        }
        #endregion FindAgreements

        #region AddOrUpdateAgreement
        /// <summary>
        /// This method adds a Agreement entity passed in and creates a new one or updates an entity with the same ID.
        /// </summary>
        /// <param name="agreement">
        /// This is an Agreement entity containing the ID and the properties to be updated.
        ///  AddBillCycle (optional):  Agreement_E_Date (optional):  Agreement_S_Date (optional):  AgreementAmount (optional):  AgreementFlag1 (optional):  AgreementFlag2 (optional):  AgreementHours (optional): Amount of hours this agreement can use  AgreementStatus (optional):  AgreementType (optional): Associated type  AllowExpenses (optional):  AllowProducts (optional):  AllowScheduling (optional): Indicator of whether this agreement allows scheduling  AllowTimeEntry (optional):  AuditTrail (getter-only):  AutoCalculateAdditions (optional):  BillAllExpenses (optional):  BillAllProducts (optional):  BillAllTime (optional):  BillAmount (optional):  BillByMonth (optional):  BillDiscountPercent (optional):  BillExpensesSeparately (optional):  BillingCycle (optional):  BoardDefaults (optional): Board Defaults tab of this agreement  Company (optional): Information about the company this agreement belongs to  CoveredSiteId (getter-only, optional):  CrossBillingCompany (optional): CrossBillingCompany entity for an agreement  CrossBillProjectId (optional):  CrossBillProjectNumber (optional):  CustomNoteEWA (optional): Include custom note on End of Life Warning Report  DefaultActivityType (optional):  DefaultAccountManager (optional): Default account manager staff member information  DefaultInvoiceBatchType (optional):  DefaultBillingRateType (optional): Default billing rate type Work Type  DefaultContactName (optional): Name of default contact for an agreement  DefaultContactId (optional): ID of default contact for an agreement  DefaultCompanyId (optional):  DefaultCompanyName (optional):  DefaultSalesRep (optional): Default sales representative staff member information  Description (optional): Description of the agreement  ExcludeAllWorkPerformedOnSite (optional): Indicator of excluding all work performed on an agreement site  ExcludeAllWorkTypes (optional):  ExcludeAllWorkRoles (optional):  ExcludeHolidayScheduleFromBilling (optional):  HoldForReview (optional):  ID (required, getter-only):  IncludeNotesOnInvoice (optional):  IncludeTicketSummaryOnInvoice (optional):  IncludeTicketNotesOnInvoice (optional):  IncludeAuthorizationInvoice (optional):  InternalAuthorizationNotifications (optional): By default all service board/queues are applicable for Internal Authorization Notifications. Selected queues of a service board can also be used for notifications  IsRateEditable (optional):  IsRevenueApplicable (optional): Indicator of whether this agreement is applied to revenue forecast  IsTemplate (optional):  IsTaxable (optional): Indicator whether this agreement is taxable  Name (optional):  OpportunityId (optional):  OpportunityName (optional):  PreferredForecast (optional): Used to calculate revenue forecast when Services Action board 'UseStaticDiscounting' feature is on  PreferredInvoiceDetail (optional):  RevenueFactor (optional):  ReferencedSite (optional): AgreementSite entity used to describe the covered site by this agreement  SendEmailOnEndofLife (optional): Include it on the End of Life Warning report  SiteName (optional):  TaxCode (optional): TaxCode entity  TimeReportingRestriction (optional):  VendorEstimatedBuyRate (optional):  VendorEstimatedCost (optional):  VendorEstimatedMargin (optional):  VendorEstimatedRevenue (optional):  VendorInfoModifiedBy (optional): Staff member who last modified vendor information of the agreement  VendorInfoModifiedDate (optional):  VendorProject (optional):
        /// </param>
        public async Task<Agreement> AddOrUpdateAgreementAsync(Agreement agreement)
        {
            try
            {
                #region Required Parameter Validation
                // A null agreement is rejected. Its many optional fields are not checked here.
                if (agreement == null)
                    throw new ArgumentException("Please enter all required parameters");
                #endregion Required Parameter Validation


                setUrlIfNeeded();

                using (var scope = new FlowingOperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = _operationTimeout;


                    // The agreement is mapped onto a new service-side Agreement for this request.
                    var apiAgreement = mappingHelper.GetApiAgreement(agreement, new AgreementApiService.Agreement());
                    // The service decides between creating a new agreement and updating an
                    // existing one.
                    var response = await agreementApi.AddOrUpdateAgreementAsync(credentials, apiAgreement).ContinueOnScope(scope);

                    // The returned agreement reflects the service reply, not the argument.
                    return mappingHelper.GetLocalAgreement(response.Body.AddOrUpdateAgreementResult);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }
        #endregion AddOrUpdateAgreement

        #region GetAgreementAddition
        /// <summary>
        /// This method returns an AgreementAddition entity with the matching ID.
        /// </summary>
        /// <param name="id">System generated unique id for AgreementAddition entity</param>
        public async Task<AgreementAddition> GetAgreementAdditionAsync(int id)
        {
            try
            {
                #region Required Parameter Validation
                // Negative IDs fail fast; zero goes to the service.
                if (id < 0)
                    throw new ArgumentException("Please enter all required parameters");
                #endregion Required Parameter Validation


                setUrlIfNeeded();

                using (var scope = new FlowingOperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = _operationTimeout;


                    // The awaited call runs under this scope through ContinueOnScope.
                    var response = await agreementApi.GetAgreementAdditionAsync(credentials, id).ContinueOnScope(scope);

                    // The addition is mapped from the reply with no null check.
                    return mappingHelper.GetLocalAgreementAddition(response.Body.GetAgreementAdditionResult);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }
        #endregion GetAgreementAddition

        #region AddOrUpdateAgreementAddition
        /// <summary>
        /// This method adds a AgreementAddition entity passed in and creates a new one or updates an entity with the same ID.
        /// </summary>
        /// <param name="agreementAddition">
        /// This is an AgreementAddition entity containing the ID and the properties to be updated.
        ///  Agreement (required, optional): Agreement that additions are applied to  AuditTrail (getter-only):  BillAmount (optional): Amount of bill  BillCycle (optional): BillingCycle entity that the addition is used in  DateCreated (optional): Date and time addition was created  DecrementBy (optional): UnitOfMeasure that this addition rate is to decremented by  ID (getter-only): Unique Identifier of this record  Parent (optional): Agreement entity this additions is applied to  ProductItem (optional): CatalogItem entity that the additions apply to  RecurringFlag (optional): Indicator of whether the bill cycle is recurring for agreement additions  RemainingQuantity (optional): Remaining quantity  Number: (optional): Number of agreement addition  UnitPrice (optional): Unit price for agreement addition
        /// </param>
        public async Task<AgreementAddition> AddOrUpdateAgreementAdditionAsync(AgreementAddition agreementAddition)
        {
            try
            {
                #region Required Parameter Validation
                // Only the null case is caught. Required fields are enforced by the service.
                if (agreementAddition == null)
                    throw new ArgumentException("Please enter all required parameters");
                #endregion Required Parameter Validation


                setUrlIfNeeded();

                using (var scope = new FlowingOperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = _operationTimeout;


                    // A newly created service-side AgreementAddition is filled from the caller's
                    // entity.
                    var apiAgreementAddition = mappingHelper.GetApiAgreementAddition(agreementAddition, new AgreementApiService.AgreementAddition());
                    // Whether the addition is inserted or updated is up to the service.
                    var response = await agreementApi.AddOrUpdateAgreementAdditionAsync(credentials, apiAgreementAddition).ContinueOnScope(scope);

                    // The result is built from the service reply.
                    return mappingHelper.GetLocalAgreementAddition(response.Body.AddOrUpdateAgreementAdditionResult);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }
        #endregion AddOrUpdateAgreementAddition

        #region FindAgreementAdditions
        /// <summary>
        /// This method returns List of AgreementAddition entities with the matching criteria specified.
        /// </summary>
        /// <param name="conditions">
        /// String containing the find criteria to be applied to the query
        /// </param>
        /// <param name="orderBy">
        /// String containing the sort order parameters
        /// </param>
        /// <param name="limit">
        /// Number of rows that you want to return.
        /// </param>
        /// <param name="skip">
        /// Number of rows you want to skip (sent along with limit).
        /// </param>
        /// <param name="isOpen">
        ///  Indicates whether this site is active. Default option “True” means Yes  
        /// </param>
        /// <param name="returnFields">
        /// Strings containing the properties that will actually be populated on the returned results
        /// </param>
        public async Task<List<AgreementAdditionFindResult>> FindAgreementAdditionsAsync(string conditions, string orderBy, int? limit,int? skip, bool? isOpen, List<string> returnFields    )
        {
            try
            {
                #region Required Parameter Validation
                #endregion Required Parameter Validation


                // No arguments are required; all of them are sent as given.
                setUrlIfNeeded();

                using (var scope = new FlowingOperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = _operationTimeout;


                        // The request always carries an ArrayOfString, empty when no fields are
                        // named.
                        var arrayOfReturnFields = new ArrayOfString();
                        if (returnFields != null && returnFields.Count > 0)
                        {
                            // copy string array
                            foreach (var r in returnFields)
                            {
                                arrayOfReturnFields.Add(r);
                            }
                        }

                    // The search criteria are passed through as they are.
                    var response = await agreementApi.FindAgreementAdditionsAsync(credentials, conditions, orderBy, limit, skip, isOpen, arrayOfReturnFields).ContinueOnScope(scope);

                    // Null or empty results come back as a new empty list.
                    if (response.Body.FindAgreementAdditionsResult != null && response.Body.FindAgreementAdditionsResult.Count > 0)
                    {
                        return response.Body.FindAgreementAdditionsResult.Select(r =>
                        {
                            return mappingHelper.GetLocalAgreementAdditionFindResult(r);
                        }).ToList();
                    }
                    else
                        return new List<AgreementAdditionFindResult>();
                }
            }
            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }
        }
        #endregion FindAgreementAdditions

        #region DeleteAgreementAddition
        /// <summary>
        /// This method deletes the AgreementAddition entitity with matching ID.
        /// </summary>
        /// <param name="id">System generated unique id for AgreementAddition entity</param>
        public async Task DeleteAgreementAdditionAsync(int id)
        {
            try
            {
                #region Required Parameter Validation
                // IDs below zero are rejected before any request is made.
                if (id < 0)
                    throw new ArgumentException("Please enter all required parameters");
                #endregion Required Parameter Validation


                setUrlIfNeeded();

                using (var scope = new FlowingOperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = _operationTimeout;

                    // No result is returned; only an exception signals failure.
                    await agreementApi.DeleteAgreementAdditionAsync(credentials, id).ContinueOnScope(scope);

                    return;
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }
        #endregion DeleteAgreementAddition
        #region GetAgreementWorkRoleExclusion
        /// <summary>
        /// This method returns an AgreementWorkRoleExclusion entity with the matching ID.
        /// </summary>
        /// <param name="id">System generated unique id for AgreementWorkRoleExclusion entity</param>
        public async Task<AgreementWorkRoleExclusion> GetAgreementWorkRoleExclusionAsync(int id)
        {
            try
            {
                #region Required Parameter Validation
                // A negative ID fails here; zero is allowed through.
                if (id < 0)
                    throw new ArgumentException("Please enter all required parameters");
                #endregion Required Parameter Validation


                setUrlIfNeeded();

                using (var scope = new FlowingOperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = _operationTimeout;


                    // The work role exclusion is fetched by ID alone, with no agreement context.
                    var response = await agreementApi.GetAgreementWorkRoleExclusionAsync(credentials, id).ContinueOnScope(scope);

                    // The mapper gets the service result without a null check.
                    return mappingHelper.GetLocalAgreementWorkRoleExclusion(response.Body.GetAgreementWorkRoleExclusionResult);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }
        #endregion GetAgreementWorkRoleExclusion

        #region GetAgreementWorkTypeExclusion
        /// <summary>
        /// This method returns an AgreementWorkTypeExclusion entity with the matching ID.
        /// </summary>
        /// <param name="id">System generated unique id for AgreementWorkTypeExclusion entity</param>
        public async Task<AgreementWorkTypeExclusion> GetAgreementWorkTypeExclusionAsync(int id)
        {
            try
            {
                #region Required Parameter Validation
                // Only IDs below zero are rejected on this side.
                if (id < 0)
                    throw new ArgumentException("Please enter all required parameters");
                #endregion Required Parameter Validation


                setUrlIfNeeded();

                using (var scope = new FlowingOperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = _operationTimeout;


                    // This is a separate service call from the work role exclusion getter, with
                    // its own result type.
                    var response = await agreementApi.GetAgreementWorkTypeExclusionAsync(credentials, id).ContinueOnScope(scope);

                    // A null result is passed straight to the mapper.
                    return mappingHelper.GetLocalAgreementWorkTypeExclusion(response.Body.GetAgreementWorkTypeExclusionResult);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }
        #endregion GetAgreementWorkTypeExclusion

        #region FindAgreementExclusions
        /// <summary>
        /// This method returns List of AgreementExclusion entities with the matching criteria specified.
        /// </summary>
        /// <param name="conditions">
        /// String containing the find criteria to be applied to the query
        /// </param>
        /// <param name="orderBy">
        /// String containing the sort order parameters
        /// </param>
        /// <param name="limit">
        /// Number of rows that you want to return.
        /// </param>
        /// <param name="skip">
        /// Number of rows you want to skip (sent along with limit).
        /// </param>
        /// <param name="isOpen">
        ///  Indicates whether this site is active. Default option “True” means Yes  
        /// </param>
        /// <param name="returnFields">
        /// Strings containing the properties that will actually be populated on the returned results
        /// </param>
        public async Task<List<AgreementExclusionFindResult>> FindAgreementExclusionsAsync(string conditions, string orderBy, int? limit,int? skip, bool? isOpen, List<string> returnFields    )
        {
            try
            {
                #region Required Parameter Validation
                #endregion Required Parameter Validation


                // This search has no required arguments.
                setUrlIfNeeded();

                using (var scope = new FlowingOperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = _operationTimeout;


                        // Null or empty returnFields give an empty, non-null field list.
                        var arrayOfReturnFields = new ArrayOfString();
                        if (returnFields != null && returnFields.Count > 0)
                        {
                            // copy string array
                            foreach (var r in returnFields)
                            {
                                arrayOfReturnFields.Add(r);
                            }
                        }

                    // One search covers the exclusions queried here, and its rows map to
                    // AgreementExclusionFindResult.
                    var response = await agreementApi.FindAgreementExclusionsAsync(credentials, conditions, orderBy, limit, skip, isOpen, arrayOfReturnFields).ContinueOnScope(scope);

                    // An empty list is returned whenever the service yields null or no rows.
                    if (response.Body.FindAgreementExclusionsResult != null && response.Body.FindAgreementExclusionsResult.Count > 0)
                    {
                        return response.Body.FindAgreementExclusionsResult.Select(r =>
                        {
                            return mappingHelper.GetLocalAgreementExclusionFindResult(r);
                        }).ToList();
                    }
                    else
                        return new List<AgreementExclusionFindResult>();
                }
            }
            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }
        }
        #endregion FindAgreementExclusions

        #region AddOrRemoveAgreementWorkTypeExclusion
        /// <summary>
        /// This method adds AgreementWorkTypeExclusion entities passed in and creates new ones or removes entities with the same ID
        /// </summary>
        /// <param name="agreementWorkTypeExclusion">
        /// This is an List of AgreementWorkTypeExclusion entities containing the ID and the properties to be updated.
        ///  Agreement (required, optional): Agreement entity that the criteria of this exclusion applies to  AuditTrail (getter-only):  ID (getter-only): Unique identifier of this record  IsAllowUse (required, optional): Indicator of whether to allow or to deny use of an excluded work type associated with this work type inclusion  WorkType (optional): Work Type Entity
        /// </param>

        public async Task<List<AgreementWorkTypeExclusion>> AddOrRemoveAgreementWorkTypeExclusionAsync(List<AgreementWorkTypeExclusion> agreementWorkTypeExclusion)
        {
            try
            {
                #region Required Parameter Validation
                // A null list is rejected, but an empty list is not. An empty list is forwarded as
                // an empty request list.
                if (agreementWorkTypeExclusion == null)
                    throw new ArgumentException("Please enter all required parameters");
                #endregion Required Parameter Validation


                setUrlIfNeeded();

                using (var scope = new FlowingOperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = _operationTimeout;

                    // A new list is built for the request, so the caller's list is never passed to
                    // the client.
                    var apiAgreementWorkTypeExclusion = new List<AgreementApiService.AgreementWorkTypeExclusion>();
                    if (agreementWorkTypeExclusion != null && agreementWorkTypeExclusion.Count > 0)
                    {
                        // Each entry goes to the mapper as given; null entries are not filtered
                        // out. The input order is kept.
                        foreach (var t in agreementWorkTypeExclusion)
                        {
                            apiAgreementWorkTypeExclusion.Add(mappingHelper.GetApiAgreementWorkTypeExclusion(t, new AgreementApiService.AgreementWorkTypeExclusion()));
                        }
                    }

                    // The whole list goes out in one request. Per the summary above, the service
                    // adds some entries and removes those whose ID already exists.
                    var response = await agreementApi.AddOrRemoveAgreementWorkTypeExclusionAsync(credentials, apiAgreementWorkTypeExclusion).ContinueOnScope(scope);

                    // A null or empty reply becomes an empty list instead of null.
                    if (response.Body.AddOrRemoveAgreementWorkTypeExclusionResult != null && response.Body.AddOrRemoveAgreementWorkTypeExclusionResult.Count > 0)
                    {
                        // The returned exclusions come from the reply, one mapped entity per row.
                        return response.Body.AddOrRemoveAgreementWorkTypeExclusionResult.Select(r =>
                        {
                            return mappingHelper.GetLocalAgreementWorkTypeExclusion(r);
                        }).ToList();
                    }
                    else
                        return new List<AgreementWorkTypeExclusion>();
                }
            }
            catch (Exception ex)
            {
                // A failure anywhere in the batch is rethrown through GetAccurateException; no
                // partial result is returned.
                throw GetAccurateException(ex);
            }
        }
        #endregion AddOrRemoveAgreementWorkTypeExclusion
        #region AddOrRemoveAgreementWorkRoleExclusion
        /// <summary>
        /// This method adds AgreementWorkRoleExclusion entities passed in and creates new ones or removes entities with the same ID
        /// </summary>
        /// <param name="agreementWorkRoleExclusion">
        /// This is an List of AgreementWorkRoleExclusion entities containing the ID and the properties to be updated.
        ///  Agreement (required, optional): Agreement entity that the criteria of this exclusion applies to  AuditTrail (getter-only):  ID (getter-only): Unique identifier of this record  IsAllowUse (required, optional): Indicator of whether to allow or to deny use of an excluded sub-type/subcategory associated with this SLA priority request  Location (optional): LocationDescription (optional): Location associated with this exclusion  WorkRole (optional): WorkRole that this exclusion applied to
        /// </param>

        public async Task<List<AgreementWorkRoleExclusion>> AddOrRemoveAgreementWorkRoleExclusionAsync(List<AgreementWorkRoleExclusion> agreementWorkRoleExclusion)
        {
            try
            {
                #region Required Parameter Validation
                // Only a null list is refused. An empty one passes and is sent as an empty list.
                if (agreementWorkRoleExclusion == null)
                    throw new ArgumentException("Please enter all required parameters");
                #endregion Required Parameter Validation


                setUrlIfNeeded();

                using (var scope = new FlowingOperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = _operationTimeout;

                    // A fresh request list is built from mapped copies rather than reusing the
                    // argument.
                    var apiAgreementWorkRoleExclusion = new List<AgreementApiService.AgreementWorkRoleExclusion>();
                    if (agreementWorkRoleExclusion != null && agreementWorkRoleExclusion.Count > 0)
                    {
                        // Entries are mapped in input order, and a null entry is handed to the
                        // mapper as it is.
                        foreach (var t in agreementWorkRoleExclusion)
                        {
                            apiAgreementWorkRoleExclusion.Add(mappingHelper.GetApiAgreementWorkRoleExclusion(t, new AgreementApiService.AgreementWorkRoleExclusion()));
                        }
                    }

                    // All entries travel in a single request; the service decides per entry
                    // whether to add or remove.
                    var response = await agreementApi.AddOrRemoveAgreementWorkRoleExclusionAsync(credentials, apiAgreementWorkRoleExclusion).ContinueOnScope(scope);

                    // Null and empty replies both return an empty list.
                    if (response.Body.AddOrRemoveAgreementWorkRoleExclusionResult != null && response.Body.AddOrRemoveAgreementWorkRoleExclusionResult.Count > 0)
                    {
                        return response.Body.AddOrRemoveAgreementWorkRoleExclusionResult.Select(r =>
                        {
                            return mappingHelper.GetLocalAgreementWorkRoleExclusion(r);
                        }).ToList();
                    }
                    else
                        return new List<AgreementWorkRoleExclusion>();
                }
            }
            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }
        }
        #endregion AddOrRemoveAgreementWorkRoleExclusion
        #region GetAgreementBoardDefault
        /// <summary>
        /// This method returns an AgreementBoardDefault entity with the matching ID.
        /// </summary>
        /// <param name="id">System generated unique id for AgreementBoardDefault entity</param>
        public async Task<AgreementBoardDefault> GetAgreementBoardDefaultAsync(int id)
        {
            try
            {
                #region Required Parameter Validation
                // A negative board default ID is rejected before any request is made.
                if (id < 0)
                    throw new ArgumentException("Please enter all required parameters");
                #endregion Required Parameter Validation


                setUrlIfNeeded();

                using (var scope = new FlowingOperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = _operationTimeout;


                    // The flowing scope keeps the headers attached to this awaited call.
                    var response = await agreementApi.GetAgreementBoardDefaultAsync(credentials, id).ContinueOnScope(scope);

                    // The board default is mapped without a null check.
                    return mappingHelper.GetLocalAgreementBoardDefault(response.Body.GetAgreementBoardDefaultResult);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }
        #endregion GetAgreementBoardDefault

        #region FindAgreementBoardDefaults
        /// <summary>
        /// This method returns List of AgreementBoardDefault entities with the matching criteria specified.
        /// </summary>
        /// <param name="conditions">
        /// String containing the find criteria to be applied to the query
        /// </param>
        /// <param name="orderBy">
        /// String containing the sort order parameters
        /// </param>
        /// <param name="limit">
        /// Number of rows that you want to return.
        /// </param>
        /// <param name="skip">
        /// Number of rows you want to skip (sent along with limit).
        /// </param>
        /// <param name="isOpen">
        ///  Indicates whether this site is active. Default option “True” means Yes  
        /// </param>
        /// <param name="returnFields">
        /// Strings containing the properties that will actually be populated on the returned results
        /// </param>
        public async Task<List<AgreementBoardDefaultFindResult>> FindAgreementBoardDefaultsAsync(string conditions, string orderBy, int? limit,int? skip, bool? isOpen, List<string> returnFields    )
        {
            try
            {
                #region Required Parameter Validation
                #endregion Required Parameter Validation


                // No required arguments; the client is resolved first.
                setUrlIfNeeded();

                using (var scope = new FlowingOperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = _operationTimeout;


                        // A non-null field list is always sent, empty when none are requested.
                        var arrayOfReturnFields = new ArrayOfString();
                        if (returnFields != null && returnFields.Count > 0)
                        {
                            // copy string array
                            foreach (var r in returnFields)
                            {
                                arrayOfReturnFields.Add(r);
                            }
                        }

                    // Filters and paging values are forwarded unchanged.
                    var response = await agreementApi.FindAgreementBoardDefaultsAsync(credentials, conditions, orderBy, limit, skip, isOpen, arrayOfReturnFields).ContinueOnScope(scope);

                    // No rows, or a null result, produce an empty list.
                    if (response.Body.FindAgreementBoardDefaultsResult != null && response.Body.FindAgreementBoardDefaultsResult.Count > 0)
                    {
                        return response.Body.FindAgreementBoardDefaultsResult.Select(r =>
                        {
                            return mappingHelper.GetLocalAgreementBoardDefaultFindResult(r);
                        }).ToList();
                    }
                    else
                        return new List<AgreementBoardDefaultFindResult>();
                }
            }
            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }
        }
        #endregion FindAgreementBoardDefaults

        #region AddOrUpdateAgreementBoardDefault
        /// <summary>
        /// This method adds a AgreementBoardDefault entity passed in and creates a new one or updates an entity with the same ID.
        /// </summary>
        /// <param name="agreementBoardDefault">
        /// This is an AgreementBoardDefault entity containing the ID and the properties to be updated.
        ///  Agreement (required, optional): Agreement entity that the defaults apply to  AlternateServiceLocation (optional): AlternateServiceLocation entity associated with this default  AuditTrail (getter-only):  Board (required, optional): Board that the defaults apply to  ID (getter-only): Unique identifier of this record  Queue (optional): Queue associated with this default  ServiceLocation (optional): ServiceLocation associated with this default  ServiceSubType (optional): SubType associated with this default  ServiceSubTypeItem (optional): SubTypeItem associated with this default  ServiceType (optional): Type associated with this default  WorkRole (optional): WorkRole entity that the default applies to  WorkType (optional): Type of work associated with this default rate
        /// </param>
        public async Task<AgreementBoardDefault> AddOrUpdateAgreementBoardDefaultAsync(AgreementBoardDefault agreementBoardDefault)
        {
            try
            {
                #region Required Parameter Validation
                // Only a null board default is rejected; the service enforces which fields are
                // required.
                if (agreementBoardDefault == null)
                    throw new ArgumentException("Please enter all required parameters");
                #endregion Required Parameter Validation


                setUrlIfNeeded();

                using (var scope = new FlowingOperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = _operationTimeout;


                    // The values are mapped onto a new service-side AgreementBoardDefault.
                    var apiAgreementBoardDefault = mappingHelper.GetApiAgreementBoardDefault(agreementBoardDefault, new AgreementApiService.AgreementBoardDefault());
                    // Insert or update is the service's choice; the request is the same either
                    // way.
                    var response = await agreementApi.AddOrUpdateAgreementBoardDefaultAsync(credentials, apiAgreementBoardDefault).ContinueOnScope(scope);

                    // The returned entity is built from the reply.
                    return mappingHelper.GetLocalAgreementBoardDefault(response.Body.AddOrUpdateAgreementBoardDefaultResult);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }
        #endregion AddOrUpdateAgreementBoardDefault

        #region DeleteAgreementBoardDefault
        /// <summary>
        /// This method deletes the AgreementBoardDefault entitity with matching ID.
        /// </summary>
        /// <param name="id">System generated unique id for AgreementBoardDefault entity</param>
        public async Task DeleteAgreementBoardDefaultAsync(int id)
        {
            try
            {
                #region Required Parameter Validation
                // Zero passes; negative IDs are refused on this side.
                if (id < 0)
                    throw new ArgumentException("Please enter all required parameters");
                #endregion Required Parameter Validation


                setUrlIfNeeded();

                using (var scope = new FlowingOperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = _operationTimeout;

                    // The reply carries nothing; the absence of an exception is the success
                    // signal.
                    await agreementApi.DeleteAgreementBoardDefaultAsync(credentials, id).ContinueOnScope(scope);

                    return;
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }
        #endregion DeleteAgreementBoardDefault
        #endregion Async

        #region Sync
        /// <summary>
        /// This method returns an AgreementSite entity with the matching ID.
        /// </summary>
        /// <param name="id">System generated unique id for AgreementSite entity</param>
        public AgreementSite GetAgreementSite(int id)
        {
            // The synchronous methods follow the same order as the async ones: check, resolve the
            // client, open the scope, set headers and timeout, call, map.
            try
            {
                #region Required Parameter Validation
                // Only negative IDs are rejected, and because this check sits inside the try, it
                // too is rethrown through GetAccurateException.
                if (id < 0)
                    throw new ArgumentException("Please enter all required parameters");
                #endregion Required Parameter Validation


                // The client must exist before the scope reads InnerChannel.
                setUrlIfNeeded();

                // A plain OperationContextScope is enough here, because the call blocks and the
                // scope is disposed on the thread that created it.
                using (new OperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    // The header property replaces any earlier one on this context, so only these
                    // two headers' values are used.
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    // This reads through the property and gives the same value as the field the
                    // async methods use.
                    agreementApi.InnerChannel.OperationTimeout = OperationTimeout;


                    // The synchronous client returns the entity directly, with no Body wrapper as
                    // in the async reply.
                    var response = agreementApi.GetAgreementSite(credentials,id);

                    // The result is mapped without a null check.
                    return mappingHelper.GetLocalAgreementSite(response);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// This method adds a AgreementSite entity passed in and creates a new one or updates an entity with the same ID.
        /// </summary>
        /// <param name="agreementSite">
        /// This is an AgreementSite entity containing the ID and the properties to be updated.
        ///  ID (required, getter-only): Unique identifier of this record AuditTrail (getter-only):  Billing (optional): Information in the Billing tab associated with this  Information (optional): Information in the Info tab associated with this  Name (optional): Name assigned to this Type (optional): Naming convention  ConfigTypes (getter-only, optional):
        /// </param>
        public AgreementSite AddOrUpdateAgreementSite(AgreementSite agreementSite)
        {
            try
            {
                #region Required Parameter Validation
                // A null site is rejected; its contents are left to the service to validate.
                if (agreementSite == null)
                    throw new ArgumentException("Please enter all required parameters");
                #endregion Required Parameter Validation


                setUrlIfNeeded();

                // A blocking call disposes the scope on the thread that opened it, so no flowing
                // scope is needed.
                using (new OperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = OperationTimeout;


                    // A new service-side AgreementSite receives the mapped values.
                    var apiAgreementSite = mappingHelper.GetApiAgreementSite(agreementSite, new AgreementApiService.AgreementSite());
                    // The service decides whether this inserts or updates.
                    var response = agreementApi.AddOrUpdateAgreementSite(credentials, apiAgreementSite);

                    // The caller gets the site built from the service reply.
                    return mappingHelper.GetLocalAgreementSite(response);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// This method returns List of AgreementSite entities with the matching criteria specified.
        /// </summary>
        /// <param name="conditions">
        /// String containing the find criteria to be applied to the query
        /// </param>
        /// <param name="orderBy">
        /// String containing the sort order parameters
        /// </param>
        /// <param name="limit">
        /// Number of rows that you want to return.
        /// </param>
        /// <param name="skip">
        /// Number of rows you want to skip (sent along with limit).
        /// </param>
        /// <param name="isOpen">
        ///  Indicates whether this site is active. Default option “True” means Yes  
        /// </param>
        /// <param name="returnFields">
        /// Strings containing the properties that will actually be populated on the returned results
        /// </param>
        public List<AgreementSiteFindResult> FindAgreementSites(string conditions, string orderBy, int? limit,int? skip, bool? isOpen, List<string> returnFields    )
        {
            try
            {
                #region Required Parameter Validation
                #endregion Required Parameter Validation


                // No argument is required, so the method starts by resolving the client.
                setUrlIfNeeded();

                using (new OperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = OperationTimeout;


                    // An empty ArrayOfString is sent when returnFields is null or empty, so the
                    // request never carries null.
                    var arrayOfReturnFields = new ArrayOfString();
                        if (returnFields != null && returnFields.Count > 0)
                        {
                            // copy string array
                            foreach (var r in returnFields)
                            {
                                arrayOfReturnFields.Add(r);
                            }
                        }

                    // The synchronous call returns the result list itself, so the null check below
                    // is on the list rather than on a Body.
                    var response = agreementApi.FindAgreementSites(credentials, conditions, orderBy, limit, skip, isOpen, arrayOfReturnFields);

                    // A null or empty result returns a new empty list, never null.
                    if (response != null && response.Count > 0)
                    {
                        // Row order from the service is kept.
                        return response.Select(r =>
                        {
                            return mappingHelper.GetLocalAgreementSiteFindResult(r);
                        }).ToList();
                    }
                    else
                        return new List<AgreementSiteFindResult>();
                }
            }
            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// This method deletes the AgreementSite entitity with matching ID.
        /// </summary>
        /// <param name="id">System generated unique id for AgreementSite entity</param>
        public void DeleteAgreementSite(int id)
        {
            try
            {
                #region Required Parameter Validation
                // Only negative IDs are refused before any request is made.
                if (id < 0)
                    throw new ArgumentException("Please enter all required parameters");
                #endregion Required Parameter Validation


                setUrlIfNeeded();

                using (new OperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = OperationTimeout;

                    // Returns nothing; success is the absence of an exception.
                    agreementApi.DeleteAgreementSite(credentials,id);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }
        /// <summary>
        /// This method returns an AgreementWorkType entity with the matching ID.
        /// </summary>
        /// <param name="id">System generated unique id for AgreementWorkType entity</param>
        public AgreementWorkType GetAgreementWorkType(int id)
        {
            try
            {
                #region Required Parameter Validation
                // A negative ID is rejected; zero is sent to the service.
                if (id < 0)
                    throw new ArgumentException("Please enter all required parameters");
                #endregion Required Parameter Validation


                setUrlIfNeeded();

                using (new OperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = OperationTimeout;


                    // The entity comes back unwrapped from the synchronous client.
                    var response = agreementApi.GetAgreementWorkType(credentials,id);

                    // A null result is passed to the mapper as it is.
                    return mappingHelper.GetLocalAgreementWorkType(response);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// This method adds a AgreementWorkType entity passed in and creates a new one or updates an entity with the same ID.
        /// </summary>
        /// <param name="agreementWorkType">
        /// This is an AgreementWorkType entity containing the ID and the properties to be updated.
        ///  AgreementType (required, getter-only, optional): For port migration purposes, "Support Service" indicates a Service agreement and "Support Product" indicates a Product agreement  AuditTrail (getter-only):  DefaultBillingRateType (required, optional): Default billing rate when negative value effective hours is not used  Description (required, optional): Description of the work type  EffectiveHoursPerOccurrence (required, optional): Used with the prepaid hours allowed amount to calculate the effective amount by over riding the actual hours entered in a service ticket associated with this work type inclusion  IsLimitedByEffectiveHours (required, optional): Indicator of whether when notification thresholds apply to restricted hours can be based on predefined effective hours rather than actual hours  PercentageOfTime (required, optional): Percent of an agreement's prepaid hours allowed to be used for this work type  WorkType (required, optional): WorkType entity that the criteria of this exclusion applies to
        /// </param>
        public AgreementWorkType AddOrUpdateAgreementWorkType(AgreementWorkType agreementWorkType)
        {
            try
            {
                #region Required Parameter Validation
                // Only the null case is checked here.
                if (agreementWorkType == null)
                    throw new ArgumentException("Please enter all required parameters");
                #endregion Required Parameter Validation


                setUrlIfNeeded();

                using (new OperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = OperationTimeout;


                    // Mapping targets a newly created service-side AgreementWorkType.
                    var apiAgreementWorkType = mappingHelper.GetApiAgreementWorkType(agreementWorkType, new AgreementApiService.AgreementWorkType());
                    // The same request is used for add and update; the service picks which.
                    var response = agreementApi.AddOrUpdateAgreementWorkType(credentials, apiAgreementWorkType);

                    return mappingHelper.GetLocalAgreementWorkType(response);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// This method returns List of AgreementWorkType entities with the matching criteria specified.
        /// </summary>
        /// <param name="conditions">
        /// String containing the find criteria to be applied to the query
        /// </param>
        /// <param name="orderBy">
        /// String containing the sort order parameters
        /// </param>
        /// <param name="limit">
        /// Number of rows that you want to return.
        /// </param>
        /// <param name="skip">
        /// Number of rows you want to skip (sent along with limit).
        /// </param>
        /// <param name="isOpen">
        ///  Indicates whether this site is active. Default option “True” means Yes  
        /// </param>
        /// <param name="returnFields">
        /// Strings containing the properties that will actually be populated on the returned results
        /// </param>
        public List<AgreementWorkTypeFindResult> FindAgreementWorkTypes(string conditions, string orderBy, int? limit,int? skip, bool? isOpen, List<string> returnFields    )
        {
            try
            {
                #region Required Parameter Validation
                #endregion Required Parameter Validation


                // There are no required arguments for this search.
                setUrlIfNeeded();

                using (new OperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = OperationTimeout;


                    // Null or empty returnFields become an empty field list, not null.
                    var arrayOfReturnFields = new ArrayOfString();
                        if (returnFields != null && returnFields.Count > 0)
                        {
                            // copy string array
                            foreach (var r in returnFields)
                            {
                                arrayOfReturnFields.Add(r);
                            }
                        }

                    // The filters are forwarded as given, without checks on this side.
                    var response = agreementApi.FindAgreementWorkTypes(credentials, conditions, orderBy, limit, skip, isOpen, arrayOfReturnFields);

                    // Null and empty results both yield an empty list.
                    if (response != null && response.Count > 0)
                    {
                        return response.Select(r =>
                        {
                            return mappingHelper.GetLocalAgreementWorkTypeFindResult(r);
                        }).ToList();
                    }
                    else
                        return new List<AgreementWorkTypeFindResult>();
                }
            }
            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// This method deletes the AgreementWorkType entitity with matching ID.
        /// </summary>
        /// <param name="id">System generated unique id for AgreementWorkType entity</param>
        public void DeleteAgreementWorkType(int id)
        {
            try
            {
                #region Required Parameter Validation
                // IDs below zero fail here; zero passes.
                if (id < 0)
                    throw new ArgumentException("Please enter all required parameters");
                #endregion Required Parameter Validation


                setUrlIfNeeded();

                using (new OperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = OperationTimeout;

                    // No return value; failure is reported only by an exception.
                    agreementApi.DeleteAgreementWorkType(credentials,id);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }
        /// <summary>
        /// This method returns an AgreementWorkRole entity with the matching ID.
        /// </summary>
        /// <param name="id">System generated unique id for AgreementWorkRole entity</param>
        public AgreementWorkRole GetAgreementWorkRole(int id)
        {
            try
            {
                #region Required Parameter Validation
                // Only negative IDs are rejected.
                if (id < 0)
                    throw new ArgumentException("Please enter all required parameters");
                #endregion Required Parameter Validation


                setUrlIfNeeded();

                using (new OperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    // The timeout is assigned to the shared channel for this call.
                    agreementApi.InnerChannel.OperationTimeout = OperationTimeout;


                    // The synchronous reply is the entity itself, not a wrapper.
                    var response = agreementApi.GetAgreementWorkRole(credentials,id);

                    // The mapper receives the result without a null check.
                    return mappingHelper.GetLocalAgreementWorkRole(response);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// This method adds a AgreementWorkRole entity passed in and creates a new one or updates an entity with the same ID.
        /// </summary>
        /// <param name="agreementWorkRole">
        /// This is an AgreementWorkRole entity containing the ID and the properties to be updated.
        ///  AgreementType (required, getter-only, optional): For port migration purposes, "Support Service" indicates a Service agreement and "Support Product" indicates a Product agreement  AuditTrail (getter-only):  DefaultBillingRateType (required, optional): Default billing rate when negative value effective hours is not used  Description (required, optional): Description of the work role  EffectiveHoursPerOccurrence (required, optional): Used with the prepaid hours allowed amount to calculate the effective amount by over riding the actual hours entered in a service ticket associated with this work role inclusion  IsLimitedByEffectiveHours (required, optional): Indicator of whether when notification thresholds apply to restricted hours can be based on predefined effective hours rather than actual hours  PercentageOfTime (required, optional): Percent of an agreement's prepaid hours allowed to be used for this work role  WorkRole (required, optional): WorkRole entity that criteria of this exclusion applies to
        /// </param>
        public AgreementWorkRole AddOrUpdateAgreementWorkRole(AgreementWorkRole agreementWorkRole)
        {
            try
            {
                #region Required Parameter Validation
                // A null work role is refused; everything else goes to the service.
                if (agreementWorkRole == null)
                    throw new ArgumentException("Please enter all required parameters");
                #endregion Required Parameter Validation


                setUrlIfNeeded();

                using (new OperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = OperationTimeout;


                    // A fresh service-side AgreementWorkRole is built for the request.
                    var apiAgreementWorkRole = mappingHelper.GetApiAgreementWorkRole(agreementWorkRole, new AgreementApiService.AgreementWorkRole());
                    // The service decides between creating and updating.
                    var response = agreementApi.AddOrUpdateAgreementWorkRole(credentials, apiAgreementWorkRole);

                    return mappingHelper.GetLocalAgreementWorkRole(response);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// This method returns List of AgreementWorkRole entities with the matching criteria specified.
        /// </summary>
        /// <param name="conditions">
        /// String containing the find criteria to be applied to the query
        /// </param>
        /// <param name="orderBy">
        /// String containing the sort order parameters
        /// </param>
        /// <param name="limit">
        /// Number of rows that you want to return.
        /// </param>
        /// <param name="skip">
        /// Number of rows you want to skip (sent along with limit).
        /// </param>
        /// <param name="isOpen">
        ///  Indicates whether this site is active. Default option “True” means Yes  
        /// </param>
        /// <param name="returnFields">
        /// Strings containing the properties that will actually be populated on the returned results
        /// </param>
        public List<AgreementWorkRoleFindResult> FindAgreementWorkRoles(string conditions, string orderBy, int? limit,int? skip, bool? isOpen, List<string> returnFields    )
        {
            try
            {
                #region Required Parameter Validation
                #endregion Required Parameter Validation


                // This search needs no arguments; the client is resolved first.
                setUrlIfNeeded();

                using (new OperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = OperationTimeout;


                    // A non-null, possibly empty, ArrayOfString is always sent.
                    var arrayOfReturnFields = new ArrayOfString();
                        if (returnFields != null && returnFields.Count > 0)
                        {
                            // copy string array
                            foreach (var r in returnFields)
                            {
                                arrayOfReturnFields.Add(r);
                            }
                        }

                    // The result array is returned directly by the synchronous client.
                    var response = agreementApi.FindAgreementWorkRoles(credentials, conditions, orderBy, limit, skip, isOpen, arrayOfReturnFields);

                    // A missing or empty result gives an empty list, never null.
                    if (response != null && response.Count > 0)
                    {
                        return response.Select(r =>
                        {
                            return mappingHelper.GetLocalAgreementWorkRoleFindResult(r);
                        }).ToList();
                    }
                    else
                        return new List<AgreementWorkRoleFindResult>();
                }
            }
            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// This method deletes the AgreementWorkRole entitity with matching ID.
        /// </summary>
        /// <param name="id">System generated unique id for AgreementWorkRole entity</param>
        public void DeleteAgreementWorkRole(int id)
        {
            try
            {
                #region Required Parameter Validation
                // Negative IDs are rejected; zero reaches the service.
                if (id < 0)
                    throw new ArgumentException("Please enter all required parameters");
                #endregion Required Parameter Validation


                setUrlIfNeeded();

                using (new OperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = OperationTimeout;

                    // Nothing is returned; an exception is the only failure signal.
                    agreementApi.DeleteAgreementWorkRole(credentials,id);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }
        /// <summary>
        /// This method returns an AgreementAdjustment entity with the matching ID.
        /// </summary>
        /// <param name="id">System generated unique id for AgreementAdjustment entity</param>
        public AgreementAdjustment GetAgreementAdjustment(int id)
        {
            try
            {
                #region Required Parameter Validation
                // IDs below zero fail before any request is made.
                if (id < 0)
                    throw new ArgumentException("Please enter all required parameters");
                #endregion Required Parameter Validation


                setUrlIfNeeded();

                using (new OperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = OperationTimeout;


                    // The adjustment comes back unwrapped.
                    var response = agreementApi.GetAgreementAdjustment(credentials,id);

                    // The mapper is given the result with no null check.
                    return mappingHelper.GetLocalAgreementAdjustment(response);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// This method adds a AgreementAdjustment entity passed in and creates a new one or updates an entity with the same ID.
        /// </summary>
        /// <param name="agreementAdjustment">
        /// This is an AgreementAdjustment entity containing the ID and the properties to be updated.
        ///  Agreement (optional): Information about an agreement related to this adjustment  AuditTrail (getter-only):  CreatedBy (optional): Staff member who created this record  DebitMemo (optional): Debit memo of this adjustment  ID (getter-only): Unique identifier of this record  Invoice (optional): Invoice of this adjustment  PostedDate (optional): Date and time this adjustment was posted  PrepaidBurned (optional): Indicator of whether burning of prepaid hours was completed  Status (optional): Status  Type (optional): Type
        /// </param>
        public AgreementAdjustment AddOrUpdateAgreementAdjustment(AgreementAdjustment agreementAdjustment)
        {
            try
            {
                #region Required Parameter Validation
                // Only null is rejected; the adjustment's fields are the service's concern.
                if (agreementAdjustment == null)
                    throw new ArgumentException("Please enter all required parameters");
                #endregion Required Parameter Validation


                setUrlIfNeeded();

                using (new OperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = OperationTimeout;


                    // The values are mapped onto a new service-side AgreementAdjustment.
                    var apiAgreementAdjustment = mappingHelper.GetApiAgreementAdjustment(agreementAdjustment, new AgreementApiService.AgreementAdjustment());
                    // One request serves both add and update.
                    var response = agreementApi.AddOrUpdateAgreementAdjustment(credentials, apiAgreementAdjustment);

                    return mappingHelper.GetLocalAgreementAdjustment(response);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// This method returns List of AgreementAdjustment entities with the matching criteria specified.
        /// </summary>
        /// <param name="conditions">
        /// String containing the find criteria to be applied to the query
        /// </param>
        /// <param name="orderBy">
        /// String containing the sort order parameters
        /// </param>
        /// <param name="limit">
        /// Number of rows that you want to return.
        /// </param>
        /// <param name="skip">
        /// Number of rows you want to skip (sent along with limit).
        /// </param>
        /// <param name="isOpen">
        ///  Indicates whether this site is active. Default option “True” means Yes  
        /// </param>
        /// <param name="returnFields">
        /// Strings containing the properties that will actually be populated on the returned results
        /// </param>
        public List<AgreementAdjustmentFindResult> FindAgreementAdjustments(string conditions, string orderBy, int? limit,int? skip, bool? isOpen, List<string> returnFields    )
        {
            try
            {
                #region Required Parameter Validation
                #endregion Required Parameter Validation


                // No arguments are required for this search.
                setUrlIfNeeded();

                using (new OperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = OperationTimeout;


                    // The field list is never null when sent.
                    var arrayOfReturnFields = new ArrayOfString();
                        if (returnFields != null && returnFields.Count > 0)
                        {
                            // copy string array
                            foreach (var r in returnFields)
                            {
                                arrayOfReturnFields.Add(r);
                            }
                        }

                    // Conditions, order and paging are passed through unchanged.
                    var response = agreementApi.FindAgreementAdjustments(credentials, conditions, orderBy, limit, skip, isOpen, arrayOfReturnFields);

                    // Null or empty results come back as an empty list.
                    if (response != null && response.Count > 0)
                    {
                        return response.Select(r =>
                        {
                            return mappingHelper.GetLocalAgreementAdjustmentFindResult(r);
                        }).ToList();
                    }
                    else
                        return new List<AgreementAdjustmentFindResult>();
                }
            }
            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// This method deletes the AgreementAdjustment entitity with matching ID.
        /// </summary>
        /// <param name="id">System generated unique id for AgreementAdjustment entity</param>
        public void DeleteAgreementAdjustment(int id)
        {
            try
            {
                #region Required Parameter Validation
                // Only negative IDs are blocked on this side.
                if (id < 0)
                    throw new ArgumentException("Please enter all required parameters");
                #endregion Required Parameter Validation


                setUrlIfNeeded();

                using (new OperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = OperationTimeout;

                    // The delete returns nothing; only an exception signals failure.
                    agreementApi.DeleteAgreementAdjustment(credentials,id);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }
        /// <summary>
        /// This method returns an Agreement entity with the matching ID.
        /// </summary>
        /// <param name="id">System generated unique id for Agreement entity</param>
        public Agreement GetAgreement(int id)
        {
            try
            {
                #region Required Parameter Validation
                // A negative agreement ID is rejected; zero is forwarded.
                if (id < 0)
                    throw new ArgumentException("Please enter all required parameters");
                #endregion Required Parameter Validation


                setUrlIfNeeded();

                using (new OperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = OperationTimeout;


                    // The synchronous client returns the agreement directly.
                    var response = agreementApi.GetAgreement(credentials,id);

                    // The mapper handles whatever comes back, including null.
                    return mappingHelper.GetLocalAgreement(response);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }
        /// <summary>
        /// This method deletes the Agreement entitity with matching ID.
        /// </summary>
        /// <param name="id">System generated unique id for Agreement entity</param>
        public void DeleteAgreement(int id)
        {
            try
            {
                #region Required Parameter Validation
                // IDs below zero are refused before any request is made.
                if (id < 0)
                    throw new ArgumentException("Please enter all required parameters");
                #endregion Required Parameter Validation


                setUrlIfNeeded();

                using (new OperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = OperationTimeout;

                    // No result is returned; an exception is the only failure signal.
                    agreementApi.DeleteAgreement(credentials,id);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }
        /// <summary>
        /// This method returns List of Agreement entities with the matching criteria specified.
        /// </summary>
        /// <param name="conditions">
        /// String containing the find criteria to be applied to the query
        /// </param>
        /// <param name="orderBy">
        /// String containing the sort order parameters
        /// </param>
        /// <param name="limit">
        /// Number of rows that you want to return.
        /// </param>
        /// <param name="skip">
        /// Number of rows you want to skip (sent along with limit).
        /// </param>
        /// <param name="isOpen">
        ///  Indicates whether this site is active. Default option “True” means Yes  
        /// </param>
        /// <param name="returnFields">
        /// Strings containing the properties that will actually be populated on the returned results
        /// </param>
        public List<AgreementFindResult> FindAgreements(string conditions, string orderBy, int? limit,int? skip, bool? isOpen, List<string> returnFields    )
        {
            try
            {
                #region Required Parameter Validation
                #endregion Required Parameter Validation


                // No argument is required; the client is resolved first.
                setUrlIfNeeded();

                using (new OperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = OperationTimeout;


                    // Null or empty returnFields produce an empty, non-null list.
                    var arrayOfReturnFields = new ArrayOfString();
                        if (returnFields != null && returnFields.Count > 0)
                        {
                            // copy string array
                            foreach (var r in returnFields)
                            {
                                arrayOfReturnFields.Add(r);
                            }
                        }

                    // The service interprets the filters; nothing is checked on this side.
                    var response = agreementApi.FindAgreements(credentials, conditions, orderBy, limit, skip, isOpen, arrayOfReturnFields);

                    // The method never returns null, even when the service finds nothing.
                    if (response != null && response.Count > 0)
                    {
                        return response.Select(r =>
                        {
                            return mappingHelper.GetLocalAgreementFindResult(r);
                        }).ToList();
                    }
                    else
                        return new List<AgreementFindResult>();
                }
            }
            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// This method adds a Agreement entity passed in and creates a new one or updates an entity with the same ID.
        /// </summary>
        /// <param name="agreement">
        /// This is an Agreement entity containing the ID and the properties to be updated.
        ///  AddBillCycle (optional):  Agreement_E_Date (optional):  Agreement_S_Date (optional):  AgreementAmount (optional):  AgreementFlag1 (optional):  AgreementFlag2 (optional):  AgreementHours (optional): Amount of hours this agreement can use  AgreementStatus (optional):  AgreementType (optional): Associated type  AllowExpenses (optional):  AllowProducts (optional):  AllowScheduling (optional): Indicator of whether this agreement allows scheduling  AllowTimeEntry (optional):  AuditTrail (getter-only):  AutoCalculateAdditions (optional):  BillAllExpenses (optional):  BillAllProducts (optional):  BillAllTime (optional):  BillAmount (optional):  BillByMonth (optional):  BillDiscountPercent (optional):  BillExpensesSeparately (optional):  BillingCycle (optional):  BoardDefaults (optional): Board Defaults tab of this agreement  Company (optional): Information about the company this agreement belongs to  CoveredSiteId (getter-only, optional):  CrossBillingCompany (optional): CrossBillingCompany entity for an agreement  CrossBillProjectId (optional):  CrossBillProjectNumber (optional):  CustomNoteEWA (optional): Include custom note on End of Life Warning Report  DefaultActivityType (optional):  DefaultAccountManager (optional): Default account manager staff member information  DefaultInvoiceBatchType (optional):  DefaultBillingRateType (optional): Default billing rate type Work Type  DefaultContactName (optional): Name of default contact for an agreement  DefaultContactId (optional): ID of default contact for an agreement  DefaultCompanyId (optional):  DefaultCompanyName (optional):  DefaultSalesRep (optional): Default sales representative staff member information  Description (optional): Description of the agreement  ExcludeAllWorkPerformedOnSite (optional): Indicator of excluding all work performed on an agreement site  ExcludeAllWorkTypes (optional):  ExcludeAllWorkRoles (optional):  ExcludeHolidayScheduleFromBilling (optional):  HoldForReview (optional):  ID (required, getter-only):  IncludeNotesOnInvoice (optional):  IncludeTicketSummaryOnInvoice (optional):  IncludeTicketNotesOnInvoice (optional):  IncludeAuthorizationInvoice (optional):  InternalAuthorizationNotifications (optional): By default all service board/queues are applicable for Internal Authorization Notifications. Selected queues of a service board can also be used for notifications  IsRateEditable (optional):  IsRevenueApplicable (optional): Indicator of whether this agreement is applied to revenue forecast  IsTemplate (optional):  IsTaxable (optional): Indicator whether this agreement is taxable  Name (optional):  OpportunityId (optional):  OpportunityName (optional):  PreferredForecast (optional): Used to calculate revenue forecast when Services Action board 'UseStaticDiscounting' feature is on  PreferredInvoiceDetail (optional):  RevenueFactor (optional):  ReferencedSite (optional): AgreementSite entity used to describe the covered site by this agreement  SendEmailOnEndofLife (optional): Include it on the End of Life Warning report  SiteName (optional):  TaxCode (optional): TaxCode entity  TimeReportingRestriction (optional):  VendorEstimatedBuyRate (optional):  VendorEstimatedCost (optional):  VendorEstimatedMargin (optional):  VendorEstimatedRevenue (optional):  VendorInfoModifiedBy (optional): Staff member who last modified vendor information of the agreement  VendorInfoModifiedDate (optional):  VendorProject (optional):
        /// </param>
        public Agreement AddOrUpdateAgreement(Agreement agreement)
        {
            try
            {
                #region Required Parameter Validation
                // Only a null agreement is rejected; the optional fields are not checked.
                if (agreement == null)
                    throw new ArgumentException("Please enter all required parameters");
                #endregion Required Parameter Validation


                setUrlIfNeeded();

                using (new OperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = OperationTimeout;


                    // A new service-side Agreement receives the mapped values.
                    var apiAgreement = mappingHelper.GetApiAgreement(agreement, new AgreementApiService.Agreement());
                    // The service chooses between insert and update.
                    var response = agreementApi.AddOrUpdateAgreement(credentials, apiAgreement);

                    // The agreement returned is built from the reply.
                    return mappingHelper.GetLocalAgreement(response);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }
        /// <summary>
        /// This method returns an AgreementAddition entity with the matching ID.
        /// </summary>
        /// <param name="id">System generated unique id for AgreementAddition entity</param>
        public AgreementAddition GetAgreementAddition(int id)
        {
            try
            {
                #region Required Parameter Validation
                // Negative IDs fail here; zero passes.
                if (id < 0)
                    throw new ArgumentException("Please enter all required parameters");
                #endregion Required Parameter Validation


                setUrlIfNeeded();

                using (new OperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = OperationTimeout;


                    // The addition is returned unwrapped by the synchronous client.
                    var response = agreementApi.GetAgreementAddition(credentials,id);

                    // No null check is made before mapping.
                    return mappingHelper.GetLocalAgreementAddition(response);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// This method adds a AgreementAddition entity passed in and creates a new one or updates an entity with the same ID.
        /// </summary>
        /// <param name="agreementAddition">
        /// This is an AgreementAddition entity containing the ID and the properties to be updated.
        ///  Agreement (required, optional): Agreement that additions are applied to  AuditTrail (getter-only):  BillAmount (optional): Amount of bill  BillCycle (optional): BillingCycle entity that the addition is used in  DateCreated (optional): Date and time addition was created  DecrementBy (optional): UnitOfMeasure that this addition rate is to decremented by  ID (getter-only): Unique Identifier of this record  Parent (optional): Agreement entity this additions is applied to  ProductItem (optional): CatalogItem entity that the additions apply to  RecurringFlag (optional): Indicator of whether the bill cycle is recurring for agreement additions  RemainingQuantity (optional): Remaining quantity  Number: (optional): Number of agreement addition  UnitPrice (optional): Unit price for agreement addition
        /// </param>
        public AgreementAddition AddOrUpdateAgreementAddition(AgreementAddition agreementAddition)
        {
            try
            {
                #region Required Parameter Validation
                // A null addition is refused; its fields are left to the service.
                if (agreementAddition == null)
                    throw new ArgumentException("Please enter all required parameters");
                #endregion Required Parameter Validation


                setUrlIfNeeded();

                using (new OperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = OperationTimeout;


                    // Mapping targets a new service-side AgreementAddition.
                    var apiAgreementAddition = mappingHelper.GetApiAgreementAddition(agreementAddition, new AgreementApiService.AgreementAddition());
                    // Add and update share this request; the service decides which applies.
                    var response = agreementApi.AddOrUpdateAgreementAddition(credentials, apiAgreementAddition);

                    return mappingHelper.GetLocalAgreementAddition(response);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// This method returns List of AgreementAddition entities with the matching criteria specified.
        /// </summary>
        /// <param name="conditions">
        /// String containing the find criteria to be applied to the query
        /// </param>
        /// <param name="orderBy">
        /// String containing the sort order parameters
        /// </param>
        /// <param name="limit">
        /// Number of rows that you want to return.
        /// </param>
        /// <param name="skip">
        /// Number of rows you want to skip (sent along with limit).
        /// </param>
        /// <param name="isOpen">
        ///  Indicates whether this site is active. Default option “True” means Yes  
        /// </param>
        /// <param name="returnFields">
        /// Strings containing the properties that will actually be populated on the returned results
        /// </param>
        public List<AgreementAdditionFindResult> FindAgreementAdditions(string conditions, string orderBy, int? limit,int? skip, bool? isOpen, List<string> returnFields    )
        {
            try
            {
                #region Required Parameter Validation
                #endregion Required Parameter Validation


                // The search takes no required arguments.
                setUrlIfNeeded();

                using (new OperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = OperationTimeout;


                    // An empty ArrayOfString is sent when no fields are named.
                    var arrayOfReturnFields = new ArrayOfString();
                        if (returnFields != null && returnFields.Count > 0)
                        {
                            // copy string array
                            foreach (var r in returnFields)
                            {
                                arrayOfReturnFields.Add(r);
                            }
                        }

                    // The filters are sent as given.
                    var response = agreementApi.FindAgreementAdditions(credentials, conditions, orderBy, limit, skip, isOpen, arrayOfReturnFields);

                    // An empty list is returned for a null or empty result.
                    if (response != null && response.Count > 0)
                    {
                        return response.Select(r =>
                        {
                            return mappingHelper.GetLocalAgreementAdditionFindResult(r);
                        }).ToList();
                    }
                    else
                        return new List<AgreementAdditionFindResult>();
                }
            }
            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// This method deletes the AgreementAddition entitity with matching ID.
        /// </summary>
        /// <param name="id">System generated unique id for AgreementAddition entity</param>
        public void DeleteAgreementAddition(int id)
        {
            try
            {
                #region Required Parameter Validation
                // Only IDs below zero are rejected.
                if (id < 0)
                    throw new ArgumentException("Please enter all required parameters");
                #endregion Required Parameter Validation


                setUrlIfNeeded();

                using (new OperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = OperationTimeout;

                    // No data comes back; only an exception signals failure.
                    agreementApi.DeleteAgreementAddition(credentials,id);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }
        /// <summary>
        /// This method returns an AgreementWorkRoleExclusion entity with the matching ID.
        /// </summary>
        /// <param name="id">System generated unique id for AgreementWorkRoleExclusion entity</param>
        public AgreementWorkRoleExclusion GetAgreementWorkRoleExclusion(int id)
        {
            try
            {
                #region Required Parameter Validation
                // A negative ID is refused before any request is made.
                if (id < 0)
                    throw new ArgumentException("Please enter all required parameters");
                #endregion Required Parameter Validation


                setUrlIfNeeded();

                using (new OperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = OperationTimeout;


                    // The exclusion is fetched by its own ID.
                    var response = agreementApi.GetAgreementWorkRoleExclusion(credentials,id);

                    // The mapper receives the result without a null check.
                    return mappingHelper.GetLocalAgreementWorkRoleExclusion(response);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }
        /// <summary>
        /// This method returns an AgreementWorkTypeExclusion entity with the matching ID.
        /// </summary>
        /// <param name="id">System generated unique id for AgreementWorkTypeExclusion entity</param>
        public AgreementWorkTypeExclusion GetAgreementWorkTypeExclusion(int id)
        {
            try
            {
                #region Required Parameter Validation
                // Only negative IDs fail this check.
                if (id < 0)
                    throw new ArgumentException("Please enter all required parameters");
                #endregion Required Parameter Validation


                setUrlIfNeeded();

                using (new OperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = OperationTimeout;


                    // This getter calls a separate service operation from the work role exclusion
                    // getter.
                    var response = agreementApi.GetAgreementWorkTypeExclusion(credentials,id);

                    // A null result goes straight to the mapper.
                    return mappingHelper.GetLocalAgreementWorkTypeExclusion(response);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }
        /// <summary>
        /// This method returns List of AgreementExclusion entities with the matching criteria specified.
        /// </summary>
        /// <param name="conditions">
        /// String containing the find criteria to be applied to the query
        /// </param>
        /// <param name="orderBy">
        /// String containing the sort order parameters
        /// </param>
        /// <param name="limit">
        /// Number of rows that you want to return.
        /// </param>
        /// <param name="skip">
        /// Number of rows you want to skip (sent along with limit).
        /// </param>
        /// <param name="isOpen">
        ///  Indicates whether this site is active. Default option “True” means Yes  
        /// </param>
        /// <param name="returnFields">
        /// Strings containing the properties that will actually be populated on the returned results
        /// </param>
        public List<AgreementExclusionFindResult> FindAgreementExclusions(string conditions, string orderBy, int? limit,int? skip, bool? isOpen, List<string> returnFields    )
        {
            try
            {
                #region Required Parameter Validation
                #endregion Required Parameter Validation


                // No required arguments.
                setUrlIfNeeded();

                using (new OperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = OperationTimeout;


                    // The field list sent is never null.
                    var arrayOfReturnFields = new ArrayOfString();
                        if (returnFields != null && returnFields.Count > 0)
                        {
                            // copy string array
                            foreach (var r in returnFields)
                            {
                                arrayOfReturnFields.Add(r);
                            }
                        }

                    // The rows returned are AgreementExclusionFindResult entries, whatever kind of
                    // exclusion they describe.
                    var response = agreementApi.FindAgreementExclusions(credentials, conditions, orderBy, limit, skip, isOpen, arrayOfReturnFields);

                    // Null or empty results return an empty list.
                    if (response != null && response.Count > 0)
                    {
                        return response.Select(r =>
                        {
                            return mappingHelper.GetLocalAgreementExclusionFindResult(r);
                        }).ToList();
                    }
                    else
                        return new List<AgreementExclusionFindResult>();
                }
            }
            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }
        }


        /// <summary>
        /// This method adds AgreementWorkTypeExclusion entities passed in and creates new ones or removes entities with the same ID
        /// </summary>
        /// <param name="agreementWorkTypeExclusion">
        /// This is an List of AgreementWorkTypeExclusion entities containing the ID and the properties to be updated.
        ///  Agreement (required, optional): Agreement entity that the criteria of this exclusion applies to  AuditTrail (getter-only):  ID (getter-only): Unique identifier of this record  IsAllowUse (required, optional): Indicator of whether to allow or to deny use of an excluded work type associated with this work type inclusion  WorkType (optional): Work Type Entity
        /// </param>

        public List<AgreementWorkTypeExclusion> AddOrRemoveAgreementWorkTypeExclusion(List<AgreementWorkTypeExclusion> agreementWorkTypeExclusion)
        {
            try
            {
                #region Required Parameter Validation
                // A null list is rejected; an empty list passes and is sent empty.
                if (agreementWorkTypeExclusion == null)
                    throw new ArgumentException("Please enter all required parameters");
                #endregion Required Parameter Validation


                setUrlIfNeeded();

                using (new OperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = OperationTimeout;

                    // A new request list is built, so the caller's list is not handed to the
                    // client.
                    var apiAgreementWorkTypeExclusion = new List<AgreementApiService.AgreementWorkTypeExclusion>();
                    if (agreementWorkTypeExclusion != null && agreementWorkTypeExclusion.Count > 0)
                    {
                        // Entries are mapped in order, and a null entry is passed to the mapper as
                        // it is.
                        foreach (var t in agreementWorkTypeExclusion)
                        {
                            apiAgreementWorkTypeExclusion.Add(mappingHelper.GetApiAgreementWorkTypeExclusion(t, new AgreementApiService.AgreementWorkTypeExclusion()));
                        }
                    }

                    // The batch goes out in one request; the service decides per entry whether to
                    // add or remove.
                    var response = agreementApi.AddOrRemoveAgreementWorkTypeExclusion(credentials, apiAgreementWorkTypeExclusion);

                    // A null or empty reply becomes an empty list.
                    if (response != null && response.Count > 0)
                    {
                        return response.Select(r =>
                        {
                            return mappingHelper.GetLocalAgreementWorkTypeExclusion(r);
                        }).ToList();
                    }
                    else
                        return new List<AgreementWorkTypeExclusion>();
                }
            }
            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// This method adds AgreementWorkRoleExclusion entities passed in and creates new ones or removes entities with the same ID
        /// </summary>
        /// <param name="agreementWorkRoleExclusion">
        /// This is an List of AgreementWorkRoleExclusion entities containing the ID and the properties to be updated.
        ///  Agreement (required, optional): Agreement entity that the criteria of this exclusion applies to  AuditTrail (getter-only):  ID (getter-only): Unique identifier of this record  IsAllowUse (required, optional): Indicator of whether to allow or to deny use of an excluded sub-type/subcategory associated with this SLA priority request  Location (optional): LocationDescription (optional): Location associated with this exclusion  WorkRole (optional): WorkRole that this exclusion applied to
        /// </param>

        public List<AgreementWorkRoleExclusion> AddOrRemoveAgreementWorkRoleExclusion(List<AgreementWorkRoleExclusion> agreementWorkRoleExclusion)
        {
            try
            {
                #region Required Parameter Validation
                // Only null is refused; an empty list reaches the service as an empty list.
                if (agreementWorkRoleExclusion == null)
                    throw new ArgumentException("Please enter all required parameters");
                #endregion Required Parameter Validation


                setUrlIfNeeded();

                using (new OperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = OperationTimeout;

                    // A fresh list of service-side exclusions is built for the request.
                    var apiAgreementWorkRoleExclusion = new List<AgreementApiService.AgreementWorkRoleExclusion>();
                    if (agreementWorkRoleExclusion != null && agreementWorkRoleExclusion.Count > 0)
                    {
                        // Input order is kept, and entries are not checked for null.
                        foreach (var t in agreementWorkRoleExclusion)
                        {
                            apiAgreementWorkRoleExclusion.Add(mappingHelper.GetApiAgreementWorkRoleExclusion(t, new AgreementApiService.AgreementWorkRoleExclusion()));
                        }
                    }

                    // The whole list is sent in a single request.
                    var response = agreementApi.AddOrRemoveAgreementWorkRoleExclusion(credentials, apiAgreementWorkRoleExclusion);

                    // The method returns an empty list rather than null when the reply has no
                    // rows.
                    if (response != null && response.Count > 0)
                    {
                        return response.Select(r =>
                        {
                            return mappingHelper.GetLocalAgreementWorkRoleExclusion(r);
                        }).ToList();
                    }
                    else
                        return new List<AgreementWorkRoleExclusion>();
                }
            }
            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }
        }
        /// <summary>
        /// This method returns an AgreementBoardDefault entity with the matching ID.
        /// </summary>
        /// <param name="id">System generated unique id for AgreementBoardDefault entity</param>
        public AgreementBoardDefault GetAgreementBoardDefault(int id)
        {
            try
            {
                #region Required Parameter Validation
                // Negative IDs are rejected before any request is made; zero is sent.
                if (id < 0)
                    throw new ArgumentException("Please enter all required parameters");
                #endregion Required Parameter Validation


                setUrlIfNeeded();

                using (new OperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = OperationTimeout;


                    // The board default comes back unwrapped.
                    var response = agreementApi.GetAgreementBoardDefault(credentials,id);

                    // The result is mapped without a null check.
                    return mappingHelper.GetLocalAgreementBoardDefault(response);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }
        /// <summary>
        /// This method returns List of AgreementBoardDefault entities with the matching criteria specified.
        /// </summary>
        /// <param name="conditions">
        /// String containing the find criteria to be applied to the query
        /// </param>
        /// <param name="orderBy">
        /// String containing the sort order parameters
        /// </param>
        /// <param name="limit">
        /// Number of rows that you want to return.
        /// </param>
        /// <param name="skip">
        /// Number of rows you want to skip (sent along with limit).
        /// </param>
        /// <param name="isOpen">
        ///  Indicates whether this site is active. Default option “True” means Yes  
        /// </param>
        /// <param name="returnFields">
        /// Strings containing the properties that will actually be populated on the returned results
        /// </param>
        public List<AgreementBoardDefaultFindResult> FindAgreementBoardDefaults(string conditions, string orderBy, int? limit,int? skip, bool? isOpen, List<string> returnFields    )
        {
            try
            {
                #region Required Parameter Validation
                #endregion Required Parameter Validation


                // This search requires no arguments.
                setUrlIfNeeded();

                using (new OperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = OperationTimeout;


                    // Null or empty returnFields give an empty, non-null list.
                    var arrayOfReturnFields = new ArrayOfString();
                        if (returnFields != null && returnFields.Count > 0)
                        {
                            // copy string array
                            foreach (var r in returnFields)
                            {
                                arrayOfReturnFields.Add(r);
                            }
                        }

                    // Filters and paging are forwarded unchanged.
                    var response = agreementApi.FindAgreementBoardDefaults(credentials, conditions, orderBy, limit, skip, isOpen, arrayOfReturnFields);

                    // An empty list is returned when the service gives null or no rows.
                    if (response != null && response.Count > 0)
                    {
                        return response.Select(r =>
                        {
                            return mappingHelper.GetLocalAgreementBoardDefaultFindResult(r);
                        }).ToList();
                    }
                    else
                        return new List<AgreementBoardDefaultFindResult>();
                }
            }
            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// This method adds a AgreementBoardDefault entity passed in and creates a new one or updates an entity with the same ID.
        /// </summary>
        /// <param name="agreementBoardDefault">
        /// This is an AgreementBoardDefault entity containing the ID and the properties to be updated.
        ///  Agreement (required, optional): Agreement entity that the defaults apply to  AlternateServiceLocation (optional): AlternateServiceLocation entity associated with this default  AuditTrail (getter-only):  Board (required, optional): Board that the defaults apply to  ID (getter-only): Unique identifier of this record  Queue (optional): Queue associated with this default  ServiceLocation (optional): ServiceLocation associated with this default  ServiceSubType (optional): SubType associated with this default  ServiceSubTypeItem (optional): SubTypeItem associated with this default  ServiceType (optional): Type associated with this default  WorkRole (optional): WorkRole entity that the default applies to  WorkType (optional): Type of work associated with this default rate
        /// </param>
        public AgreementBoardDefault AddOrUpdateAgreementBoardDefault(AgreementBoardDefault agreementBoardDefault)
        {
            try
            {
                #region Required Parameter Validation
                // Only a null board default is rejected here.
                if (agreementBoardDefault == null)
                    throw new ArgumentException("Please enter all required parameters");
                #endregion Required Parameter Validation


                setUrlIfNeeded();

                using (new OperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = OperationTimeout;


                    // A new service-side AgreementBoardDefault receives the mapped values.
                    var apiAgreementBoardDefault = mappingHelper.GetApiAgreementBoardDefault(agreementBoardDefault, new AgreementApiService.AgreementBoardDefault());
                    // The service decides whether this adds or updates.
                    var response = agreementApi.AddOrUpdateAgreementBoardDefault(credentials, apiAgreementBoardDefault);

                    // The returned entity is built from the reply.
                    return mappingHelper.GetLocalAgreementBoardDefault(response);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// This method deletes the AgreementBoardDefault entitity with matching ID.
        /// </summary>
        /// <param name="id">System generated unique id for AgreementBoardDefault entity</param>
        public void DeleteAgreementBoardDefault(int id)
        {
            try
            {
                #region Required Parameter Validation
                // IDs below zero are refused; zero is passed through.
                if (id < 0)
                    throw new ArgumentException("Please enter all required parameters");
                #endregion Required Parameter Validation


                setUrlIfNeeded();

                using (new OperationContextScope(agreementApi.InnerChannel))
                {
                    // Add the cookie & clientId to the headers 
                    var requestMessageProperty = new HttpRequestMessageProperty();
                    requestMessageProperty.Headers.Add("Cookie", $"cw-app-id={_cookie}");
                    requestMessageProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    agreementApi.InnerChannel.OperationTimeout = OperationTimeout;

                    // Nothing is returned; success is the absence of an exception.
                    agreementApi.DeleteAgreementBoardDefault(credentials,id);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }
        #endregion Sync

        #endregion API
    }
}
