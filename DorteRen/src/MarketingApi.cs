/*
 * Wraps a generated SOAP client for the marketing web service and exposes four record operations,
 * each in a blocking and an awaitable form. The client and its endpoint URI are built lazily on
 * the first call: the codebase is looked up once through GetCodeBase, and an HTTPS URL is
 * assembled from site and codebase. Setting MaxReceivedMessageSize rebuilds the client at once.
 * Every call runs in the same order: validate arguments, ensure the client exists, open an
 * operation context scope, attach Cookie and clientId HTTP headers, apply the timeout, then
 * invoke. Any exception, including validation failures, passes through GetAccurateException before
 * it reaches the caller.
 */
namespace DorteRen {
    using System;
    
    
    public class MarketingApi : DorteRen.VelriRenApiBase {
        
        /// <summary>
        /// Stays null until the first call or until MaxReceivedMessageSize is assigned. After that
        /// it is reused by every call, and only resetSoapClient replaces it.
        /// </summary>
        private DorteRen.MarketingApiService.MarketingApiSoapClient marketingApi;
        
        /// <summary>
        /// Built once in the constructor from company, integrator login and password, and passed as
        /// the first argument of every service call.
        /// </summary>
        private readonly DorteRen.MarketingApiService.ApiCredentials credentials;
        
        /// <summary>
        /// Endpoint address, written only by setUri; _wasUriSet records that it exists, so the URL
        /// is built once per instance.
        /// </summary>
        private System.Uri uri;
        
        private readonly string _company;
        
        private readonly string _site;
        
        private readonly string _cookie;
        
        private readonly string _clientId;
        
        private bool _wasUriSet;
        
        /// <summary>
        /// Cached result of GetCodeBase. setUri only requests it when this is null or empty, so a
        /// non-empty value is reused for every later URI build.
        /// </summary>
        private string _codebase;
        
        private readonly DorteRen.MappingHelper mappingHelper;
        
        /// <summary>
        /// Set to int.MaxValue by the constructor, and copied into the binding each time a client
        /// is built.
        /// </summary>
        private long _maxReceivedMessageSize;
        
        /// <summary>
        /// Defaults to one minute. It is pushed onto the inner channel at the start of each call
        /// rather than at client creation, so a change applies to the next call without rebuilding
        /// the client.
        /// </summary>
        private System.TimeSpan _operationTimeout;
        
        public System.TimeSpan OperationTimeout {
            get {
                return this._operationTimeout;
            }
            set {
                this._operationTimeout = value;
            }
        }
        
        public long MaxReceivedMessageSize {
            get {
                return this._maxReceivedMessageSize;
            }
            set {
                this._maxReceivedMessageSize = value;
                // Rebuilding here means the URI, and so the GetCodeBase lookup, is resolved when
                // the property is assigned rather than on the first call.
                this.resetSoapClient(value);
            }
        }
        
        /// <summary>
        /// Site, company, integrator user name, password and cookie must all be non-empty, or an
        /// ArgumentException is thrown. clientId is not checked and is stored as given. No network
        /// work happens here, because the client is only built on first use.
        /// </summary>
        public MarketingApi(string site, string company, string integratorLoginUserName, string integratorLoginPassword, string cookie, string clientId) {
            if (((string.IsNullOrEmpty(site) 
                        || (string.IsNullOrEmpty(company) 
                        || (string.IsNullOrEmpty(integratorLoginUserName) 
                        || (string.IsNullOrEmpty(integratorLoginPassword) 
                        || string.IsNullOrEmpty(cookie))))))) {
                throw new System.ArgumentException("All fields are required");
            }
            this.mappingHelper = new DorteRen.MappingHelper();
            this._maxReceivedMessageSize = int.MaxValue;
            this._operationTimeout = System.TimeSpan.FromMinutes(1);
            this._company = company;
            this._site = this.RemoveProtocolIfPassed(site);
            this._cookie = cookie;
            this._clientId = clientId;
            this._wasUriSet = false;
            this.credentials = new DorteRen.MarketingApiService.ApiCredentials();
            this.credentials.CompanyId = company;
            this.credentials.IntegratorLoginId = integratorLoginUserName;
            this.credentials.IntegratorPassword = integratorLoginPassword;
        }
        
        /// <summary>
        /// Unpacks a Credentials object into the main constructor, so the same required-field check
        /// applies. A null argument fails on the property access before that check runs.
        /// </summary>
        public MarketingApi(DorteRen.Credentials credentials) : 
                this(credentials.Site, credentials.Company, credentials.IntegratorLoginUsername, credentials.IntegratorLoginPassword, credentials.Cookie, credentials.ClientID) {
        }
        
        /// <summary>
        /// Always creates a new client with the given receive limit, even when one exists. The URI
        /// is ensured first because the endpoint address is built from it.
        /// </summary>
        private void resetSoapClient(long maxReceive) {
            if ((this._wasUriSet == false)) {
                this.setUri();
            }
            System.ServiceModel.BasicHttpsBinding binding = new System.ServiceModel.BasicHttpsBinding();
            binding.MaxReceivedMessageSize = maxReceive;
            System.ServiceModel.EndpointAddress address = new System.ServiceModel.EndpointAddress(this.uri);
            this.marketingApi = new DorteRen.MarketingApiService.MarketingApiSoapClient(binding, address);
        }
        
        private void setUri() {
            if (string.IsNullOrEmpty(this._codebase)) {
                this._codebase = this.GetCodeBase(this._site, this._company);
            }
            this.uri = new System.Uri((("https://" 
                            + (this._site + ("/" 
                                + (this._codebase + "apis/2.0/MarketingApi.asmx"))))));
            this._wasUriSet = true;
        }
        
        /// <summary>
        /// Every public call runs this before touching marketingApi. Unlike resetSoapClient, it
        /// keeps an existing client and only builds one when none exists, using the current size
        /// limit.
        /// </summary>
        private void setUrlIfNeeded() {
            if ((this._wasUriSet == false)) {
                this.setUri();
            }
            if ((this.marketingApi == null)) {
                System.ServiceModel.BasicHttpsBinding binding = new System.ServiceModel.BasicHttpsBinding();
                binding.MaxReceivedMessageSize = this._maxReceivedMessageSize;
                System.ServiceModel.EndpointAddress address = new System.ServiceModel.EndpointAddress(this.uri);
                this.marketingApi = new DorteRen.MarketingApiService.MarketingApiSoapClient(binding, address);
            }
        }

        /// <summary>
        /// Only a negative campaignId is rejected, so zero passes. The ArgumentException is raised
        /// inside the try, so it too is handed to GetAccurateException.
        /// </summary>
        public async System.Threading.Tasks.Task RecordCampaignImpressionAsync(int campaignId) {
            try {
                if ((campaignId < 0)) {
                    throw new System.ArgumentException("Please enter all required parameters");
                }
                this.setUrlIfNeeded();
                // FlowingOperationContextScope together with ContinueOnScope takes the place of
                // the standard OperationContextScope. This keeps the context set up below in
                // effect across the await, since the standard scope is tied to the thread that
                // created it.
                using (DorteRen.FlowingOperationContextScope scope = new DorteRen.FlowingOperationContextScope(this.marketingApi.InnerChannel))
                {
                    System.ServiceModel.Channels.HttpRequestMessageProperty endpointMessageProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    endpointMessageProperty.Headers.Add("Cookie", ("cw-app-id=" + this._cookie));
                    endpointMessageProperty.Headers.Add("clientId", this._clientId);
                    // The headers reach the request only because they are stored on
                    // OperationContext.Current while the scope is active, so this step must come
                    // after the scope opens and before the call. For example, a cookie value of
                    // "abc" is sent as "Cookie: cw-app-id=abc".
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = endpointMessageProperty;
                    // Set on every call so the latest OperationTimeout applies to this request.
                    this.marketingApi.InnerChannel.OperationTimeout = this._operationTimeout;
                    await this.marketingApi.RecordCampaignImpressionAsync(this.credentials, campaignId).ContinueOnScope(scope);
                }
            } catch (System.Exception exp) {
                // The caller receives the exception returned by GetAccurateException for exp, not
                // exp itself.
                throw this.GetAccurateException(exp);
            }
        }

        /// <summary>
        /// contactId and dateOpened are nullable to match the service signature, but both must hold
        /// values here. Otherwise the call is rejected before any client is built.
        /// </summary>
        public async System.Threading.Tasks.Task RecordEmailOpenedAsync(int campaignId, System.Nullable<int> contactId, System.Nullable<System.DateTime> dateOpened) {
            try {
                if (((campaignId < 0) 
                            || ((contactId.HasValue == false) 
                            || (dateOpened.HasValue == false)))) {
                    throw new System.ArgumentException("Please enter all required parameters");
                }
                this.setUrlIfNeeded();
                using (DorteRen.FlowingOperationContextScope scope = new DorteRen.FlowingOperationContextScope(this.marketingApi.InnerChannel))
                {
                    System.ServiceModel.Channels.HttpRequestMessageProperty endpointMessageProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    endpointMessageProperty.Headers.Add("Cookie", ("cw-app-id=" + this._cookie));
                    endpointMessageProperty.Headers.Add("clientId", this._clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = endpointMessageProperty;
                    this.marketingApi.InnerChannel.OperationTimeout = this._operationTimeout;
                    await this.marketingApi.RecordEmailOpenedAsync(this.credentials, campaignId, contactId, dateOpened).ContinueOnScope(scope);
                }
            } catch (System.Exception exp) {
                throw this.GetAccurateException(exp);
            }
        }

        /// <summary>
        /// Adds a non-empty url to the checks used for an opened email. A null or empty url is
        /// rejected before any network work.
        /// </summary>
        public async System.Threading.Tasks.Task RecordLinkClickedAsync(int campaignId, System.Nullable<int> contactId, string url, System.Nullable<System.DateTime> dateClicked) {
            try {
                if (((campaignId < 0) 
                            || ((contactId.HasValue == false) 
                            || ((string.IsNullOrEmpty(url) == true) 
                            || (dateClicked.HasValue == false))))) {
                    throw new System.ArgumentException("Please enter all required parameters");
                }
                this.setUrlIfNeeded();
                using (DorteRen.FlowingOperationContextScope scope = new DorteRen.FlowingOperationContextScope(this.marketingApi.InnerChannel))
                {
                    System.ServiceModel.Channels.HttpRequestMessageProperty endpointMessageProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    endpointMessageProperty.Headers.Add("Cookie", ("cw-app-id=" + this._cookie));
                    endpointMessageProperty.Headers.Add("clientId", this._clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = endpointMessageProperty;
                    this.marketingApi.InnerChannel.OperationTimeout = this._operationTimeout;
                    await this.marketingApi.RecordLinkClickedAsync(this.credentials, campaignId, contactId, url, dateClicked).ContinueOnScope(scope);
                }
            } catch (System.Exception exp) {
                throw this.GetAccurateException(exp);
            }
        }

        /// <summary>
        /// The widest check in the class: the campaignId must be non-negative, contactId and
        /// dateSubmitted must have values, and all six strings must be non-empty. Any single
        /// failure raises the same generic ArgumentException.
        /// </summary>
        public async System.Threading.Tasks.Task RecordFormSubmissionAsync(int campaignId, System.Nullable<int> contactId, string url, string pageType, string pageSubType, string topic, string version, string status, System.Nullable<System.DateTime> dateSubmitted) {
            try {
                if (((campaignId < 0) 
                            || ((contactId.HasValue == false) 
                            || ((string.IsNullOrEmpty(url) == true) 
                            || ((string.IsNullOrEmpty(pageType) == true) 
                            || ((string.IsNullOrEmpty(pageSubType) == true) 
                            || ((string.IsNullOrEmpty(topic) == true) 
                            || ((string.IsNullOrEmpty(version) == true) 
                            || ((string.IsNullOrEmpty(status) == true) 
                            || (dateSubmitted.HasValue == false)))))))))) {
                    throw new System.ArgumentException("Please enter all required parameters");
                }
                this.setUrlIfNeeded();
                using (DorteRen.FlowingOperationContextScope scope = new DorteRen.FlowingOperationContextScope(this.marketingApi.InnerChannel))
                {
                    System.ServiceModel.Channels.HttpRequestMessageProperty endpointMessageProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    endpointMessageProperty.Headers.Add("Cookie", ("cw-app-id=" + this._cookie));
                    endpointMessageProperty.Headers.Add("clientId", this._clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = endpointMessageProperty;
                    this.marketingApi.InnerChannel.OperationTimeout = this._operationTimeout;
                    await this.marketingApi.RecordFormSubmissionAsync(this.credentials, campaignId, contactId, url, pageType, pageSubType, topic, version, status, dateSubmitted).ContinueOnScope(scope);
                }
            } catch (System.Exception exp) {
                throw this.GetAccurateException(exp);
            }
        }
        
        /// <summary>
        /// Follows the same steps as the async version but uses the standard OperationContextScope.
        /// That is enough here because the call finishes on the same thread before the scope is
        /// disposed.
        /// </summary>
        public void RecordCampaignImpression(int campaignId) {
            try {
                if ((campaignId < 0)) {
                    throw new System.ArgumentException("Please enter all required parameters");
                }
                this.setUrlIfNeeded();
                using (System.ServiceModel.OperationContextScope scope = new System.ServiceModel.OperationContextScope(this.marketingApi.InnerChannel))
                {
                    System.ServiceModel.Channels.HttpRequestMessageProperty endpointMessageProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    endpointMessageProperty.Headers.Add("Cookie", ("cw-app-id=" + this._cookie));
                    endpointMessageProperty.Headers.Add("clientId", this._clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = endpointMessageProperty;
                    // Reads the property, which returns the same field the async variants read
                    // directly.
                    this.marketingApi.InnerChannel.OperationTimeout = this.OperationTimeout;
                    this.marketingApi.RecordCampaignImpression(this.credentials, campaignId);
                }
            } catch (System.Exception exp) {
                throw this.GetAccurateException(exp);
            }
        }
        
        /// <summary>
        /// Blocking counterpart of RecordEmailOpenedAsync with identical validation and headers.
        /// </summary>
        public void RecordEmailOpened(int campaignId, System.Nullable<int> contactId, System.Nullable<System.DateTime> dateOpened) {
            try {
                if (((campaignId < 0) 
                            || ((contactId.HasValue == false) 
                            || (dateOpened.HasValue == false)))) {
                    throw new System.ArgumentException("Please enter all required parameters");
                }
                this.setUrlIfNeeded();
                using (System.ServiceModel.OperationContextScope scope = new System.ServiceModel.OperationContextScope(this.marketingApi.InnerChannel))
                {
                    System.ServiceModel.Channels.HttpRequestMessageProperty endpointMessageProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    endpointMessageProperty.Headers.Add("Cookie", ("cw-app-id=" + this._cookie));
                    endpointMessageProperty.Headers.Add("clientId", this._clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = endpointMessageProperty;
                    this.marketingApi.InnerChannel.OperationTimeout = this.OperationTimeout;
                    this.marketingApi.RecordEmailOpened(this.credentials, campaignId, contactId, dateOpened);
                }
            } catch (System.Exception exp) {
                throw this.GetAccurateException(exp);
            }
        }
        
        /// <summary>
        /// Blocking counterpart of RecordLinkClickedAsync, and it also requires a non-empty url.
        /// </summary>
        public void RecordLinkClicked(int campaignId, System.Nullable<int> contactId, string url, System.Nullable<System.DateTime> dateClicked) {
            try {
                if (((campaignId < 0) 
                            || ((contactId.HasValue == false) 
                            || ((string.IsNullOrEmpty(url) == true) 
                            || (dateClicked.HasValue == false))))) {
                    throw new System.ArgumentException("Please enter all required parameters");
                }
                this.setUrlIfNeeded();
                using (System.ServiceModel.OperationContextScope scope = new System.ServiceModel.OperationContextScope(this.marketingApi.InnerChannel))
                {
                    System.ServiceModel.Channels.HttpRequestMessageProperty endpointMessageProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    endpointMessageProperty.Headers.Add("Cookie", ("cw-app-id=" + this._cookie));
                    endpointMessageProperty.Headers.Add("clientId", this._clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = endpointMessageProperty;
                    this.marketingApi.InnerChannel.OperationTimeout = this.OperationTimeout;
                    this.marketingApi.RecordLinkClicked(this.credentials, campaignId, contactId, url, dateClicked);
                }
            } catch (System.Exception exp) {
                throw this.GetAccurateException(exp);
            }
        }
        
        /// <summary>
        /// Blocking counterpart of RecordFormSubmissionAsync. Every string and nullable argument
        /// must be present, as in the async version.
        /// </summary>
        public void RecordFormSubmission(int campaignId, System.Nullable<int> contactId, string url, string pageType, string pageSubType, string topic, string version, string status, System.Nullable<System.DateTime> dateSubmitted) {
            try {
                if (((campaignId < 0) 
                            || ((contactId.HasValue == false) 
                            || ((string.IsNullOrEmpty(url) == true) 
                            || ((string.IsNullOrEmpty(pageType) == true) 
                            || ((string.IsNullOrEmpty(pageSubType) == true) 
                            || ((string.IsNullOrEmpty(topic) == true) 
                            || ((string.IsNullOrEmpty(version) == true) 
                            || ((string.IsNullOrEmpty(status) == true) 
                            || (dateSubmitted.HasValue == false)))))))))) {
                    throw new System.ArgumentException("Please enter all required parameters");
                }
                this.setUrlIfNeeded();
                using (System.ServiceModel.OperationContextScope scope = new System.ServiceModel.OperationContextScope(this.marketingApi.InnerChannel))
                {
                    System.ServiceModel.Channels.HttpRequestMessageProperty endpointMessageProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    endpointMessageProperty.Headers.Add("Cookie", ("cw-app-id=" + this._cookie));
                    endpointMessageProperty.Headers.Add("clientId", this._clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = endpointMessageProperty;
                    this.marketingApi.InnerChannel.OperationTimeout = this.OperationTimeout;
                    this.marketingApi.RecordFormSubmission(this.credentials, campaignId, contactId, url, pageType, pageSubType, topic, version, status, dateSubmitted);
                }
            } catch (System.Exception exp) {
                // As in every other call, validation errors and service faults both come back
                // through GetAccurateException.
                throw this.GetAccurateException(exp);
            }
        }
    }
}
