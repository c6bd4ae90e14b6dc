/*
 * Wraps a generated SOAP client for a remote system endpoint and offers version, version-info and
 * cloud checks, each in an async and a blocking form. The constructor only stores settings. The
 * endpoint URI and SOAP client are built on the first call by setUrlIfNeeded, or at once whenever
 * MaxReceivedMessageSize is assigned. Each call opens an operation context scope, adds a cookie
 * header and a clientId header to the outgoing HTTP request, copies OperationTimeout onto the
 * channel and then invokes the proxy. Any exception is passed to GetAccurateException, and
 * whatever that returns is thrown.
 */
using System;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading.Tasks;
using DorteRen.SystemApiService;

namespace DorteRen {
    public class SystemApi : VelriRenApiBase {
        /// <summary>
        /// Generated proxy. It stays null until setUrlIfNeeded or resetSoapClient creates it, and
        /// it is replaced whole when MaxReceivedMessageSize is set.
        /// </summary>
        private SystemApiSoapClient systemApi;

        /// <summary>
        /// Built once in the constructor from the company and integrator login, and passed as the
        /// first argument of every proxy call.
        /// </summary>
        private readonly ApiCredentials credentials;
        private Uri uri;

        private readonly String _company;
        private readonly String _site;
        private readonly String _cookie;
        private readonly String _clientId;
        /// <summary>
        /// Set by setUri, so the URI and any codebase lookup are worked out at most once per
        /// instance.
        /// </summary>
        private Boolean _wasUriSet;
        /// <summary>
        /// Cached result of GetCodeBase. It is looked up only while it is null or empty.
        /// </summary>
        private String _codebase;

        private readonly MappingHelper mappingHelper;

        private long _maxReceivedMessageSize;
        private TimeSpan _operationTimeout;

        /// <summary>
        /// The setter only stores the value. It reaches the channel at the start of each call, so a
        /// change affects the next request, not one already running.
        /// </summary>
        public TimeSpan OperationTimeout {
            get { return this._operationTimeout; }
            set { this._operationTimeout = value; }
        }

        /// <summary>
        /// Assigning this rebuilds the SOAP client at once with the new limit. That also resolves
        /// the URI if no call has done so yet. This is the only path that replaces an existing
        /// client.
        /// </summary>
        public long MaxReceivedMessageSize {
            get { return _maxReceivedMessageSize; }
            set {
                _maxReceivedMessageSize = value;
                resetSoapClient(value);
            }
        }

        public SystemApi(String site, String company, String integratorLoginUserName, String integratorLoginPassword,
                         String cookie, String clientId) {
            // clientId is not checked. A null or empty value in any of the other five throws
            // before any field is assigned.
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
        /// Reads all six values from the Credentials object and delegates, so the same validation
        /// applies. A null credentials argument fails when its properties are read, before the main
        /// constructor runs.
        /// </summary>
        public SystemApi(Credentials credentials)
            : this(credentials.Site, credentials.Company, credentials.IntegratorLoginUsername,
                   credentials.IntegratorLoginPassword, credentials.Cookie, credentials.ClientID) {
        }

        /// <summary>
        /// Called only from the MaxReceivedMessageSize setter. The URI is resolved first because
        /// the new client needs an endpoint address.
        /// </summary>
        private void resetSoapClient(long maxReceive) {
            if(!this._wasUriSet) {
                setUri();
            }
            // Uses the same HTTPS binding as setUrlIfNeeded. Only the receive limit comes from the
            // argument.
            this.systemApi = new SystemApiSoapClient(new BasicHttpsBinding() { MaxReceivedMessageSize = maxReceive },
                                                     new EndpointAddress(this.uri));
        }

        private void setUri() {
            if(string.IsNullOrEmpty(this._codebase)) {
                this._codebase = GetCodeBase(this._site, this._company);
            }
            this.uri = new Uri("https://" + this._site + "/" + this._codebase + "apis/2.0/SystemApi.asmx");
            this._wasUriSet = true;
        }

        /// <summary>
        /// Runs at the start of every public method. After the first call both checks are false and
        /// it does nothing.
        /// </summary>
        private void setUrlIfNeeded() {
            if(!this._wasUriSet) {
                setUri();
            }
            // Reads the current _maxReceivedMessageSize, so a limit set before the first call
            // still applies.
            if(this.systemApi == null) {
                this.systemApi = new SystemApiSoapClient(
                    new BasicHttpsBinding() { MaxReceivedMessageSize = this._maxReceivedMessageSize }, new EndpointAddress(this.uri));
            }
        }

        /// <summary>
        /// Basic method to retrieve CW version.
        /// </summary>
        /// <returns>Cloud CW Version expected is 2015.1</returns>
        public async Task<String> GetVelriRenVersionAsync() {
            try {
                setUrlIfNeeded();
                // The async methods pair FlowingOperationContextScope with ContinueOnScope on the
                // awaited task, while the blocking methods use a plain OperationContextScope. The
                // header and timeout setup is otherwise the same.
                using(var scope = new FlowingOperationContextScope(this.systemApi.InnerChannel)) {
                    var m = new HttpRequestMessageProperty();
                    // The cookie header is a fixed name prefix followed by the stored cookie
                    // value. The clientId header carries the constructor's clientId as given.
                    m.Headers[HttpRequestHeader.Cookie] = "cw-app-id=" + this._cookie;
                    m.Headers.Add("clientId", this._clientId);
                    // Storing the property under HttpRequestMessageProperty.Name in the current
                    // context's outgoing properties is how WCF adds these headers to the HTTP
                    // request. It has to happen inside the scope and before the proxy call.
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = m;
                    // Applied on every call, so the channel always uses the latest
                    // OperationTimeout value.
                    this.systemApi.InnerChannel.OperationTimeout = this._operationTimeout;
                    var response =
                        await
                        this.systemApi.GetVelriRenVersionAsync(this.credentials).ContinueOnScope(scope);
                    // The async proxy wraps its result in a response Body. The version string is
                    // read from that field.
                    return response.Body.GetVelriRenVersionResult;
                }
            }
            catch(Exception e) {
                // Validation and transport errors both go through GetAccurateException, so callers
                // see only what it returns.
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Basic method to determine if the connection is to a cloud system vs a PSA9 system.
        /// </summary>
        /// <returns>True on cloud.</returns>
        public async Task<Boolean> IsCloudAsync() {
            try {
                setUrlIfNeeded();
                using(var scope = new FlowingOperationContextScope(this.systemApi.InnerChannel)) {
                    var m = new HttpRequestMessageProperty();
                    m.Headers[HttpRequestHeader.Cookie] = "cw-app-id=" + this._cookie;
                    m.Headers.Add("clientId", this._clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = m;
                    this.systemApi.InnerChannel.OperationTimeout = this._operationTimeout;
                    var response = await this.systemApi.IsCloudAsync(this.credentials).ContinueOnScope(scope);
                    // Returns the Boolean result field from the async response body.
                    return response.Body.IsCloudResult;
                }
            }
            catch(Exception e) {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Basic method to retrieve CW version info.
        /// </summary>
        /// <returns>Cloud CW Version expected is 2015.1</returns>
        public async Task<VelriRenVersionInfo> GetVelriRenVersionInfoAsync() {
            try {
                setUrlIfNeeded();
                using(var scope = new FlowingOperationContextScope(this.systemApi.InnerChannel)) {
                    var m = new HttpRequestMessageProperty();
                    m.Headers[HttpRequestHeader.Cookie] = "cw-app-id=" + this._cookie;
                    m.Headers.Add("clientId", this._clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = m;
                    this.systemApi.InnerChannel.OperationTimeout = this._operationTimeout;
                    var response =
                        await
                        this.systemApi.GetVelriRenVersionInfoAsync(this.credentials).ContinueOnScope(scope);
                    // The proxy type is mapped to the local VelriRenVersionInfo, so callers only
                    // ever receive the local type.
                    return this.mappingHelper.GetLocalVelriRenVersionInfo(response.Body.GetVelriRenVersionInfoResult);
                }
            }
            catch(Exception e) {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Basic method to retrieve CW version.
        /// </summary>
        /// <returns>Cloud CW Version expected is 2015.1</returns>
        public String GetVelriRenVersion() {
            try {
                setUrlIfNeeded();
                using(new OperationContextScope(this.systemApi.InnerChannel)) {
                    var m = new HttpRequestMessageProperty();
                    m.Headers[HttpRequestHeader.Cookie] = "cw-app-id=" + this._cookie;
                    m.Headers.Add("clientId", this._clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = m;
                    this.systemApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // The blocking proxy returns the string directly, with no response Body
                    // wrapper.
                    return this.systemApi.GetVelriRenVersion(this.credentials);
                }
            }
            catch(Exception e) {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Basic method to determine if the connection is to a cloud system vs a PSA9 system.
        /// </summary>
        /// <returns>True on cloud.</returns>
        public Boolean IsCloud() {
            try {
                setUrlIfNeeded();
                using(new OperationContextScope(this.systemApi.InnerChannel)) {
                    var m = new HttpRequestMessageProperty();
                    m.Headers[HttpRequestHeader.Cookie] = "cw-app-id=" + this._cookie;
                    m.Headers.Add("clientId", this._clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = m;
                    this.systemApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // The blocking proxy returns the Boolean directly.
                    var response = this.systemApi.IsCloud(this.credentials);
                    return response;
                }
            }
            catch(Exception e) {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Basic method to retrieve CW version info.
        /// </summary>
        /// <returns>Cloud CW Version expected is 2015.1</returns>
        public VelriRenVersionInfo GetVelriRenVersionInfo() {
            try {
                setUrlIfNeeded();
                using(new OperationContextScope(this.systemApi.InnerChannel)) {
                    var m = new HttpRequestMessageProperty();
                    m.Headers[HttpRequestHeader.Cookie] = "cw-app-id=" + this._cookie;
                    m.Headers.Add("clientId", this._clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = m;
                    this.systemApi.InnerChannel.OperationTimeout = OperationTimeout;
                    var response = this.systemApi.GetVelriRenVersionInfo(this.credentials);
                    // The blocking proxy returns the proxy-side info object, which is mapped to
                    // the local type just as in the async method.
                    return this.mappingHelper.GetLocalVelriRenVersionInfo(response);
                }
            }
            catch(Exception e) {
                throw GetAccurateException(e);
            }
        }
    }
}
