/*
 * Wraps a generated SOAP client for time-entry operations: fetch by id, add or update, delete and
 * find, each in an async and a blocking form. Local TimeEntry and find-result objects are
 * converted to and from the proxy types through MappingHelper, so callers deal only with local
 * types. The endpoint URI and client are built on first use by setUrlIfNeeded, or rebuilt when
 * MaxReceivedMessageSize is set. Each call checks its arguments, opens an operation context scope,
 * adds cookie and clientId headers, applies the current timeout and then calls the proxy. Every
 * exception, including argument errors raised here, passes through GetAccurateException before it
 * is thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading.Tasks;
using DorteRen.TimeEntryApiService;

namespace DorteRen {
    public class TimeEntryApi : VelriRenApiBase {
        /// <summary>
        /// Generated proxy. It stays null until setUrlIfNeeded or resetSoapClient creates it, and
        /// the MaxReceivedMessageSize setter replaces it.
        /// </summary>
        private TimeEntryApiSoapClient timeEntryApi;

        /// <summary>
        /// Sent as the first argument of every proxy call. Built once from the company and
        /// integrator login.
        /// </summary>
        private readonly ApiCredentials credentials;
        private Uri uri;

        private readonly String _company;
        private readonly String _site;
        private readonly String _cookie;
        private readonly String _clientId;
        /// <summary>
        /// Set by setUri, so the URI and any GetCodeBase lookup are worked out at most once per
        /// instance.
        /// </summary>
        private Boolean _wasUriSet;
        /// <summary>
        /// Cached codebase. GetCodeBase is called only while this is null or empty.
        /// </summary>
        private String _codebase;

        private readonly MappingHelper mappingHelper;

        private long _maxReceivedMessageSize;
        private TimeSpan _operationTimeout;

        /// <summary>
        /// Only stored here. Each call copies it onto the channel, so a new value applies from the
        /// next request.
        /// </summary>
        public TimeSpan OperationTimeout {
            get { return this._operationTimeout; }
            set { this._operationTimeout = value; }
        }

        /// <summary>
        /// Assigning this rebuilds the client immediately, and resolves the URI first if no call
        /// has done so yet.
        /// </summary>
        public long MaxReceivedMessageSize {
            get { return _maxReceivedMessageSize; }
            set {
                _maxReceivedMessageSize = value;
                resetSoapClient(value);
            }
        }

        public TimeEntryApi(String site, String company, String integratorLoginUserName, String integratorLoginPassword,
                            String cookie, String clientId) {
            // clientId is the only argument not checked. Any of the other five being null or empty
            // throws ArgumentException.
            if(string.IsNullOrEmpty(site)
               || string.IsNullOrEmpty(company)
               || string.IsNullOrEmpty(integratorLoginUserName)
               || string.IsNullOrEmpty(integratorLoginPassword)
               || string.IsNullOrEmpty(cookie)) {
                throw new ArgumentException("All fields are required");
            }
            this.mappingHelper = new MappingHelper();
            // Defaults: a receive limit of Int32.MaxValue (2,147,483,647 bytes) and a one-minute
            // operation timeout.
            this._maxReceivedMessageSize = Int32.MaxValue;
            this._operationTimeout = TimeSpan.FromMinutes(1);
            this._company = company;
            this._site = this.RemoveProtocolIfPassed(site);
            this._cookie = cookie;
            this._clientId = clientId;
            this._wasUriSet = false;
            this.credentials = new ApiCredentials() {
                                                        CompanyId = company,
                                                        IntegratorLoginId = integratorLoginUserName,
                                                        IntegratorPassword = integratorLoginPassword
                                                    };
        }

        /// <summary>
        /// Delegates with the six values read from credentials, so the same validation applies. A
        /// null argument fails when its properties are read.
        /// </summary>
        public TimeEntryApi(Credentials credentials)
            : this(credentials.Site, credentials.Company, credentials.IntegratorLoginUsername,
                   credentials.IntegratorLoginPassword, credentials.Cookie, credentials.ClientID) {
        }

        /// <summary>
        /// Reached only from the MaxReceivedMessageSize setter. The URI must exist before an
        /// EndpointAddress can be built.
        /// </summary>
        private void resetSoapClient(long maxReceive) {
            if(!this._wasUriSet) {
                setUri();
            }
            this.timeEntryApi = new TimeEntryApiSoapClient(
                new BasicHttpsBinding() { MaxReceivedMessageSize = maxReceive }, new EndpointAddress(this.uri));
        }

        private void setUri() {
            if(string.IsNullOrEmpty(this._codebase)) {
                this._codebase = GetCodeBase(this._site, this._company);
            }
            this.uri = new Uri("https://" + this._site + "/" + this._codebase + "apis/2.0/TimeEntryApi.asmx");
            this._wasUriSet = true;
        }

        /// <summary>
        /// Called first in every public method. It creates the URI and client only when they are
        /// missing, using the receive limit current at that moment.
        /// </summary>
        private void setUrlIfNeeded() {
            if(!this._wasUriSet) {
                setUri();
            }
            if(this.timeEntryApi == null) {
                this.timeEntryApi = new TimeEntryApiSoapClient(
                    new BasicHttpsBinding() { MaxReceivedMessageSize = this._maxReceivedMessageSize }, new EndpointAddress(this.uri));
            }
        }

        /// <summary>
        /// Retrieves a time entry by id.
        /// </summary>
        public async Task<TimeEntry> GetTimeEntryAsync(Int32 id) {
            try {
                // Rejects only negative ids. Zero passes and is sent to the service.
                if(id < 0) {
                    throw new ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                // FlowingOperationContextScope with ContinueOnScope is used here, where an await
                // sits inside the scope. The blocking methods use a plain OperationContextScope.
                using(var scope = new FlowingOperationContextScope(this.timeEntryApi.InnerChannel)) {
                    var m = new HttpRequestMessageProperty();
                    // The cookie header is a fixed prefix plus the stored cookie. The clientId
                    // header uses the constructor value as given.
                    m.Headers[HttpRequestHeader.Cookie] = "cw-app-id=" + this._cookie;
                    m.Headers.Add("clientId", this._clientId);
                    // Registering the property under HttpRequestMessageProperty.Name is how WCF
                    // puts these headers on the outgoing HTTP request. It must be done inside the
                    // scope and before the proxy call.
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = m;
                    this.timeEntryApi.InnerChannel.OperationTimeout = this._operationTimeout;
                    var response =
                        await
                        this.timeEntryApi.GetTimeEntryAsync(this.credentials, id).ContinueOnScope(scope);
                    // The async proxy wraps the result in a response Body. The proxy TimeEntry is
                    // mapped back to the local type.
                    return this.mappingHelper.GetLocalTimeEntry(response.Body.GetTimeEntryResult);
                }
            }
            catch(Exception e) {
                // Wrapped by GetAccurateException like every other failure, including the
                // ArgumentException thrown above.
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Allows adding or updating a time entry.
        /// </summary>
        public async Task<TimeEntry> AddOrUpdateTimeEntryAsync(TimeEntry timeEntry) {
            try {
                // A null entry is the only input rejected here. Its content is not checked before
                // mapping.
                if(timeEntry == null) {
                    throw new ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using(var scope = new FlowingOperationContextScope(this.timeEntryApi.InnerChannel)) {
                    var m = new HttpRequestMessageProperty();
                    m.Headers[HttpRequestHeader.Cookie] = "cw-app-id=" + this._cookie;
                    m.Headers.Add("clientId", this._clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = m;
                    this.timeEntryApi.InnerChannel.OperationTimeout = this._operationTimeout;
                    // The local entry is mapped onto a newly created proxy TimeEntry, so no state
                    // carries over between calls.
                    var apiTimeEntry = this.mappingHelper.GetApiTimeEntry(timeEntry, new TimeEntryApiService.TimeEntry());
                    var response =
                        await
                        this.timeEntryApi.AddOrUpdateTimeEntryAsync(this.credentials, apiTimeEntry).ContinueOnScope(scope);
                    // Returns the service's version of the entry after mapping, not the object the
                    // caller passed in.
                    return this.mappingHelper.GetLocalTimeEntry(response.Body.AddOrUpdateTimeEntryResult);
                }
            }
            catch(Exception e) {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Allows deleting a time entry.
        /// </summary>
        public async Task DeleteTimeEntryAsync(Int32 id) {
            try {
                if(id < 0) {
                    throw new ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using(var scope = new FlowingOperationContextScope(this.timeEntryApi.InnerChannel)) {
                    var m = new HttpRequestMessageProperty();
                    m.Headers[HttpRequestHeader.Cookie] = "cw-app-id=" + this._cookie;
                    m.Headers.Add("clientId", this._clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = m;
                    this.timeEntryApi.InnerChannel.OperationTimeout = this._operationTimeout;
                    // The response is awaited only so that failures surface. No value is returned.
                    var response =
                        await
                        this.timeEntryApi.DeleteTimeEntryAsync(this.credentials, id).ContinueOnScope(scope);
                }
            }
            catch(Exception e) {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Find time entry records using the specified parameters
        /// </summary>
        public async Task<List<TimeEntryFindResult>> FindTimeEntriesAsync(String conditions, String orderBy,
                                                                          int? limit, int? skip,
                                                                          List<string> returnFields) {
            try {
                setUrlIfNeeded();
                using(var scope = new FlowingOperationContextScope(this.timeEntryApi.InnerChannel)) {
                    var m = new HttpRequestMessageProperty();
                    m.Headers[HttpRequestHeader.Cookie] = "cw-app-id=" + this._cookie;
                    m.Headers.Add("clientId", this._clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = m;
                    this.timeEntryApi.InnerChannel.OperationTimeout = this._operationTimeout;
                    // An empty ArrayOfString is sent when returnFields is null or empty. Otherwise
                    // each requested field name is copied over in order.
                    var apiReturnFields = new ArrayOfString();
                    if(returnFields != null && returnFields.Count > 0) {
                        foreach(var f in returnFields) {
                            apiReturnFields.Add(f);
                        }
                    }
                    var response =
                        await
                        this.timeEntryApi.FindTimeEntriesAsync(this.credentials, conditions, orderBy, limit, skip,
                                                               apiReturnFields).ContinueOnScope(scope);
                    // A null or empty result becomes a new empty list, so callers never get null
                    // back.
                    if(response.Body.FindTimeEntriesResult == null || response.Body.FindTimeEntriesResult.Count <= 0) {
                        return new List<TimeEntryFindResult>();
                    }
                    // Each proxy find result is mapped to the local TimeEntryFindResult, in the
                    // order the service returned them.
                    return
                        response.Body.FindTimeEntriesResult.Select(
                            r => this.mappingHelper.GetLocalTimeEntryFindResult(r)).ToList();
                }
            }
            catch(Exception e) {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Retrieves a time entry by id.
        /// </summary>
        public TimeEntry GetTimeEntry(Int32 id) {
            try {
                // Same rule as the async version: only negative ids are rejected.
                if(id < 0) {
                    throw new ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using(new OperationContextScope(this.timeEntryApi.InnerChannel)) {
                    var m = new HttpRequestMessageProperty();
                    m.Headers[HttpRequestHeader.Cookie] = "cw-app-id=" + this._cookie;
                    m.Headers.Add("clientId", this._clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = m;
                    this.timeEntryApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // The blocking proxy returns the proxy TimeEntry directly, with no response
                    // Body wrapper.
                    var response = this.timeEntryApi.GetTimeEntry(this.credentials, id);
                    return this.mappingHelper.GetLocalTimeEntry(response);
                }
            }
            catch(Exception e) {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Allows adding or updating a time entry.
        /// </summary>
        public TimeEntry AddOrUpdateTimeEntry(TimeEntry timeEntry) {
            try {
                if(timeEntry == null) {
                    throw new ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using(new OperationContextScope(this.timeEntryApi.InnerChannel)) {
                    var m = new HttpRequestMessageProperty();
                    m.Headers[HttpRequestHeader.Cookie] = "cw-app-id=" + this._cookie;
                    m.Headers.Add("clientId", this._clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = m;
                    this.timeEntryApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // Maps the entry onto a fresh proxy object, as the async path does.
                    var apiTimeEntry = this.mappingHelper.GetApiTimeEntry(timeEntry, new TimeEntryApiService.TimeEntry());
                    var response = this.timeEntryApi.AddOrUpdateTimeEntry(this.credentials, apiTimeEntry);
                    return this.mappingHelper.GetLocalTimeEntry(response);
                }
            }
            catch(Exception e) {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Allows deleting a time entry.
        /// </summary>
        public void DeleteTimeEntry(Int32 id) {
            try {
                if(id < 0) {
                    throw new ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using(new OperationContextScope(this.timeEntryApi.InnerChannel)) {
                    var m = new HttpRequestMessageProperty();
                    m.Headers[HttpRequestHeader.Cookie] = "cw-app-id=" + this._cookie;
                    m.Headers.Add("clientId", this._clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = m;
                    this.timeEntryApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // The blocking delete returns nothing. Success means no exception was thrown.
                    this.timeEntryApi.DeleteTimeEntry(this.credentials, id);
                }
            }
            catch(Exception e) {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Find time entry records using the specified parameters
        /// </summary>
        public List<TimeEntryFindResult> FindTimeEntries(String conditions, String orderBy, int? limit, int? skip,
                                                         List<string> returnFields) {
            try {
                setUrlIfNeeded();
                using(new OperationContextScope(this.timeEntryApi.InnerChannel)) {
                    var m = new HttpRequestMessageProperty();
                    m.Headers[HttpRequestHeader.Cookie] = "cw-app-id=" + this._cookie;
                    m.Headers.Add("clientId", this._clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = m;
                    this.timeEntryApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // Field names are copied the same way as in the async find. Null or empty
                    // returnFields send an empty list.
                    var apiReturnFields = new ArrayOfString();
                    if(returnFields != null && returnFields.Count > 0) {
                        foreach(var f in returnFields) {
                            apiReturnFields.Add(f);
                        }
                    }
                    var response = this.timeEntryApi.FindTimeEntries(this.credentials, conditions, orderBy, limit, skip,
                                                                     apiReturnFields);
                    // The blocking proxy returns the collection itself. A null or empty result
                    // becomes an empty list.
                    if(response == null || response.Count <= 0) {
                        return new List<TimeEntryFindResult>();
                    }
                    return response.Select(r => this.mappingHelper.GetLocalTimeEntryFindResult(r)).ToList();
                }
            }
            catch(Exception e) {
                throw GetAccurateException(e);
            }
        }
    }
}
