using System;
using System.Collections.Generic;
using System.Linq;
using DorteRen.SchedulingApiService;

namespace DorteRen {
    /// <summary>
    /// Wraps the generated SOAP client for the scheduling service. The client is built lazily on
    /// the first call, not in the constructor. Every operation attaches the cookie and clientId
    /// headers and the current timeout, and passes any exception through GetAccurateException
    /// before rethrowing.
    /// </summary>
    public class SchedulingApi: VelriRenApiBase {
        private SchedulingApiSoapClient schedulingApi;

        private readonly ApiCredentials credentials;
        private Uri uri;

        /// <summary>
        /// _cookie goes out as the value of the "cw-app-id" cookie and _clientId as a "clientId"
        /// HTTP header on every request. All of these are fixed for the life of the instance.
        /// </summary>
        private readonly string _company, _site, _cookie, _clientId;
        /// <summary>
        /// Guards setUri so the endpoint, including the codebase lookup, is resolved at most once
        /// per instance. It is also checked by resetSoapClient, so a client can be rebuilt without
        /// resolving again.
        /// </summary>
        private bool _wasUriSet;
        /// <summary>
        /// Cached result of GetCodeBase. A null or empty value makes setUri ask again.
        /// </summary>
        private string _codebase;
        private readonly MappingHelper mappingHelper;

        /// <summary>
        /// Backing field for MaxReceivedMessageSize. It is read whenever a client is first created,
        /// so it must be set before setUrlIfNeeded builds one.
        /// </summary>
        private long _maxReceivedMessageSize;
        public TimeSpan OperationTimeout {
            set { _operationTimeout = value; }
            get { return _operationTimeout; }
        }

        /// <summary>
        /// Setting this rebuilds the SOAP client immediately, because the binding's size limit
        /// cannot be changed on an existing client. A set before any call therefore also resolves
        /// the endpoint, including the codebase lookup.
        /// </summary>
        public long MaxReceivedMessageSize {
            set {
                _maxReceivedMessageSize = value; 
                resetSoapClient(value);
            }
            get { return _maxReceivedMessageSize; }
        }

        /// <summary>
        /// Read into the channel's OperationTimeout just before each call, so a change takes effect
        /// on the next request without rebuilding the client.
        /// </summary>
        private TimeSpan _operationTimeout;

        /// <summary>
        /// Site, company, both login values and cookie must be non-empty, or ArgumentException is
        /// thrown. clientId is the one argument not checked. No endpoint is resolved here; that
        /// waits until the first operation or a MaxReceivedMessageSize set.
        /// </summary>
        public SchedulingApi(string site, string company, string integratorLoginUserName, string integratorLoginPassword, string cookie, string clientId) {
            if (string.IsNullOrEmpty(site) || string.IsNullOrEmpty(company) || string.IsNullOrEmpty(integratorLoginUserName) || string.IsNullOrEmpty(integratorLoginPassword) || string.IsNullOrEmpty(cookie))
                throw new ArgumentException("All fields are required");
            mappingHelper = new MappingHelper();
            // 2147483647 is int.MaxValue, so by default the client accepts replies of any size up
            // to that bound.
            _maxReceivedMessageSize = int.MaxValue;
            _operationTimeout = TimeSpan.FromMinutes(1);
            _company = company;
            _site = RemoveProtocolIfPassed(site);
            _cookie = cookie;
            _clientId = clientId;
            _wasUriSet = false;
            // Built once and sent as the first argument of every SOAP operation. It carries the
            // company and integrator login, not the site, cookie or clientId.
            credentials = new ApiCredentials {
                CompanyId = company,
                IntegratorLoginId = integratorLoginUserName,
                IntegratorPassword = integratorLoginPassword
            };
        }

        /// <summary>
        /// Copies each field into the main constructor, so the same required-field checks apply. A
        /// null credentials object fails with NullReferenceException before those checks run.
        /// </summary>
        public SchedulingApi(Credentials credentials)
            : this(credentials.Site, credentials.Company, credentials.IntegratorLoginUsername, credentials.IntegratorLoginPassword, credentials.Cookie, credentials.ClientID) { }

        /// <summary>
        /// Unlike setUrlIfNeeded, this always replaces the current client, so the new size limit is
        /// used from the next call on.
        /// </summary>
        private void resetSoapClient(long maxReceive) {
            if (!_wasUriSet)
                setUri();
            // BasicHttpsBinding means the endpoint is only reached over HTTPS, matching the scheme
            // setUri writes.
            schedulingApi = new SchedulingApiSoapClient(new System.ServiceModel.BasicHttpsBinding {
                MaxReceivedMessageSize = maxReceive
            }, new System.ServiceModel.EndpointAddress(uri)
                );
        }

        private void setUri() {
            if (string.IsNullOrEmpty(_codebase))
                _codebase = GetCodeBase(_site, _company);
            uri = new Uri("https://" + _site + "/" + _codebase + "apis/2.0/SchedulingApi.asmx");
            // Set only after uri is assigned. If GetCodeBase throws, the flag stays false and the
            // next call tries again.
            _wasUriSet = true;
        }

        /// <summary>
        /// Runs first in every operation. It reuses one client across calls and only creates one
        /// when none exists yet, for example when MaxReceivedMessageSize was never set.
        /// </summary>
        private void setUrlIfNeeded() {
            if (!_wasUriSet)
                setUri();
            if (schedulingApi == null)
                schedulingApi = new SchedulingApiSoapClient(new System.ServiceModel.BasicHttpsBinding {
                    MaxReceivedMessageSize = _maxReceivedMessageSize
                }, new System.ServiceModel.EndpointAddress(uri)
                    );
        }

        /// <summary>
        /// Used to retrieve a ticket schedule entry with the corresponding ID.
        /// </summary>
        /// <param name="id">
        /// <para>The id of the schedule entry you want returned (Required)</para>
        /// <para>
        /// IMPORTANT: This value must be greater than 0.
        /// </para>
        /// </param>
        /// <returns>
        /// <see cref="TicketScheduleEntry"/>
        /// <para>
        /// Returns the <see cref="TicketScheduleEntry"/> object if the ticket schedule entry was found.
        /// </para>
        /// </returns>
        public async System.Threading.Tasks.Task<TicketScheduleEntry> GetTicketScheduleEntryAsync(int id) {
            // The argument check sits inside the try, so an invalid id also comes back through
            // GetAccurateException rather than as the raw ArgumentException.
            try {
                // Only negative ids are rejected here. Zero is sent on to the service.
                if (id < 0)
                    throw new ArgumentException("Please enter all required parameters");
                setUrlIfNeeded();
                // Used instead of OperationContextScope, which must be disposed on the thread that
                // created it and so cannot span an await. The awaited call is chained through
                // ContinueOnScope(scope) for the same reason.
                using (var scope = new FlowingOperationContextScope(schedulingApi.InnerChannel)) {
                    System.ServiceModel.Channels.HttpRequestMessageProperty messageProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    // These headers belong to this operation's context only, so they are rebuilt
                    // and attached on every call. The cookie value is sent as "cw-app-id="
                    // followed by _cookie.
                    messageProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    messageProperty.Headers.Add("clientId", _clientId);
                    // OperationContext.Current is the scope opened just above. Setting the
                    // property outside that scope would not attach the headers to this request.
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = messageProperty;
                    // The channel is shared by all calls on this instance, so the timeout is
                    // written each time from the current _operationTimeout.
                    schedulingApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // The async generated operation returns a response wrapper, so the entity is
                    // read from result.Body below.
                    var result = await schedulingApi.GetTicketScheduleEntryAsync(credentials, id).ContinueOnScope(scope);
                    return mappingHelper.GetLocalTicketScheduleEntry(result.Body.GetTicketScheduleEntryResult);
                }
            } catch (Exception e) { throw GetAccurateException(e); }
        }

        /// <summary>
        /// Used to retrieve an activity schedule entry with the corresponding ID.
        /// </summary>
        /// <param name="id">
        /// <para>The id of the schedule entry you want returned (Required)</para>
        /// <para>
        /// IMPORTANT: This value must be greater than 0.
        /// </para>
        /// </param>
        /// <returns>
        /// <see cref="ActivityScheduleEntry"/>
        /// <para>
        /// Returns the <see cref="ActivityScheduleEntry"/> object if the activity schedule entry was found.
        /// </para>
        /// </returns>
        public async System.Threading.Tasks.Task<ActivityScheduleEntry> GetActivityScheduleEntryAsync(int id) {
            // Same flow as GetTicketScheduleEntryAsync. Only the operation and the mapping differ.
            try {
                if (id < 0)
                    throw new ArgumentException("Please enter all required parameters");
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(schedulingApi.InnerChannel)) {
                    System.ServiceModel.Channels.HttpRequestMessageProperty messageProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    messageProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    messageProperty.Headers.Add("clientId", _clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = messageProperty;
                    // Written per call because the channel and its timeout are shared across
                    // operations.
                    schedulingApi.InnerChannel.OperationTimeout = _operationTimeout;
                    var result = await schedulingApi.GetActivityScheduleEntryAsync(credentials, id).ContinueOnScope(scope);
                    return mappingHelper.GetLocalActivityScheduleEntry(result.Body.GetActivityScheduleEntryResult);
                }
            } catch (Exception e) { throw GetAccurateException(e); }
        }

        /// <summary>
        /// Used to retrieve a misc schedule entry with the corresponding ID.
        /// </summary>
        /// <param name="id">
        /// <para>The id of the schedule entry you want returned (Required)</para>
        /// <para>
        /// IMPORTANT: This value must be greater than 0.
        /// </para>
        /// </param>
        /// <returns>
        /// <see cref="MiscScheduleEntry"/>
        /// <para>
        /// Returns the <see cref="MiscScheduleEntry"/> object if the misc schedule entry was found.
        /// </para>
        /// </returns>
        public async System.Threading.Tasks.Task<MiscScheduleEntry> GetMiscScheduleEntryAsync(int id) {
            // Same flow as the other async getters. A negative id is rejected before any endpoint
            // work.
            try {
                if (id < 0)
                    throw new ArgumentException("Please enter all required parameters");
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(schedulingApi.InnerChannel)) {
                    System.ServiceModel.Channels.HttpRequestMessageProperty messageProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    messageProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    messageProperty.Headers.Add("clientId", _clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = messageProperty;
                    schedulingApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // The scope must flow through the await, or the headers set above would not
                    // travel with this request.
                    var result = await schedulingApi.GetMiscScheduleEntryAsync(credentials, id).ContinueOnScope(scope);
                    return mappingHelper.GetLocalMiscScheduleEntry(result.Body.GetMiscScheduleEntryResult);
                }
            } catch (Exception e) { throw GetAccurateException(e); }
        }

        /// <summary>
        /// Used to search for schedule entries that meet the given criteria.
        /// </summary>
        /// <param name="conditions">
        /// <para>
        /// The API-formatted set of conditions that must be met. 
        /// These conditions are used to filter the results. 
        /// (optional)
        /// </para>
        /// </param>
        /// <param name="orderBy">
        /// <para>
        /// API-formatted string used by the web method to sort the requested records.
        /// (optional)
        /// </para>
        /// </param>
        /// <param name="limit">
        /// <para>
        /// The maximum number of results to return. 
        /// (optional)
        /// </para>
        /// </param>
        /// <param name="skip">
        /// <para>
        /// The record number to start returning results from. If not given, the results are returned starting with the first result. 
        /// (optional)
        /// </para>
        /// </param>
        /// <param name="isOpen">
        /// <para>
        /// A value to specify whether or not the schedule entries are checked in or open. 
        /// (optional)
        /// </para>
        /// </param>
        /// <param name="returnFields">
        /// <para>
        /// Used to return a custom set of parameters. 
        /// (optional)
        /// </para>
        /// </param>
        /// <returns>
        /// Returns a list of <see cref="ScheduleEntryFindResult"/> objects if schedule entries match the search criteria or an empty list if none were found.
        /// </returns>
        public async System.Threading.Tasks.Task<List<ScheduleEntryFindResult>> FindScheduleEntriesAsync(string conditions, string orderBy, int? limit, int? skip, bool? isOpen, List<string> returnFields) {
            // There is no argument check, so every filter, paging and sort value, including null,
            // goes to the service unchanged.
            try {
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(schedulingApi.InnerChannel)) {
                    System.ServiceModel.Channels.HttpRequestMessageProperty messageProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    messageProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    messageProperty.Headers.Add("clientId", _clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = messageProperty;
                    schedulingApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // Always sent as an array, never null. It is left empty when returnFields is
                    // null or has no items.
                    var fieldsArray = new ArrayOfString();
                    if (returnFields != null && returnFields.Count > 0)
                        foreach (var cur in returnFields)
                            fieldsArray.Add(cur);

                    var response = await schedulingApi.FindScheduleEntriesAsync(credentials, conditions, orderBy, limit, skip, isOpen, fieldsArray).ContinueOnScope(scope);
                    // A null or empty reply becomes a new empty list, so callers never receive
                    // null.
                    if (response.Body.FindScheduleEntriesResult == null || response.Body.FindScheduleEntriesResult.Count <= 0)
                        return new List<ScheduleEntryFindResult>();
                    // Each service result is mapped to a local ScheduleEntryFindResult in the
                    // order the service returned them.
                    return response.Body.FindScheduleEntriesResult.Select(r => mappingHelper.GetLocalScheduleEntryFindResult(r)).ToList();
                }
            } catch (Exception e) { throw GetAccurateException(e); }
        }

        /// <summary>
        /// Used to add or update the given schedule entry.
        /// </summary>
        /// <param name="schedule">
        /// <para>
        /// The schedule entry to add or update 
        /// (Required)
        /// </para>
        /// </param>
        /// <returns>
        /// <see cref="TicketScheduleEntry"/>
        /// <para>
        /// Returns the <see cref="TicketScheduleEntry"/> object that was passed in with any new ID fields that were generated by VelriRen filled in.
        /// </para>
        /// </returns>
        public async System.Threading.Tasks.Task<TicketScheduleEntry> AddOrUpdateTicketScheduleEntryAsync(TicketScheduleEntry schedule) {
            // Add or update is decided by the service from the entry's content. This method sends
            // the same request either way.
            try {
                // Checked before setUrlIfNeeded, so a null entry fails without resolving the
                // endpoint.
                if (schedule == null)
                    throw new ArgumentException("Please enter all required parameters");
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(schedulingApi.InnerChannel)) {
                    System.ServiceModel.Channels.HttpRequestMessageProperty messageProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    messageProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    messageProperty.Headers.Add("clientId", _clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = messageProperty;
                    schedulingApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // Maps into a fresh service object for each call, so nothing from an earlier
                    // request carries over.
                    SchedulingApiService.TicketScheduleEntry api = mappingHelper.GetApiTicketScheduleEntry(schedule, new SchedulingApiService.TicketScheduleEntry());
                    var response = await schedulingApi.AddOrUpdateTicketScheduleEntryAsync(credentials, api).ContinueOnScope(scope);
                    // Generated IDs are read from the service reply, so callers should use the
                    // returned object.
                    return mappingHelper.GetLocalTicketScheduleEntry(response.Body.AddOrUpdateTicketScheduleEntryResult);
                }
            } catch (Exception e) { throw GetAccurateException(e); }

        }

        /// <summary>
        /// Used to delete a schedule entry that correspond with the given ID.
        /// </summary>
        /// <param name="id">
        /// <para>
        /// The ID of the schedule entry to delete 
        /// (Required)
        /// </para>
        /// <para>
        /// IMPORTANT: This value must be greater than 0.
        /// </para>
        /// </param>
        public async System.Threading.Tasks.Task DeleteTicketScheduleEntryAsync(int id) {
            // Completes without a value. A failed delete shows up only as an exception from
            // GetAccurateException.
            try {
                if (id < 0)
                    throw new ArgumentException("Please enter all required parameters");
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(schedulingApi.InnerChannel)) {
                    System.ServiceModel.Channels.HttpRequestMessageProperty messageProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    messageProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    messageProperty.Headers.Add("clientId", _clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = messageProperty;
                    schedulingApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // The awaited task is chained through the scope so the headers stay attached
                    // across the await.
                    await schedulingApi.DeleteTicketScheduleEntryAsync(credentials, id).ContinueOnScope(scope);
                }
            } catch (Exception e) { throw GetAccurateException(e); }
        }

        /// <summary>
        /// Used to add or update the given schedule entry.
        /// </summary>
        /// <param name="schedule">
        /// <para>
        /// The schedule entry to add or update 
        /// (Required)
        /// </para>
        /// </param>
        /// <returns>
        /// <see cref="ActivityScheduleEntry"/> 
        /// <para>
        /// Returns the <see cref="ActivityScheduleEntry"/> that was passed in with any new ID fields that were generated by VelriRen filled in.
        /// </para>
        /// </returns>
        public async System.Threading.Tasks.Task<ActivityScheduleEntry> AddOrUpdateActivityScheduleEntryAsync(ActivityScheduleEntry schedule) {
            // Same flow as AddOrUpdateTicketScheduleEntryAsync, with activity types.
            try {
                if (schedule == null)
                    throw new ArgumentException("Please enter all required parameters");
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(schedulingApi.InnerChannel)) {
                    System.ServiceModel.Channels.HttpRequestMessageProperty messageProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    messageProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    messageProperty.Headers.Add("clientId", _clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = messageProperty;
                    schedulingApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // A new service object is filled from the local entry for every request.
                    SchedulingApiService.ActivityScheduleEntry api = mappingHelper.GetApiActivityScheduleEntry(schedule, new SchedulingApiService.ActivityScheduleEntry());
                    var response = await schedulingApi.AddOrUpdateActivityScheduleEntryAsync(credentials, api).ContinueOnScope(scope);
                    // The result is mapped from the service reply, so it reflects what the service
                    // stored.
                    return mappingHelper.GetLocalActivityScheduleEntry(response.Body.AddOrUpdateActivityScheduleEntryResult);
                }
            } catch (Exception e) { throw GetAccurateException(e); }
        }

        /// <summary>
        /// Used to delete a schedule entry that correspond with the given ID.
        /// </summary>
        /// <param name="id">
        /// <para>
        /// The ID of the schedule entry to delete 
        /// (Required)
        /// </para>
        /// <para>
        /// IMPORTANT: This value must be greater than 0.
        /// </para>
        /// </param>
        public async System.Threading.Tasks.Task DeleteActivityScheduleEntryAsync(int id) {
            // Negative ids are rejected. Zero reaches the service.
            try {
                if (id < 0)
                    throw new ArgumentException("Please enter all required parameters");
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(schedulingApi.InnerChannel)) {
                    System.ServiceModel.Channels.HttpRequestMessageProperty messageProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    messageProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    messageProperty.Headers.Add("clientId", _clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = messageProperty;
                    schedulingApi.InnerChannel.OperationTimeout = _operationTimeout;
                    await schedulingApi.DeleteActivityScheduleEntryAsync(credentials, id).ContinueOnScope(scope);
                }
            } catch (Exception e) { throw GetAccurateException(e); }
        }

        /// <summary>
        /// Used to add or update the given schedule entry.
        /// </summary>
        /// <param name="miscScheduleEntry">
        /// <para>
        /// The schedule entry to add or update 
        /// (Required)
        /// </para>
        /// </param>
        /// <returns>
        /// <see cref="MiscScheduleEntry"/>
        /// <para>
        /// Returns the <see cref="MiscScheduleEntry"/> object that was passed in with any new ID fields that were generated by VelriRen filled in.
        /// </para>
        /// </returns>
        public async System.Threading.Tasks.Task<MiscScheduleEntry> AddOrUpdateMiscScheduleEntryAsync(MiscScheduleEntry miscScheduleEntry) {
            // Same flow as the other async add-or-update methods, with misc types.
            try {
                if (miscScheduleEntry == null)
                    throw new ArgumentException("Please enter all required parameters");
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(schedulingApi.InnerChannel)) {
                    System.ServiceModel.Channels.HttpRequestMessageProperty messageProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    messageProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    messageProperty.Headers.Add("clientId", _clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = messageProperty;
                    schedulingApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // A new service object is filled from the local entry for every request.
                    SchedulingApiService.MiscScheduleEntry api = mappingHelper.GetApiMiscScheduleEntry(miscScheduleEntry, new SchedulingApiService.MiscScheduleEntry());
                    var response = await schedulingApi.AddOrUpdateMiscScheduleEntryAsync(credentials, api).ContinueOnScope(scope);
                    return mappingHelper.GetLocalMiscScheduleEntry(response.Body.AddOrUpdateMiscScheduleEntryResult);
                }
            } catch (Exception e) { throw GetAccurateException(e); }
        }

        /// <summary>
        /// Used to delete a schedule entry that correspond with the given ID.
        /// </summary>
        /// <param name="id">
        /// <para>
        /// The ID of the schedule entry to delete 
        /// (Required)
        /// </para>
        /// <para>
        /// IMPORTANT: This value must be greater than 0.
        /// </para>
        /// </param>
        public async System.Threading.Tasks.Task DeleteMiscScheduleEntryAsync(int id) {
            // Completes without a value. Errors arrive only as exceptions.
            try {
                if (id < 0)
                    throw new ArgumentException("Please enter all required parameters");
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(schedulingApi.InnerChannel)) {
                    System.ServiceModel.Channels.HttpRequestMessageProperty messageProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    messageProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    messageProperty.Headers.Add("clientId", _clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = messageProperty;
                    schedulingApi.InnerChannel.OperationTimeout = _operationTimeout;
                    await schedulingApi.DeleteMiscScheduleEntryAsync(credentials, id).ContinueOnScope(scope);
                }
            } catch (Exception e) { throw GetAccurateException(e); }
        }

        /// <summary>
        /// Used to retrieve a ticket schedule entry with the corresponding ID.
        /// </summary>
        /// <param name="id">
        /// <para>The id of the schedule entry you want returned (Required)</para>
        /// <para>
        /// IMPORTANT: This value must be greater than 0.
        /// </para>
        /// </param>
        /// <returns>
        /// <see cref="TicketScheduleEntry"/>
        /// <para>
        /// Returns the <see cref="TicketScheduleEntry"/> object if the ticket schedule entry was found.
        /// </para>
        /// </returns>
        public TicketScheduleEntry GetTicketScheduleEntry(int id) {
            // Blocking counterpart of GetTicketScheduleEntryAsync, with the same checks, headers
            // and error handling.
            try {
                if (id < 0)
                    throw new ArgumentException("Please enter all required parameters");
                setUrlIfNeeded();
                // A plain OperationContextScope is enough here because the call blocks on the
                // thread that opened the scope.
                using (new System.ServiceModel.OperationContextScope(schedulingApi.InnerChannel)) {
                    System.ServiceModel.Channels.HttpRequestMessageProperty messageProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    messageProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    messageProperty.Headers.Add("clientId", _clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = messageProperty;
                    // Reads the same backing value as the async methods' _operationTimeout.
                    schedulingApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // The blocking generated operation returns the entity directly, without a Body
                    // wrapper.
                    SchedulingApiService.TicketScheduleEntry result = schedulingApi.GetTicketScheduleEntry(credentials, id);
                    return mappingHelper.GetLocalTicketScheduleEntry(result);
                }
            } catch (Exception e) { throw GetAccurateException(e); }
        }

        /// <summary>
        /// Used to retrieve an activity schedule entry with the corresponding ID.
        /// </summary>
        /// <param name="id">
        /// <para>The id of the schedule entry you want returned (Required)</para>
        /// <para>
        /// IMPORTANT: This value must be greater than 0.
        /// </para>
        /// </param>
        /// <returns>
        /// <see cref="ActivityScheduleEntry"/>
        /// <para>
        /// Returns the <see cref="ActivityScheduleEntry"/> object if the activity schedule entry was found.
        /// </para>
        /// </returns>
        public ActivityScheduleEntry GetActivityScheduleEntry(int id) {
            // Blocking counterpart of GetActivityScheduleEntryAsync.
            try {
                if (id < 0)
                    throw new ArgumentException("Please enter all required parameters");
                setUrlIfNeeded();
                // The scope is disposed on the same thread because nothing is awaited inside it.
                using (new System.ServiceModel.OperationContextScope(schedulingApi.InnerChannel)) {
                    System.ServiceModel.Channels.HttpRequestMessageProperty messageProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    messageProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    messageProperty.Headers.Add("clientId", _clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = messageProperty;
                    schedulingApi.InnerChannel.OperationTimeout = OperationTimeout;
                    SchedulingApiService.ActivityScheduleEntry result = schedulingApi.GetActivityScheduleEntry(credentials, id);
                    return mappingHelper.GetLocalActivityScheduleEntry(result);
                }
            } catch (Exception e) { throw GetAccurateException(e); }
        }

        /// <summary>
        /// Used to retrieve a misc schedule entry with the corresponding ID.
        /// </summary>
        /// <param name="id">
        /// <para>The id of the schedule entry you want returned (Required)</para>
        /// <para>
        /// IMPORTANT: This value must be greater than 0.
        /// </para>
        /// </param>
        /// <returns>
        /// <see cref="MiscScheduleEntry"/>
        /// <para>
        /// Returns the <see cref="MiscScheduleEntry"/> object if the misc schedule entry was found.
        /// </para>
        /// </returns>
        public MiscScheduleEntry GetMiscScheduleEntry(int id) {
            // Blocking counterpart of GetMiscScheduleEntryAsync.
            try {
                if (id < 0)
                    throw new ArgumentException("Please enter all required parameters");
                setUrlIfNeeded();
                using (new System.ServiceModel.OperationContextScope(schedulingApi.InnerChannel)) {
                    System.ServiceModel.Channels.HttpRequestMessageProperty messageProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    messageProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    messageProperty.Headers.Add("clientId", _clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = messageProperty;
                    // Written per call because the channel is shared across operations.
                    schedulingApi.InnerChannel.OperationTimeout = OperationTimeout;
                    SchedulingApiService.MiscScheduleEntry result = schedulingApi.GetMiscScheduleEntry(credentials, id);
                    return mappingHelper.GetLocalMiscScheduleEntry(result);
                }
            } catch (Exception e) { throw GetAccurateException(e); }
        }

        /// <summary>
        /// Used to search for schedule entries that meet the given criteria.
        /// </summary>
        /// <param name="conditions">
        /// <para>
        /// The API-formatted set of conditions that must be met. 
        /// These conditions are used to filter the results. 
        /// (optional)
        /// </para>
        /// </param>
        /// <param name="orderBy">
        /// <para>
        /// API-formatted string used by the web method to sort the requested records.
        /// (optional)
        /// </para>
        /// </param>
        /// <param name="limit">
        /// <para>
        /// The maximum number of results to return. 
        /// (optional)
        /// </para>
        /// </param>
        /// <param name="skip">
        /// <para>
        /// The record number to start returning results from. If not given, the results are returned starting with the first result. 
        /// (optional)
        /// </para>
        /// </param>
        /// <param name="isOpen">
        /// <para>
        /// A value to specify whether or not the schedule entries are checked in or open. 
        /// (optional)
        /// </para>
        /// </param>
        /// <param name="returnFields">
        /// <para>
        /// Used to return a custom set of parameters. 
        /// (optional)
        /// </para>
        /// </param>
        /// <returns>
        /// Returns a list of <see cref="ScheduleEntryFindResult"/> objects if schedule entries match the search criteria or an empty list if none were found.
        /// </returns>
        public List<ScheduleEntryFindResult> FindScheduleEntries(string conditions, string orderBy, int? limit, int? skip, bool? isOpen, List<string> returnFields) {
            // Blocking counterpart of FindScheduleEntriesAsync. Filters and paging are passed
            // through unchanged.
            try {
                setUrlIfNeeded();
                using (new System.ServiceModel.OperationContextScope(schedulingApi.InnerChannel)) {
                    System.ServiceModel.Channels.HttpRequestMessageProperty messageProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    messageProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    messageProperty.Headers.Add("clientId", _clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = messageProperty;
                    schedulingApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // Always sent, never null. It is empty when no return fields are given.
                    var fieldsArray = new ArrayOfString();
                    if (returnFields != null && returnFields.Count > 0)
                        foreach (var cur in returnFields)
                            fieldsArray.Add(cur);

                    // The blocking operation returns the list itself rather than a response
                    // wrapper.
                    List<SchedulingApiService.ScheduleEntryFindResult> results = schedulingApi.FindScheduleEntries(credentials, conditions, orderBy, limit, skip, isOpen, fieldsArray);
                    // Null or empty becomes a new empty list, so callers never receive null.
                    if (results == null || results.Count <= 0)
                        return new List<ScheduleEntryFindResult>();
                    return results.Select(r => mappingHelper.GetLocalScheduleEntryFindResult(r)).ToList();
                }
            } catch (Exception e) { throw GetAccurateException(e); }
        }

        /// <summary>
        /// Used to add or update the given schedule entry.
        /// </summary>
        /// <param name="schedule">
        /// <para>
        /// The schedule entry to add or update 
        /// (Required)
        /// </para>
        /// </param>
        /// <returns>
        /// <see cref="TicketScheduleEntry"/>
        /// <para>
        /// Returns the <see cref="TicketScheduleEntry"/> object that was passed in with any new ID fields that were generated by VelriRen filled in.
        /// </para>
        /// </returns>
        public TicketScheduleEntry AddOrUpdateTicketScheduleEntry(TicketScheduleEntry schedule) {
            // Blocking counterpart of AddOrUpdateTicketScheduleEntryAsync. A null entry is
            // rejected before the endpoint is resolved.
            try {
                if (schedule == null)
                    throw new ArgumentException("Please enter all required parameters");
                setUrlIfNeeded();
                using (new System.ServiceModel.OperationContextScope(schedulingApi.InnerChannel)) {
                    System.ServiceModel.Channels.HttpRequestMessageProperty messageProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    messageProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    messageProperty.Headers.Add("clientId", _clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = messageProperty;
                    schedulingApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // Maps into a fresh service object for each call.
                    SchedulingApiService.TicketScheduleEntry api = mappingHelper.GetApiTicketScheduleEntry(schedule, new SchedulingApiService.TicketScheduleEntry());
                    SchedulingApiService.TicketScheduleEntry reply = schedulingApi.AddOrUpdateTicketScheduleEntry(credentials, api);
                    // Generated IDs come from the reply, so callers should use the returned
                    // object.
                    return mappingHelper.GetLocalTicketScheduleEntry(reply);
                }
            } catch (Exception e) { throw GetAccurateException(e); }

        }

        /// <summary>
        /// Used to delete a schedule entry that correspond with the given ID.
        /// </summary>
        /// <param name="id">
        /// <para>
        /// The ID of the schedule entry to delete 
        /// (Required)
        /// </para>
        /// <para>
        /// IMPORTANT: This value must be greater than 0.
        /// </para>
        /// </param>
        public void DeleteTicketScheduleEntry(int id) {
            // Blocking delete. It returns nothing, and a failure surfaces only as an exception.
            try {
                if (id < 0)
                    throw new ArgumentException("Please enter all required parameters");
                setUrlIfNeeded();
                using (new System.ServiceModel.OperationContextScope(schedulingApi.InnerChannel)) {
                    System.ServiceModel.Channels.HttpRequestMessageProperty messageProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    messageProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    messageProperty.Headers.Add("clientId", _clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = messageProperty;
                    schedulingApi.InnerChannel.OperationTimeout = OperationTimeout;
                    schedulingApi.DeleteTicketScheduleEntry(credentials, id);
                }
            } catch (Exception e) { throw GetAccurateException(e); }
        }

        /// <summary>
        /// Used to add or update the given schedule entry.
        /// </summary>
        /// <param name="schedule">
        /// <para>
        /// The schedule entry to add or update 
        /// (Required)
        /// </para>
        /// </param>
        /// <returns>
        /// <see cref="ActivityScheduleEntry"/> 
        /// <para>
        /// Returns the <see cref="ActivityScheduleEntry"/> that was passed in with any new ID fields that were generated by VelriRen filled in.
        /// </para>
        /// </returns>
        public ActivityScheduleEntry AddOrUpdateActivityScheduleEntry(ActivityScheduleEntry schedule) {
            // Blocking counterpart of AddOrUpdateActivityScheduleEntryAsync.
            try {
                if (schedule == null)
                    throw new ArgumentException("Please enter all required parameters");
                setUrlIfNeeded();
                using (new System.ServiceModel.OperationContextScope(schedulingApi.InnerChannel)) {
                    System.ServiceModel.Channels.HttpRequestMessageProperty messageProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    messageProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    messageProperty.Headers.Add("clientId", _clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = messageProperty;
                    schedulingApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // Maps into a fresh service object for each call.
                    SchedulingApiService.ActivityScheduleEntry api = mappingHelper.GetApiActivityScheduleEntry(schedule, new SchedulingApiService.ActivityScheduleEntry());
                    SchedulingApiService.ActivityScheduleEntry reply = schedulingApi.AddOrUpdateActivityScheduleEntry(credentials, api);
                    return mappingHelper.GetLocalActivityScheduleEntry(reply);
                }
            } catch (Exception e) { throw GetAccurateException(e); }
        }

        /// <summary>
        /// Used to delete a schedule entry that correspond with the given ID.
        /// </summary>
        /// <param name="id">
        /// <para>
        /// The ID of the schedule entry to delete 
        /// (Required)
        /// </para>
        /// <para>
        /// IMPORTANT: This value must be greater than 0.
        /// </para>
        /// </param>
        public void DeleteActivityScheduleEntry(int id) {
            // Blocking delete for activity entries. Negative ids are rejected, zero is sent on.
            try {
                if (id < 0)
                    throw new ArgumentException("Please enter all required parameters");
                setUrlIfNeeded();
                using (new System.ServiceModel.OperationContextScope(schedulingApi.InnerChannel)) {
                    System.ServiceModel.Channels.HttpRequestMessageProperty messageProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    messageProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    messageProperty.Headers.Add("clientId", _clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = messageProperty;
                    schedulingApi.InnerChannel.OperationTimeout = OperationTimeout;
                    schedulingApi.DeleteActivityScheduleEntry(credentials, id);
                }
            } catch (Exception e) { throw GetAccurateException(e); }
        }

        /// <summary>
        /// Used to add or update the given schedule entry.
        /// </summary>
        /// <param name="miscScheduleEntry">
        /// <para>
        /// The schedule entry to add or update 
        /// (Required)
        /// </para>
        /// </param>
        /// <returns>
        /// <see cref="MiscScheduleEntry"/>
        /// <para>
        /// Returns the <see cref="MiscScheduleEntry"/> object that was passed in with any new ID fields that were generated by VelriRen filled in.
        /// </para>
        /// </returns>
        public MiscScheduleEntry AddOrUpdateMiscScheduleEntry(MiscScheduleEntry miscScheduleEntry) {
            // Blocking counterpart of AddOrUpdateMiscScheduleEntryAsync.
            try {
                if (miscScheduleEntry == null)
                    throw new ArgumentException("Please enter all required parameters");
                setUrlIfNeeded();
                using (new System.ServiceModel.OperationContextScope(schedulingApi.InnerChannel)) {
                    System.ServiceModel.Channels.HttpRequestMessageProperty messageProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    messageProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    messageProperty.Headers.Add("clientId", _clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = messageProperty;
                    schedulingApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // Maps into a fresh service object for each call.
                    SchedulingApiService.MiscScheduleEntry api = mappingHelper.GetApiMiscScheduleEntry(miscScheduleEntry, new SchedulingApiService.MiscScheduleEntry());
                    SchedulingApiService.MiscScheduleEntry reply = schedulingApi.AddOrUpdateMiscScheduleEntry(credentials, api);
                    return mappingHelper.GetLocalMiscScheduleEntry(reply);
                }
            } catch (Exception e) { throw GetAccurateException(e); }
        }

        /// <summary>
        /// Used to delete a schedule entry that correspond with the given ID.
        /// </summary>
        /// <param name="id">
        /// <para>
        /// The ID of the schedule entry to delete 
        /// (Required)
        /// </para>
        /// <para>
        /// IMPORTANT: This value must be greater than 0.
        /// </para>
        /// </param>
        public void DeleteMiscScheduleEntry(int id) {
            // Blocking delete for misc entries. Negative ids are rejected, zero is sent on.
            try {
                if (id < 0)
                    throw new ArgumentException("Please enter all required parameters");
                setUrlIfNeeded();
                using (new System.ServiceModel.OperationContextScope(schedulingApi.InnerChannel)) {
                    System.ServiceModel.Channels.HttpRequestMessageProperty messageProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    messageProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    messageProperty.Headers.Add("clientId", _clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = messageProperty;
                    // Written per call because the channel is shared across operations.
                    schedulingApi.InnerChannel.OperationTimeout = OperationTimeout;
                    schedulingApi.DeleteMiscScheduleEntry(credentials, id);
                }
            } catch (Exception e) { throw GetAccurateException(e); }
        }
    }
}
