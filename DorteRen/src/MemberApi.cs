namespace DorteRen
{
    #region Reference_Libraries

    using System;
    using System.Collections.Generic;
    using System.ServiceModel;
    using DorteRen.MemberApiService;
    using System.Threading.Tasks;
    using System.ServiceModel.Channels;
    using System.Linq;

    /// <summary>
    /// Client for the member SOAP service. The endpoint and the generated client are built on the
    /// first call and then reused. Every call checks its inputs, adds the cookie and clientId
    /// headers, applies the current timeout, and passes any failure through GetAccurateException.
    /// </summary>
    public class MemberApi : VelriRenApiBase
    {
        /*** Shared Settings ***/
        private MemberApiService.MemberApiSoapClient memberApi;
        /// <summary>
        /// Built once in the constructor and sent as the first argument of every service call.
        /// </summary>
        private readonly MemberApiService.ApiCredentials credentials;
        private Uri uri;
        private readonly string _company;
        private readonly string _site;
        private readonly string _cookie;
        private readonly string _clientId;

        /// <summary>
        /// Set only after setUri completes, so if GetCodeBase throws, the lookup is tried again on
        /// the next call.
        /// </summary>
        private bool _wasUriSet;
        /// <summary>
        /// Path segment placed between the host and "apis/". It is fetched at most once and kept
        /// for later URI builds.
        /// </summary>
        private string _codebase;

        private readonly MappingHelper mappingHelper;

        #endregion
        #region Service_Settings

        /// <summary>
        /// Both settings get their defaults in the constructor: int.MaxValue bytes and one minute.
        /// </summary>
        private long _maxReceivedMessageSize;
        private TimeSpan _operationTimeout;

        /// <summary>
        /// No client rebuild is needed here. Every call assigns this value to the channel just
        /// before sending, so a change applies from the next call on.
        /// </summary>
        public TimeSpan OperationTimeout
        {
            get { return _operationTimeout; }
            set { _operationTimeout = value; }
        }

        public long MaxReceivedMessageSize
        {
            get { return _maxReceivedMessageSize; }
            // Changing the size rebuilds the client at once, because the limit belongs to the
            // binding the client was created with. If no call has resolved the endpoint yet, this
            // also does so, including GetCodeBase.
            set
            {
                _maxReceivedMessageSize = value;
                resetSoapClient(value);
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor provides access to CW-Manage's  methods
        /// </summary>
        /// <param name="site">The client's CW-Manage server.</param>
        /// <param name="company">The clien's CW-Manage company ID used to login to CW-Manage.</param>
        /// <param name="integratorLoginUserName">Username of the integration user in CW-Manage.</param>
        /// <param name="integratorLoginPassword">Plain text password of the integration user in CW-Manage.</param>
        /// <param name="cookie">Used for supporting builds that require cookie based content removed from product on 11/3/2014</param>
        /// <param name="clientId">This is a client GUID accquired through VelriRen's change approval process.  Used for supporting builds clientID based content removed from product on 11/3/2014</param>
        public MemberApi(string site, string company, string integratorLoginUserName, string integratorLoginPassword,string cookie,string clientId)
        {
            // clientId is the only argument not checked here, so it may be null or empty.
            if (string.IsNullOrEmpty(site) || string.IsNullOrEmpty(company) || string.IsNullOrEmpty(integratorLoginUserName) ||
                string.IsNullOrEmpty(integratorLoginPassword) || string.IsNullOrEmpty(cookie))
            {
                throw new ArgumentException("All fields are required");
            }

            mappingHelper = new MappingHelper();
            // The binding's limit is a long, but it starts at int.MaxValue, which is 2147483647
            // bytes.
            _maxReceivedMessageSize = int.MaxValue;
            _operationTimeout = TimeSpan.FromMinutes(1);
            _company = company;
            _site = RemoveProtocolIfPassed(site);
            _cookie = cookie;
            _clientId = clientId;
            _wasUriSet = false;
            // The company given here also feeds the codebase lookup through _company.
            credentials = new ApiCredentials { CompanyId = company, IntegratorLoginId = integratorLoginUserName, IntegratorPassword = integratorLoginPassword };
        }

        /// <summary>
        /// Use constructor that accepts all the asmx authentication paramaters.
        /// </summary>
        /// <param name="credentials">Contains all 6 paramaters required to access the asmx Apis.</param>
        public MemberApi(Credentials credentials)
            : this(credentials.Site, credentials.Company, credentials.IntegratorLoginUsername, credentials.IntegratorLoginPassword, credentials.Cookie, credentials.ClientID)
        {
        }
        #endregion

        /// <summary>
        /// Replaces the current client with one whose binding carries the given limit. The endpoint
        /// URI is resolved first if it is not set yet.
        /// </summary>
        private void resetSoapClient(long maxReceive)
        {
            if (!_wasUriSet)
            {
                setUri();
            }
            memberApi = new MemberApiService.MemberApiSoapClient(new BasicHttpsBinding { MaxReceivedMessageSize = maxReceive }, new EndpointAddress(uri));
        }

        private void setUri()
        {
            // The lookup is skipped when a codebase is already held, so GetCodeBase runs at most
            // once on success.
            if (string.IsNullOrEmpty(_codebase))
            {
                _codebase = GetCodeBase(_site, _company);
            }

            uri = new Uri("https://" + _site + "/" + _codebase + "apis/2.0/MemberApi.asmx");
            _wasUriSet = true;
        }

        /// <summary>
        /// Called at the start of every request. The URI is fixed after the first success, and a
        /// client is only created when none exists, so a client made by the MaxReceivedMessageSize
        /// setter is kept.
        /// </summary>
        private void setUrlIfNeeded()
        {
            if (!_wasUriSet)
            {
                setUri();
            }
            // memberApi is null here only before the first call, unless MaxReceivedMessageSize has
            // already been set.
            if (memberApi == null)
            {
                memberApi = new MemberApiService.MemberApiSoapClient(new BasicHttpsBinding { MaxReceivedMessageSize = _maxReceivedMessageSize }, new EndpointAddress(uri));
            }
        }

        /// <summary>
        /// Check to see if a member id and password combination.
        /// </summary>
        /// <param name="memberId">Member Identifier.</param>
        /// <param name="password">Password.</param>
        /// <returns>IsValid Result.</returns>
        public async Task<bool> IsValidMemberIdAndPasswordAsync(string memberId, string password)
        {
            try
            {
                if (string.IsNullOrEmpty(memberId) || string.IsNullOrEmpty(password))
                {
                    throw new ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                // OperationContextScope is bound to the thread that created it and cannot be
                // disposed after an await resumes on another thread. This scope, together with
                // ContinueOnScope below, keeps the context current across the await.
                using (var scope = new FlowingOperationContextScope(this.memberApi.InnerChannel))
                {
                    var requestProperty = new HttpRequestMessageProperty();
                    // The cookie value is sent as "cw-app-id=" followed by the cookie; the
                    // constructor ensures the cookie is not empty.
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    // OperationContext.Current is the context this scope just installed, so the
                    // headers attach to the request sent inside it. Setting them after the scope
                    // ends would not affect the call.
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    // Assigned on the shared channel for each call, so the latest OperationTimeout
                    // is used.
                    memberApi.InnerChannel.OperationTimeout = _operationTimeout;
                    var task = memberApi.IsValidMemberIdAndPasswordAsync(credentials, memberId, password);
                    var rawResult = await task.ContinueOnScope(scope);
                    return rawResult.Body.IsValidMemberIdAndPasswordResult;
                }
            }
            catch (Exception ex)
            {
                // Failures of the argument check inside the try also go through
                // GetAccurateException, so callers get whatever it returns rather than the raw
                // ArgumentException.
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Authenticates a member and session combination.
        /// </summary>
        /// <param name="memberId">VelriRen Member Identifier.</param>
        /// <param name="session">FlowId or Session Token.</param>
        /// <returns>IsAuthenticated</returns>
        public async Task<bool> AuthenticateSessionAsync(string memberId, string session)
        {
            try
            {
                if (string.IsNullOrEmpty(memberId) || string.IsNullOrEmpty(session))
                {
                    throw new ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(this.memberApi.InnerChannel))
                {
                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    memberApi.InnerChannel.OperationTimeout = _operationTimeout;
                    var task = memberApi.AuthenticateSessionAsync(credentials, memberId, session);
                    var rawResult = await task.ContinueOnScope(scope);
                    return rawResult.Body.AuthenticateSessionResult;
                }
            }
            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Creates a hash token that can be used in the url path to login a particular member.
        /// </summary>
        /// <param name="companyId">The member's company identifier.</param>
        /// <param name="memberId">The member's identifier.</param>
        /// <returns>The Authentication Hash Token.</returns>
        public async Task<string> CreateAuthenticatedMemberHashTokenAsync(string companyId, string memberId)
        {
            try
            {
                if (string.IsNullOrEmpty(companyId) || string.IsNullOrEmpty(memberId))
                {
                    throw new ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(this.memberApi.InnerChannel))
                {
                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    memberApi.InnerChannel.OperationTimeout = _operationTimeout;
                    var task = memberApi.CreateAuthenticatedMemberHashTokenAsync(credentials, companyId, memberId);
                    var rawResult = await task.ContinueOnScope(scope);
                    return rawResult.Body.CreateAuthenticatedMemberHashTokenResult;
                }
            }
            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Returns the member id that belongs to the given remote support package credentials.
        /// </summary>
        /// <param name="remoteSupportPackage">The remote support package for which the integration </param>
        /// <param name="username">The username provided by the client.</param>
        /// <param name="password">The password provided by the client.</param>
        /// <returns>The memberId</returns>
        public async Task<string> GetMemberIdByRemoteSupportPackageAuthenticationCredentialsAsync(RemoteSupportPackage remoteSupportPackage, string username, string password)
        {
            try
            {
                // remoteSupportPackage is not checked; only username and password must be
                // non-empty.
                if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password))
                {
                    throw new ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(this.memberApi.InnerChannel))
                {
                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    memberApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // Converted by member name, so the local and service RemoteSupportPackage
                    // enums must share names. A value that has no name formats as a number
                    // instead.
                    var mappedSupportPackage = mappingHelper.GetEnumValue<MemberApiService.RemoteSupportPackage>(remoteSupportPackage.ToString());
                    var task = memberApi.GetMemberIdByRemoteSupportPackageAuthenticationCredentialsAsync(credentials, mappedSupportPackage, username, password);
                    var rawResult = await task.ContinueOnScope(scope);
                    return rawResult.Body.GetMemberIdByRemoteSupportPackageAuthenticationCredentialsResult;
                }
            }
            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// This method will return do a very open query against the member table.  This can be accessed with any authenticated login credentials.
        /// </summary>
        /// <param name="conditions">The conditions for the WHERE clase of the query.</param>
        /// <param name="orderBy">The sort order of the results.</param>
        /// <param name="limit">The number of results to pull.</param> 
        /// <param name="skip">The number of results to skip.</param> 
        /// <param name="returnFields">The fields to return.</param>
        /// <returns>A Member Collection</returns>
        public async Task<List<MemberFindResult>> FindMembersAsync(string conditions, string orderBy, int? limit, int? skip, List<string> returnFields)
        {
            try
            {
                // There is no argument check: conditions, orderBy, limit and skip go to the
                // service as given, including null.
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(this.memberApi.InnerChannel))
                {
                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    memberApi.InnerChannel.OperationTimeout = _operationTimeout;

                    // A null or empty returnFields list is sent as an empty array, not as null.
                    var convertedReturnFields = new ArrayOfString();

                    if (returnFields != null && returnFields.Count > 0)
                    {
                        foreach (string field in returnFields)
                        {
                            convertedReturnFields.Add(field);
                        }
                    }
                    var task = memberApi.FindMembersAsync(credentials, conditions, orderBy, limit, skip, convertedReturnFields);
                    var rawResult = await task.ContinueOnScope(scope);

                    // A null or empty service result gives an empty list, so callers never get
                    // null.
                    if (rawResult.Body.FindMembersResult == null || rawResult.Body.FindMembersResult.Count <= 0)
                    {
                        return new List<MemberFindResult>();
                    }
                    // Each service row is converted to the local MemberFindResult type.
                    return rawResult.Body.FindMembersResult.Select(r => mappingHelper.GetLocalMemberFindResult(r)).ToList();
                }
            }
            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Check to verify if provided member credential pair are valid for a user on a VelriRen server
        /// </summary>
        /// <param name="memberIdentifier">Login name</param>
        /// <param name="password">Password for the given member login</param>
        /// <returns>CredentialsCheckResult</returns>
        public async Task<CredentialsCheckResult> CheckVelriRenAuthenticationCredentialsAsync(string memberIdentifier, string password)
        {
            try
            {
                if (string.IsNullOrEmpty(memberIdentifier) || string.IsNullOrEmpty(password))
                {
                    throw new ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(this.memberApi.InnerChannel))
                {
                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    memberApi.InnerChannel.OperationTimeout = _operationTimeout;
                    var task = memberApi.CheckVelriRenAuthenticationCredentialsAsync(credentials, memberIdentifier, password);
                    var rawResponse = await task.ContinueOnScope(scope);
                    // The service enum is mapped to the local CredentialsCheckResult by name, so
                    // both enums must keep matching member names.
                    return mappingHelper.GetEnumValue<CredentialsCheckResult>(rawResponse.Body.CheckVelriRenAuthenticationCredentialsResult.ToString());
                }
            }
            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }
        }

        #region Synchronous Methods

        /// <summary>
        /// Check to see if a member id and password combination.
        /// </summary>
        /// <param name="memberId">Member Identifier.</param>
        /// <param name="password">Password.</param>
        /// <returns>IsValid Result.</returns>
        public bool IsValidMemberIdAndPassword(string memberId, string password)
        {
            try
            {
                if (string.IsNullOrEmpty(memberId) || string.IsNullOrEmpty(password))
                {
                    throw new ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                // The synchronous calls make no await, so the plain thread-bound scope is enough.
                using (new System.ServiceModel.OperationContextScope(this.memberApi.InnerChannel))
                {
                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    // This is the same value the async path reads from the field.
                    memberApi.InnerChannel.OperationTimeout = OperationTimeout;
                    return memberApi.IsValidMemberIdAndPassword(credentials, memberId, password);
                }
            }
            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Authenticates a member and session combination.
        /// </summary>
        /// <param name="memberId">VelriRen Member Identifier.</param>
        /// <param name="session">FlowId or Session Token.</param>
        /// <returns>IsAuthenticated</returns>
        public bool AuthenticateSession(string memberId, string session)
        {
            try
            {
                if (string.IsNullOrEmpty(memberId) || string.IsNullOrEmpty(session))
                {
                    throw new ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (new System.ServiceModel.OperationContextScope(this.memberApi.InnerChannel))
                {
                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    memberApi.InnerChannel.OperationTimeout = OperationTimeout;
                    return memberApi.AuthenticateSession(credentials, memberId, session);
                }
            }
            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Creates a hash token that can be used in the url path to login a particular member.
        /// </summary>
        /// <param name="companyId">The member's company identifier.</param>
        /// <param name="memberId">The member's identifier.</param>
        /// <returns>The Authentication Hash Token.</returns>
        public string CreateAuthenticatedMemberHashToken(string companyId, string memberId)
        {
            try
            {
                if (string.IsNullOrEmpty(companyId) || string.IsNullOrEmpty(memberId))
                {
                    throw new ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (new System.ServiceModel.OperationContextScope(this.memberApi.InnerChannel))
                {
                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    memberApi.InnerChannel.OperationTimeout = OperationTimeout;
                    return memberApi.CreateAuthenticatedMemberHashToken(credentials, companyId, memberId);
                }
            }
            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Returns the member id that belongs to the given remote support package credentials.
        /// </summary>
        /// <param name="remoteSupportPackage">The remote support package for which the integration </param>
        /// <param name="username">The username provided by the client.</param>
        /// <param name="password">The password provided by the client.</param>
        /// <returns>The memberId</returns>
        public string GetMemberIdByRemoteSupportPackageAuthenticationCredentials(RemoteSupportPackage remoteSupportPackage, string username, string password)
        {
            try
            {
                if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password))
                {
                    throw new ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (new System.ServiceModel.OperationContextScope(this.memberApi.InnerChannel))
                {
                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    memberApi.InnerChannel.OperationTimeout = OperationTimeout;
                    var mappedSupportPackage = mappingHelper.GetEnumValue<MemberApiService.RemoteSupportPackage>(remoteSupportPackage.ToString());
                    return memberApi.GetMemberIdByRemoteSupportPackageAuthenticationCredentials(credentials, mappedSupportPackage, username, password);
                }
            }
            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// This method will return do a very open query against the member table.  This can be accessed with any authenticated login credentials.
        /// </summary>
        /// <param name="conditions">The conditions for the WHERE clase of the query.</param>
        /// <param name="orderBy">The sort order of the results.</param>
        /// <param name="limit">The number of results to pull.</param> 
        /// <param name="skip">The number of results to skip.</param> 
        /// <param name="returnFields">The fields to return.</param>
        /// <returns>A Member Collection</returns>
        public List<MemberFindResult> FindMembers(string conditions, string orderBy, int? limit, int? skip, List<string> returnFields)
        {
            try
            {
                setUrlIfNeeded();
                using (new System.ServiceModel.OperationContextScope(this.memberApi.InnerChannel))
                {
                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    memberApi.InnerChannel.OperationTimeout = OperationTimeout;
                    var convertedReturnFields = new ArrayOfString();
                    if (returnFields != null && returnFields.Count > 0)
                    {
                        foreach (string field in returnFields)
                        {
                            convertedReturnFields.Add(field);
                        }
                    }
                    var rawResult = memberApi.FindMembers(credentials, conditions, orderBy, limit, skip, convertedReturnFields);

                    if (rawResult == null || rawResult.Count <= 0)
                    {
                        return new List<MemberFindResult>();
                    }
                    return rawResult.Select(r => mappingHelper.GetLocalMemberFindResult(r)).ToList();
                }
            }
            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Check to verify if provided member credential pair are valid for a user on a VelriRen server
        /// </summary>
        /// <param name="memberIdentifier">Login name</param>
        /// <param name="password">Password for the given member login</param>
        /// <returns>CredentialsCheckResult</returns>
        public CredentialsCheckResult CheckVelriRenAuthenticationCredentials(string memberIdentifier, string password)
        {
            try
            {
                if (string.IsNullOrEmpty(memberIdentifier) || string.IsNullOrEmpty(password))
                {
                    throw new ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (new System.ServiceModel.OperationContextScope(this.memberApi.InnerChannel))
                {
                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    memberApi.InnerChannel.OperationTimeout = OperationTimeout;
                    var rawResponse = memberApi.CheckVelriRenAuthenticationCredentials(credentials, memberIdentifier, password);
                    // Same name-based mapping as the async version, applied to the enum returned
                    // directly instead of to a response body.
                    return mappingHelper.GetEnumValue<CredentialsCheckResult>(rawResponse.ToString());
                }
            }
            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }
        }
        #endregion
    }
}
