using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.ServiceModel;
using System.ServiceModel.Channels;

using DorteRen.ManagedDeviceApiService;

namespace DorteRen
{
    /// <summary>
    /// VelriRen Managed Device API class - calls velriren methods.
    /// </summary>
    public class ManagedDeviceApi : VelriRenApiBase
    {
        #region Variables

        #region ManagedDeviceApi

        /// <summary>
        /// Instance variable for the  ManagedDeviceApi web service.
        /// </summary>
        private ManagedDeviceApiService.ManagedDeviceApiSoapClient managedDeviceApi;

        /// <summary>
        /// Variable for velriren  credentials.
        /// </summary>
        private readonly ManagedDeviceApiService.ApiCredentials credentials;

        /// <summary>
        /// Variable for velriren uri.
        /// </summary>
        private Uri uri;

        /// <summary>
        /// Company Name.
        /// </summary>
        private readonly string _company;

        /// <summary>
        /// Base hosted site URL.
        /// </summary>
        private readonly string _site;

        /// <summary>
        /// API Member account cookie value.
        /// </summary>
        private readonly string _cookie;

        /// <summary>
        /// Client ID of the API developer.
        /// </summary>
        private readonly string _clientId;

        /// <summary>
        /// Determines if the uri was set.
        /// </summary>
        private bool _wasUriSet;

        /// <summary>
        /// The codebase member.
        /// </summary>
        private string _codebase;

        /// <summary>
        /// Instance member used to passed appropriate values to the velriRen api web method.
        /// </summary>
        private readonly MappingHelper mappingHelper;

        /// <summary>
        /// Maximum size in bytes of a received message.
        /// </summary>
        private long _maxReceivedMessageSize;

        /// <summary>
        /// Default time for web service request.
        /// </summary>
        private TimeSpan _operationTimeout;

        #endregion

        #endregion

        #region Properties

        /// <summary>
        /// Default timeout for the next request.
        /// </summary>
        public TimeSpan OperationTimeout
        {
            // Returns the timeout that the next request will copy onto the channel.
            get
            {
                return _operationTimeout;
            }

            // No range check is made here. The value is applied as it stands when the next call
            // sets InnerChannel.OperationTimeout.
            set
            {
                _operationTimeout = value;
            }
        }

        /// <summary>
        /// Represents the maximum size in bytes of an incoming message.
        /// </summary>
        /// <remarks>
        /// For example, if the MaxReceivedMessageSize is set to 65536 and an incoming message is 65537 bytes in size,
        /// the message will not be received.
        /// </remarks>
        public long MaxReceivedMessageSize
        {
            // Returns the last value assigned, or int.MaxValue if none was assigned.
            get
            {
                return _maxReceivedMessageSize;
            }

            set
            {
                // The new size is stored before the client is rebuilt, so a client created later
                // by setUrlIfNeeded also uses it.
                _maxReceivedMessageSize = value;

                // recreate the soap client with the new element.
                resetSoapClient(value);
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the ManagedDeviceApi class.
        /// </summary>
        public ManagedDeviceApi(string site, string company, string integratorLoginUserName, string integratorLoginPassword, string cookie, string clientId)
        {
            // check if a credential's field is empty.
            if (string.IsNullOrEmpty(site) || string.IsNullOrEmpty(company) || string.IsNullOrEmpty(integratorLoginUserName) || string.IsNullOrEmpty(integratorLoginPassword) || string.IsNullOrEmpty(cookie))
            {
                // The check runs before any field is assigned, so an invalid argument never
                // produces a half-built instance.
                throw new ArgumentException("All fields are required");
            }

            // instantiate the mapping helper.
            this.mappingHelper = new MappingHelper();

            // set the default message size and timeout.
            this._maxReceivedMessageSize = int.MaxValue;
            // The defaults allow messages up to int.MaxValue bytes (2147483647, about 2 GB) and
            // give each request one minute. Every call copies OperationTimeout onto the channel,
            // so a change made here applies to the next request only.
            this._operationTimeout = TimeSpan.FromMinutes(1);

            // instance members.
            this._company = company;
            this._site = RemoveProtocolIfPassed(site);
            this._cookie = cookie;
            // The client id is the one value not checked above, so it may be null or empty and is
            // sent as given in the clientId header.
            this._clientId = clientId;
            // The uri and the soap client are resolved lazily, on the first call or on the first
            // MaxReceivedMessageSize assignment, not in the constructor.
            this._wasUriSet = false;

            // create velriren credentials.
            this.credentials = new ApiCredentials
            {
                CompanyId = company,
                IntegratorLoginId = integratorLoginUserName,
                IntegratorPassword = integratorLoginPassword
            };
        }

        /// <summary>
        /// Initializes a new instance of the ManagedDeviceApi class.
        /// </summary>
        public ManagedDeviceApi(Credentials credentials) : this(credentials.Site, credentials.Company,
            credentials.IntegratorLoginUsername, credentials.IntegratorLoginPassword, credentials.Cookie, credentials.ClientID)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Resets the soap client to its default state.
        /// </summary>
        private void resetSoapClient(long maxReceive)
        {
            // make sure the uri was set.
            if (!this._wasUriSet)
            {
                // we need to set the url first.
                this.setUri();
            }

            // reset the soap client.
            this.managedDeviceApi = new ManagedDeviceApiService.ManagedDeviceApiSoapClient(new BasicHttpsBinding
            {
                MaxReceivedMessageSize = maxReceive
            }, new EndpointAddress(this.uri));
        }

        /// <summary>
        /// Determines if the codebase was set, if not set it; for setting the Uri.
        /// </summary>
        private void setUri()
        {
            // if the codebase is not set, then get from velriRen.
            if (string.IsNullOrEmpty(this._codebase))
            {
                // The codebase is looked up once and cached. After that the uri is rebuilt from
                // the cached value without another lookup.
                this._codebase = GetCodeBase(this._site, this._company);
            }

            // set the uri.
            this.uri = new Uri(string.Format("https://{0}/{1}{2}", this._site, this._codebase, "apis/2.0/ManagedDeviceApi.asmx"));

            // we set it.
            this._wasUriSet = true;
        }

        /// <summary>
        /// Determines the soap client needs a Uri, if set do nothing, otherwise set it and the soap client.
        /// </summary>
        private void setUrlIfNeeded()
        {
            // if the uri was not set.
            if (!_wasUriSet)
            {
                // set it.
                setUri();
            }

            // if the soap client is not set.
            if (this.managedDeviceApi == null)
            {
                // set it with the max received value possibly set by the developer.
                managedDeviceApi = new ManagedDeviceApiService.ManagedDeviceApiSoapClient(new BasicHttpsBinding
                {
                    MaxReceivedMessageSize = this._maxReceivedMessageSize
                }, new EndpointAddress(this.uri));
            }
        }

        /// <summary>
        /// Wrapper method to call velriRen UpdateManagedDevices method
        /// </summary>
        /// <param name="managementSolutionName">Specifies the management solution name.</param>
        /// <param name="managedDevices">Specifies a collection of managed devices objects.</param>
        /// <returns>Returns the result string from velriRen</returns>
        public async Task<string> UpdateManagedDevicesAsync(string managementSolutionName, List<ManagedDevice> managedDevices)
        {
            // The argument check sits inside the try, so its ArgumentException also passes through
            // GetAccurateException before it reaches the caller.
            try
            {
                // check the required parameters.
                if (string.IsNullOrEmpty(managementSolutionName) || managedDevices == null)
                {
                    // A null list is rejected, but an empty list is accepted and sent to the
                    // service as an empty collection.
                    throw new ArgumentException("Please enter all required parameters");
                }

                // check the url.
                this.setUrlIfNeeded();

                // using a clean operation scope.
                using (var scope = new FlowingOperationContextScope(this.managedDeviceApi.InnerChannel))
                {
                    // Headers are attached per request through the operation context. They do not
                    // live on the binding, so each call has to add them again inside its scope.
                    var requestMessage = new HttpRequestMessageProperty();
                    // The cookie is sent with the "cw-app-id=" prefix followed by the stored
                    // cookie value.
                    requestMessage.Headers.Add("Cookie", "cw-app-id=" + this._cookie);
                    requestMessage.Headers.Add("clientId", this._clientId);
                    // OperationContext.Current is the scope opened just above. Properties set here
                    // apply only to messages sent while that scope is active.
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessage;

                    // The timeout is written to the shared channel on every call. Calls that
                    // overlap on the same instance all use whichever value was written last.
                    this.managedDeviceApi.InnerChannel.OperationTimeout = this._operationTimeout;

                    // convert local managed devices object.
                    var velriRenManagedDevice = new List<ManagedDeviceApiService.ManagedDevice>();

                    // check if the local managed devices list is populated.
                    if (managedDevices != null && managedDevices.Count > 0)
                    {
                        // Each item is mapped into a fresh service object, so the caller's objects
                        // are passed in only as sources for the mapping. The output order follows
                        // the input order.
                        foreach (var item in managedDevices)
                        {
                            // Add the converted managed devices object.
                            velriRenManagedDevice.Add(this.mappingHelper.GetApiManagedDevice(item, new ManagedDeviceApiService.ManagedDevice()));
                        }
                    }

                    // ContinueOnScope keeps the flowing scope attached across the await. A plain
                    // OperationContextScope is tied to the thread that opened it, which is why the
                    // async methods use FlowingOperationContextScope.
                    var updatedManagedServices = await this.managedDeviceApi.UpdateManagedDevicesAsync(this.credentials, managementSolutionName, velriRenManagedDevice).ContinueOnScope(scope);

                    // The async proxy wraps its result in a response Body, while the blocking
                    // proxy returns the value directly.
                    return updatedManagedServices.Body.UpdateManagedDevicesResult;
                }
            }
            catch (Exception ex)
            {
                // Any failure, including the argument check above, is rethrown as whatever
                // GetAccurateException returns for it.
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Wrapper method to call velriRen UpdateManagementSolution method
        /// </summary>
        /// <param name="managementSolution">Specifies the CommandCode for the ManagementSolution object.</param>
        /// <returns>Returns the result value from velriRen</returns>
        public async Task<int> UpdateManagementSolutionAsync(ManagementSolution managementSolution)
        {
            // Argument checks and service failures both leave this method through
            // GetAccurateException.
            try
            {
                // Ensure Required parameters are not null
                if (managementSolution == null)
                {
                    // Only a null object is rejected here. The object's fields are not checked
                    // before mapping.
                    throw new ArgumentException("Please enter all required parameters");
                }

                // check the url.
                this.setUrlIfNeeded();

                // using a clean operation scope.
                using (var scope = new FlowingOperationContextScope(this.managedDeviceApi.InnerChannel))
                {
                    var requestMessage = new HttpRequestMessageProperty();
                    requestMessage.Headers.Add("Cookie", "cw-app-id=" + this._cookie);
                    requestMessage.Headers.Add("clientId", this._clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessage;

                    this.managedDeviceApi.InnerChannel.OperationTimeout = this._operationTimeout;

                    // this will map the local Management Solution object to the api Management Solution object.
                    var velriRenManagementSolution = this.mappingHelper.GetApiManagementSolution(managementSolution, new ManagedDeviceApiService.ManagementSolution());

                    // The awaited call continues on the same flowing scope, so the headers set
                    // above stay attached to this request.
                    var updateManagementSolution = await this.managedDeviceApi.UpdateManagementSolutionAsync(this.credentials, velriRenManagementSolution).ContinueOnScope(scope);

                    // The service result is cast to int before it is returned.
                    return (int)updateManagementSolution.Body.UpdateManagementSolutionResult;
                }
            }
            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Wrapper method to call velriRen GetManagementItSetupsName method
        /// </summary> 
        /// <param name="managementSolutionName">Specifies the management solution name.</param>
        /// <returns>Returns the management it setups name</returns>
        public async Task<string> GetManagementItSetupsNameAsync(string managementSolutionName)
        {
            // Argument checks and service failures both pass through GetAccurateException.
            try
            {
                // check the required parameter.
                if (string.IsNullOrEmpty(managementSolutionName))
                {
                    // A null or empty name is rejected before any uri lookup or network call is
                    // made.
                    throw new ArgumentException("Please enter all required parameters");
                }

                // check the url.
                this.setUrlIfNeeded();

                // using a clean operation scope.
                using (var scope = new FlowingOperationContextScope(this.managedDeviceApi.InnerChannel))
                {
                    // The headers and timeout follow the same per-request pattern as the other
                    // calls and must be set before the request is sent.
                    var requestMessage = new HttpRequestMessageProperty();
                    requestMessage.Headers.Add("Cookie", "cw-app-id=" + this._cookie);
                    requestMessage.Headers.Add("clientId", this._clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessage;

                    this.managedDeviceApi.InnerChannel.OperationTimeout = this._operationTimeout;

                    // The result string is returned exactly as the service sends it, with no
                    // mapping.
                    var managementItSetupName = await
                        this.managedDeviceApi.GetManagementItSetupsNameAsync(this.credentials, managementSolutionName).ContinueOnScope(scope);

                    // return the management it setups name from velriRen.
                    return managementItSetupName.Body.GetManagementItSetupsNameResult;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are rethrown through GetAccurateException.
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Wrapper method to call velriRen GetManagedGroup method
        /// </summary>
        /// <param name="managementSolutionName">Specifies the management solution name.</param>
        /// <param name="managementItSetupName">Specifies the management it setup name.</param>
        /// <returns>Returns a collection of Managed Groups</returns>
        public async Task<List<ManagedGroup>> GetManagedGroupAsync(string managementSolutionName, string managementItSetupName)
        {
            // Argument checks and service failures both pass through GetAccurateException.
            try
            {
                // check required parameters.
                if (string.IsNullOrEmpty(managementSolutionName) || string.IsNullOrEmpty(managementItSetupName))
                {
                    // Both names are required, and an empty string counts as missing.
                    throw new ArgumentException("Please enter all required parameters");
                }

                // check the url.
                this.setUrlIfNeeded();

                // using a clean operation scope.
                using (var scope = new FlowingOperationContextScope(this.managedDeviceApi.InnerChannel))
                {
                    // The headers are set inside the scope for this request only.
                    var requestMessage = new HttpRequestMessageProperty();
                    requestMessage.Headers.Add("Cookie", "cw-app-id=" + this._cookie);
                    requestMessage.Headers.Add("clientId", this._clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessage;

                    this.managedDeviceApi.InnerChannel.OperationTimeout = this._operationTimeout;

                    // ContinueOnScope keeps the operation context valid after the await.
                    var managedGroup = await
                        this.managedDeviceApi.GetManagedGroupAsync(this.credentials, managementSolutionName, managementItSetupName).ContinueOnScope(scope);

                    // return the expected Managed Groups from velriRen.
                    return managedGroup.Body.GetManagedGroupResult == null || managedGroup.Body.GetManagedGroupResult.Count <= 0 ?
                        new List<ManagedGroup>() : managedGroup.Body.GetManagedGroupResult.Select(r => this.mappingHelper.GetLocalManagedGroup(r)).ToList();
                }
            }
            catch (Exception ex)
            {
                // Exceptions are rethrown through GetAccurateException.
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Wrapper method to call velriRen GetManagedServers method
        /// </summary>
        /// <param name="managementSolutionName">Specifies the management solution name.</param>
        /// <param name="groupId">Specifies the group id.</param>
        /// <returns>Returns a collection of managed servers</returns>
        public async Task<List<ManagedMachineData>> GetManagedServersAsync(string managementSolutionName, string groupId)
        {
            // Argument checks and service failures both pass through GetAccurateException.
            try
            {
                // check the required parameters.
                if (string.IsNullOrEmpty(managementSolutionName) || string.IsNullOrEmpty(groupId))
                {
                    // The group id must be non-empty, and the name must be as well.
                    throw new ArgumentException("Please enter all required parameters");
                }

                // check the url.
                this.setUrlIfNeeded();

                // using a clean operation scope.
                using (var scope = new FlowingOperationContextScope(this.managedDeviceApi.InnerChannel))
                {
                    // The headers are set per request inside the flowing scope.
                    var requestMessage = new HttpRequestMessageProperty();
                    requestMessage.Headers.Add("Cookie", "cw-app-id=" + this._cookie);
                    requestMessage.Headers.Add("clientId", this._clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessage;

                    this.managedDeviceApi.InnerChannel.OperationTimeout = this._operationTimeout;

                    // The service result is read from Body. A null or empty result becomes an
                    // empty list below, never null.
                    var managedServers = await
                        this.managedDeviceApi.GetManagedServersAsync(this.credentials, managementSolutionName, groupId).ContinueOnScope(scope);

                    // return the expected Managed servers from velriRen.
                    return managedServers.Body.GetManagedServersResult == null || managedServers.Body.GetManagedServersResult.Count <= 0 ?
                        new List<ManagedMachineData>() : managedServers.Body.GetManagedServersResult.Select(r => this.mappingHelper.GetLocalManagedMachineData(r)).ToList();
                }
            }
            catch (Exception ex)
            {
                // Exceptions are rethrown through GetAccurateException.
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Wrapper method to call velriRen GetManagedWorkstations method
        /// </summary>
        /// <param name="managementSolutionName">Specifies the management solution name.</param>
        /// <param name="groupId">Specifies the group id.</param>
        /// <returns>Returns a collection of managed workstations</returns>
        public async Task<List<ManagedMachineData>> GetManagedWorkstationsAsync(string managementSolutionName, string groupId)
        {
            // Argument checks and service failures both pass through GetAccurateException.
            try
            {
                // check the required parameters.
                if (string.IsNullOrEmpty(managementSolutionName) || string.IsNullOrEmpty(groupId))
                {
                    // The group id and the name are both required.
                    throw new ArgumentException("Please enter all required parameters");
                }

                // check the url.
                this.setUrlIfNeeded();

                // using a clean operation scope.
                using (var scope = new FlowingOperationContextScope(this.managedDeviceApi.InnerChannel))
                {
                    // The headers are set per request inside the flowing scope.
                    var requestMessage = new HttpRequestMessageProperty();
                    requestMessage.Headers.Add("Cookie", "cw-app-id=" + this._cookie);
                    requestMessage.Headers.Add("clientId", this._clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessage;

                    this.managedDeviceApi.InnerChannel.OperationTimeout = this._operationTimeout;

                    // A null or empty result becomes an empty list, so callers never receive null.
                    var managedWorkstations = await
                        this.managedDeviceApi.GetManagedWorkstationsAsync(this.credentials, managementSolutionName, groupId).ContinueOnScope(scope);

                    // return the expected managed workstations from velriRen.
                    return managedWorkstations.Body.GetManagedWorkstationsResult == null || managedWorkstations.Body.GetManagedWorkstationsResult.Count <= 0 ?
                        new List<ManagedMachineData>() : managedWorkstations.Body.GetManagedWorkstationsResult.Select(r => this.mappingHelper.GetLocalManagedMachineData(r)).ToList();
                }
            }
            catch (Exception ex)
            {
                // Exceptions are rethrown through GetAccurateException.
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Wrapper method to call velriRen UpdateManagedServers method
        /// </summary>
        /// <param name="managementSolutionName">Specifies the management solution name.</param>
        /// <param name="managedServersData">Specifies a collection of all the Managed Servers data.</param>
        /// <returns>Returns a collection of Managed Servers data</returns>
        public async Task<List<ManagedServersData>> UpdateManagedServersAsync(string managementSolutionName, List<ManagedServersData> managedServersData)
        {
            // Argument checks and service failures both pass through GetAccurateException.
            try
            {
                // check the required parameters.
                if (string.IsNullOrEmpty(managementSolutionName) || managedServersData == null)
                {
                    // A null list is rejected, but an empty list is still sent to the service.
                    throw new ArgumentException("Please enter all required parameters");
                }

                // check the url.
                this.setUrlIfNeeded();

                // using a clean operation scope.
                using (var scope = new FlowingOperationContextScope(this.managedDeviceApi.InnerChannel))
                {
                    // The headers are set per request inside the flowing scope.
                    var requestMessage = new HttpRequestMessageProperty();
                    requestMessage.Headers.Add("Cookie", "cw-app-id=" + this._cookie);
                    requestMessage.Headers.Add("clientId", this._clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessage;

                    this.managedDeviceApi.InnerChannel.OperationTimeout = this._operationTimeout;

                    // convert local ManagedServersData object.
                    var velriRenManagedServersData = new List<ManagedDeviceApiService.ManagedServersData>();

                    // check if the local ManagedServersData object list is populated.
                    if (managedServersData != null && managedServersData.Count > 0)
                    {
                        // Items are mapped in input order into new service objects.
                        foreach (var item in managedServersData)
                        {
                            // Add the converted ManagedServersData object.
                            velriRenManagedServersData.Add(this.mappingHelper.GetApiManagedServersData(item, new ManagedDeviceApiService.ManagedServersData()));
                        }
                    }

                    // The response items are mapped back to local objects. A null or empty
                    // response yields an empty list.
                    var response = await
                        this.managedDeviceApi.UpdateManagedServersAsync(this.credentials, managementSolutionName, velriRenManagedServersData).ContinueOnScope(scope);

                    return response.Body.UpdateManagedServersResult == null || response.Body.UpdateManagedServersResult.Count <= 0 ?
                        new List<ManagedServersData>() : response.Body.UpdateManagedServersResult.Select(r => this.mappingHelper.GetLocalManagedServersData(r)).ToList();
                }
            }
            catch (Exception ex)
            {
                // Exceptions are rethrown through GetAccurateException.
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Wrapper method to call velriRen UpdateManagedWorkstations method
        /// </summary>
        /// <param name="managementSolutionName">Specifies the management solution name.</param>
        /// <param name="managedWorkstationsData">Specifies a collection of all the Managed Workstations data.</param>
        /// <returns>Returns a collection of Managed Workstations data</returns>
        public async Task<List<ManagedWorkstationsData>> UpdateManagedWorkstationsAsync(string managementSolutionName, List<ManagedWorkstationsData> managedWorkstationsData)
        {
            // Argument checks and service failures both pass through GetAccurateException.
            try
            {
                // check the required parameters.
                if (string.IsNullOrEmpty(managementSolutionName) || managedWorkstationsData == null)
                {
                    // A null list is rejected, but an empty list is still sent to the service.
                    throw new ArgumentException("Please enter all required parameters");
                }

                // check the url.
                this.setUrlIfNeeded();

                // using a clean operation scope.
                using (var scope = new FlowingOperationContextScope(this.managedDeviceApi.InnerChannel))
                {
                    // The headers are set per request inside the flowing scope.
                    var requestMessage = new HttpRequestMessageProperty();
                    requestMessage.Headers.Add("Cookie", "cw-app-id=" + this._cookie);
                    requestMessage.Headers.Add("clientId", this._clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessage;

                    this.managedDeviceApi.InnerChannel.OperationTimeout = this._operationTimeout;

                    // convert local ManagedWorkstationsData object.
                    var velriRenmanagedWorkstationsData = new List<ManagedDeviceApiService.ManagedWorkstationsData>();

                    // check if the local ManagedWorkstationsData object list is populated.
                    if (managedWorkstationsData != null && managedWorkstationsData.Count > 0)
                    {
                        // Items are mapped in input order into new service objects.
                        foreach (var item in managedWorkstationsData)
                        {
                            // Add the converted ManagedWorkstationsData object.
                            velriRenmanagedWorkstationsData.Add(this.mappingHelper.GetApiManagedWorkstationsData(item, new ManagedDeviceApiService.ManagedWorkstationsData()));
                        }
                    }

                    // A null or empty response yields an empty list rather than null.
                    var response = await
                        this.managedDeviceApi.UpdateManagedWorkstationsAsync(this.credentials, managementSolutionName, velriRenmanagedWorkstationsData).ContinueOnScope(scope);

                    return response.Body.UpdateManagedWorkstationsResult == null || response.Body.UpdateManagedWorkstationsResult.Count <= 0 ?
                        new List<ManagedWorkstationsData>() : response.Body.UpdateManagedWorkstationsResult.Select(r => this.mappingHelper.GetLocalManagedWorkstationsData(r)).ToList();
                }
            }
            catch (Exception ex)
            {
                // Exceptions are rethrown through GetAccurateException.
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Wrapper method to call velriRen UpdateSpamStatsDomains method
        /// </summary>
        /// <param name="managementSolutionName">Specifies the management solution name.</param>
        /// <param name="spamStatsDomainData">Specifies a collection of SPAM Stat Domains</param>
        /// <returns>Returns a collection of SPAM Stat Domains</returns>
        public async Task<List<SpamStatsDomainData>> UpdateSpamStatsDomainsAsync(string managementSolutionName, List<SpamStatsDomainData> spamStatsDomainData)
        {
            // Argument checks and service failures both pass through GetAccurateException.
            try
            {
                // check the required parameters.
                if (string.IsNullOrEmpty(managementSolutionName) || spamStatsDomainData == null)
                {
                    // A null list is rejected, but an empty list is still sent to the service.
                    throw new ArgumentException("Please enter all required parameters");
                }

                // check the url.
                this.setUrlIfNeeded();

                // using a clean operation scope.
                using (var scope = new FlowingOperationContextScope(this.managedDeviceApi.InnerChannel))
                {
                    // The headers are set per request inside the flowing scope.
                    var requestMessage = new HttpRequestMessageProperty();
                    requestMessage.Headers.Add("Cookie", "cw-app-id=" + this._cookie);
                    requestMessage.Headers.Add("clientId", this._clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessage;

                    this.managedDeviceApi.InnerChannel.OperationTimeout = this._operationTimeout;

                    // convert local SpamStatsDomainData object.
                    var velriRenSpamStatsDomainData = new List<ManagedDeviceApiService.SpamStatsDomainData>();

                    // check if the local SpamStatsDomainData object list is populated.
                    if (spamStatsDomainData != null && spamStatsDomainData.Count > 0)
                    {
                        // Items are mapped in input order into new service objects.
                        foreach (var item in spamStatsDomainData)
                        {
                            // Add the converted SpamStatsDomainData object.
                            velriRenSpamStatsDomainData.Add(this.mappingHelper.GetApiSpamStatsDomainData(item, new ManagedDeviceApiService.SpamStatsDomainData()));
                        }
                    }

                    // A null or empty response yields an empty list rather than null.
                    var response = await
                        this.managedDeviceApi.UpdateSpamStatsDomainsAsync(this.credentials, managementSolutionName, velriRenSpamStatsDomainData).ContinueOnScope(scope);

                    return response.Body.UpdateSpamStatsDomainsResult == null || response.Body.UpdateSpamStatsDomainsResult.Count <= 0 ?
                        new List<SpamStatsDomainData>() : response.Body.UpdateSpamStatsDomainsResult.Select(r => this.mappingHelper.GetLocalSpamStatsDomainData(r)).ToList();
                }
            }
            catch (Exception ex)
            {
                // Exceptions are rethrown through GetAccurateException.
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Wrapper method to call velriRen UpdateManagementSummaryReports method
        /// </summary>
        /// <param name="managementSolutionName">Specifies the management solution name.</param>
        /// <param name="managementSummaryReport">Specifies a collection of Management Summary Data</param>
        /// <returns>Returns a collection of Management Summary Data</returns>
        public async Task<List<ManagementSummaryReport>> UpdateManagementSummaryReportsAsync(string managementSolutionName, List<ManagementSummaryReport> managementSummaryReport)
        {
            // Argument checks and service failures both pass through GetAccurateException.
            try
            {
                // check the required parameters.
                if (string.IsNullOrEmpty(managementSolutionName) || managementSummaryReport == null)
                {
                    // A null list is rejected, but an empty list is still sent to the service.
                    throw new ArgumentException("Please enter all required parameters");
                }

                // check the url.
                this.setUrlIfNeeded();

                // using a clean operation scope.
                using (var scope = new FlowingOperationContextScope(this.managedDeviceApi.InnerChannel))
                {
                    // The headers are set per request inside the flowing scope.
                    var requestMessage = new HttpRequestMessageProperty();
                    requestMessage.Headers.Add("Cookie", "cw-app-id=" + this._cookie);
                    requestMessage.Headers.Add("clientId", this._clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessage;

                    this.managedDeviceApi.InnerChannel.OperationTimeout = this._operationTimeout;

                    // convert local ManagementSummaryReport object.
                    var velriRenManagementSummaryReport = new List<ManagedDeviceApiService.ManagementSummaryReport>();

                    // check if the local ManagementSummaryReport object list is populated.
                    if (managementSummaryReport != null && managementSummaryReport.Count > 0)
                    {
                        // Items are mapped in input order into new service objects.
                        foreach (var item in managementSummaryReport)
                        {
                            // Add the converted ManagementSummaryReport object.
                            velriRenManagementSummaryReport.Add(this.mappingHelper.GetApiManagementSummaryReport(item, new ManagedDeviceApiService.ManagementSummaryReport()));
                        }
                    }

                    // A null or empty response yields an empty list rather than null.
                    var response = await
                        this.managedDeviceApi.UpdateManagementSummaryReportsAsync(this.credentials, managementSolutionName, velriRenManagementSummaryReport).ContinueOnScope(scope);

                    return response.Body.UpdateManagementSummaryReportsResult == null || response.Body.UpdateManagementSummaryReportsResult.Count <= 0 ?
                        new List<ManagementSummaryReport>() : response.Body.UpdateManagementSummaryReportsResult.Select(r => this.mappingHelper.GetLocalManagementSummaryReport(r)).ToList();
                }
            }
            catch (Exception ex)
            {
                // Exceptions are rethrown through GetAccurateException.
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Wrapper method to call velriRen UpdateManagedDevices method
        /// </summary>
        /// <param name="managementSolutionName">Specifies the management solution name.</param>
        /// <param name="managedDevices">Specifies a collection of managed devices objects.</param>
        /// <returns>Returns the result string from velriRen</returns>
        public string UpdateManagedDevices(string managementSolutionName, List<ManagedDevice> managedDevices)
        {
            // This is the blocking form of UpdateManagedDevicesAsync, with the same checks and
            // headers.
            try
            {
                // check the required parameters.
                if (string.IsNullOrEmpty(managementSolutionName) || managedDevices == null)
                {
                    // A null list is rejected, but an empty list is still sent to the service.
                    throw new ArgumentException("Please enter all required parameters");
                }

                // check the url.
                this.setUrlIfNeeded();

                // using a clean operation scope.
                using (new OperationContextScope(managedDeviceApi.InnerChannel))
                {
                    // A plain OperationContextScope is enough here because the call runs to
                    // completion on the thread that opened the scope.
                    var requestMessage = new HttpRequestMessageProperty();
                    requestMessage.Headers.Add("Cookie", "cw-app-id=" + this._cookie);
                    requestMessage.Headers.Add("clientId", this._clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessage;

                    // The property returns the same backing field that the async methods read
                    // directly.
                    this.managedDeviceApi.InnerChannel.OperationTimeout = this.OperationTimeout;

                    // convert local managed devices object.
                    var velriRenManagedDevice = new List<ManagedDeviceApiService.ManagedDevice>();

                    // check if the local managed devices list is populated.
                    if (managedDevices != null && managedDevices.Count > 0)
                    {
                        // Items are mapped in input order into new service objects.
                        foreach (var item in managedDevices)
                        {
                            // Add the converted managed devices object.
                            velriRenManagedDevice.Add(this.mappingHelper.GetApiManagedDevice(item, new ManagedDeviceApiService.ManagedDevice()));
                        }
                    }

                    // The blocking proxy returns the result string directly, with no Body wrapper.
                    return managedDeviceApi.UpdateManagedDevices(this.credentials, managementSolutionName, velriRenManagedDevice);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are rethrown through GetAccurateException.
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Wrapper method to call velriRen UpdateManagementSolution method
        /// </summary>
        /// <param name="managementSolution">Specifies the CommandCode for the ManagementSolution object.</param>
        /// <returns>Returns the result value from velriRen</returns>
        public int UpdateManagementSolution(ManagementSolution managementSolution)
        {
            // This is the blocking form of UpdateManagementSolutionAsync.
            try
            {
                // Ensure Required parameters are not null
                if (managementSolution == null)
                {
                    // Only a null object is rejected here.
                    throw new ArgumentException("Please enter all required parameters");
                }

                // check the url.
                this.setUrlIfNeeded();

                // using a clean operation scope.
                using (new OperationContextScope(this.managedDeviceApi.InnerChannel))
                {
                    // The headers apply only to messages sent while this scope is open.
                    var requestMessage = new HttpRequestMessageProperty();
                    requestMessage.Headers.Add("Cookie", "cw-app-id=" + this._cookie);
                    requestMessage.Headers.Add("clientId", this._clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessage;

                    // The timeout is written to the shared channel before the call is made.
                    this.managedDeviceApi.InnerChannel.OperationTimeout = this.OperationTimeout;

                    // this will map the local Management Solution object to the api Management Solution object.
                    var velriRenManagementSolution = this.mappingHelper.GetApiManagementSolution(managementSolution, new ManagedDeviceApiService.ManagementSolution());

                    // The blocking proxy returns the result directly, so no cast is applied,
                    // unlike the async form.
                    return managedDeviceApi.UpdateManagementSolution(this.credentials, velriRenManagementSolution);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are rethrown through GetAccurateException.
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Wrapper method to call velriRen GetManagementItSetupsName method
        /// </summary> 
        /// <param name="managementSolutionName">Specifies the management solution name.</param>
        /// <returns>Returns the management it setups name</returns>
        public string GetManagementItSetupsName(string managementSolutionName)
        {
            // This is the blocking form of GetManagementItSetupsNameAsync.
            try
            {
                // check the required parameter.
                if (string.IsNullOrEmpty(managementSolutionName))
                {
                    // A null or empty name is rejected before any uri lookup is made.
                    throw new ArgumentException("Please enter all required parameters");
                }

                // check the url.
                this.setUrlIfNeeded();

                // using a clean operation scope.
                using (new OperationContextScope(managedDeviceApi.InnerChannel))
                {
                    // The headers are set for this request inside a thread-bound scope.
                    var requestMessage = new HttpRequestMessageProperty();
                    requestMessage.Headers.Add("Cookie", "cw-app-id=" + this._cookie);
                    requestMessage.Headers.Add("clientId", this._clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessage;

                    // The timeout is copied to the channel for this call.
                    this.managedDeviceApi.InnerChannel.OperationTimeout = this.OperationTimeout;

                    // The result string is returned exactly as the service sends it.
                    return managedDeviceApi.GetManagementItSetupsName(this.credentials, managementSolutionName);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are rethrown through GetAccurateException.
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Wrapper method to call velriRen GetManagedGroup method
        /// </summary>
        /// <param name="managementSolutionName">Specifies the management solution name.</param>
        /// <param name="managementItSetupName">Specifies the management it setup name.</param>
        /// <returns>Returns a collection of Managed Groups</returns>
        public List<ManagedGroup> GetManagedGroup(string managementSolutionName, string managementItSetupName)
        {
            // This is the blocking form of GetManagedGroupAsync.
            try
            {
                // check required parameters.
                if (string.IsNullOrEmpty(managementSolutionName) || string.IsNullOrEmpty(managementItSetupName))
                {
                    // Both names are required, and an empty string counts as missing.
                    throw new ArgumentException("Please enter all required parameters");
                }

                // check the url.
                this.setUrlIfNeeded();

                // using a clean operation scope.
                using (new OperationContextScope(managedDeviceApi.InnerChannel))
                {
                    // The headers are set for this request inside a thread-bound scope.
                    var requestMessage = new HttpRequestMessageProperty();
                    requestMessage.Headers.Add("Cookie", "cw-app-id=" + this._cookie);
                    requestMessage.Headers.Add("clientId", this._clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessage;

                    // The timeout is copied to the channel for this call.
                    this.managedDeviceApi.InnerChannel.OperationTimeout = this.OperationTimeout;

                    // The blocking proxy returns the collection directly. Null or empty becomes an
                    // empty list below.
                    var managedGroup = this.managedDeviceApi.GetManagedGroup(this.credentials, managementSolutionName, managementItSetupName);

                    // return the expected Managed Groups from velriRen.
                    return managedGroup == null || managedGroup.Count <= 0 ?
                        new List<ManagedGroup>() : managedGroup.Select(r => this.mappingHelper.GetLocalManagedGroup(r)).ToList();
                }
            }
            catch (Exception ex)
            {
                // Exceptions are rethrown through GetAccurateException.
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Wrapper method to call velriRen GetManagedServers method
        /// </summary>
        /// <param name="managementSolutionName">Specifies the management solution name.</param>
        /// <param name="groupId">Specifies the group id.</param>
        /// <returns>Returns a collection of managed servers</returns>
        public List<ManagedMachineData> GetManagedServers(string managementSolutionName, string groupId)
        {
            // This is the blocking form of GetManagedServersAsync.
            try
            {
                // check the required parameters.
                if (string.IsNullOrEmpty(managementSolutionName) || string.IsNullOrEmpty(groupId))
                {
                    // The name and the group id are both required.
                    throw new ArgumentException("Please enter all required parameters");
                }

                // check the url.
                this.setUrlIfNeeded();

                // using a clean operation scope.
                using (new OperationContextScope(managedDeviceApi.InnerChannel))
                {
                    // The headers are set for this request inside a thread-bound scope.
                    var requestMessage = new HttpRequestMessageProperty();
                    requestMessage.Headers.Add("Cookie", "cw-app-id=" + this._cookie);
                    requestMessage.Headers.Add("clientId", this._clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessage;

                    // The timeout is written to the channel immediately before the request.
                    this.managedDeviceApi.InnerChannel.OperationTimeout = this.OperationTimeout;
                    // A null or empty result becomes an empty list rather than null.
                    var managedServers = this.managedDeviceApi.GetManagedServers(this.credentials, managementSolutionName, groupId);

                    // return the expected Managed servers from velriRen.
                    return managedServers == null || managedServers.Count <= 0 ? new List<ManagedMachineData>() : managedServers.Select(r => this.mappingHelper.GetLocalManagedMachineData(r)).ToList();
                }
            }
            catch (Exception ex)
            {
                // Exceptions are rethrown through GetAccurateException.
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Wrapper method to call velriRen GetManagedWorkstations method
        /// </summary>
        /// <param name="managementSolutionName">Specifies the management solution name.</param>
        /// <param name="groupId">Specifies the group id.</param>
        /// <returns>Returns a collection of managed workstations</returns>
        public List<ManagedMachineData> GetManagedWorkstations(string managementSolutionName, string groupId)
        {
            // This is the blocking form of GetManagedWorkstationsAsync.
            try
            {
                // check the required parameters.
                if (string.IsNullOrEmpty(managementSolutionName) || string.IsNullOrEmpty(groupId))
                {
                    // The name and the group id are both required.
                    throw new ArgumentException("Please enter all required parameters");
                }

                // check the url.
                this.setUrlIfNeeded();

                // using a clean operation scope.
                using (new OperationContextScope(this.managedDeviceApi.InnerChannel))
                {
                    // The headers are set for this request inside a thread-bound scope.
                    var requestMessage = new HttpRequestMessageProperty();
                    requestMessage.Headers.Add("Cookie", "cw-app-id=" + this._cookie);
                    requestMessage.Headers.Add("clientId", this._clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessage;

                    // The timeout is written to the channel immediately before the request.
                    this.managedDeviceApi.InnerChannel.OperationTimeout = this.OperationTimeout;
                    // A null or empty result becomes an empty list rather than null.
                    var managedWorkstations = this.managedDeviceApi.GetManagedWorkstations(this.credentials, managementSolutionName, groupId);

                    // return the expected managed workstations from velriRen.
                    return managedWorkstations == null || managedWorkstations.Count <= 0 ?
                        new List<ManagedMachineData>() : managedWorkstations.Select(r => this.mappingHelper.GetLocalManagedMachineData(r)).ToList();
                }
            }
            catch (Exception ex)
            {
                // Exceptions are rethrown through GetAccurateException.
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Wrapper method to call velriRen UpdateManagedServers method
        /// </summary>
        /// <param name="managementSolutionName">Specifies the management solution name.</param>
        /// <param name="managedServersData">Specifies a collection of all the Managed Servers data.</param>
        /// <returns>Returns a collection of Managed Servers data</returns>
        public List<ManagedServersData> UpdateManagedServers(string managementSolutionName, List<ManagedServersData> managedServersData)
        {
            // This is the blocking form of UpdateManagedServersAsync.
            try
            {
                // check the required parameters.
                if (string.IsNullOrEmpty(managementSolutionName) || managedServersData == null)
                {
                    // A null list is rejected, but an empty list is still sent to the service.
                    throw new ArgumentException("Please enter all required parameters");
                }

                // check the url.
                this.setUrlIfNeeded();

                // using a clean operation scope.
                using (new OperationContextScope(this.managedDeviceApi.InnerChannel))
                {
                    // The headers are set for this request inside a thread-bound scope.
                    var requestMessage = new HttpRequestMessageProperty();
                    requestMessage.Headers.Add("Cookie", "cw-app-id=" + this._cookie);
                    requestMessage.Headers.Add("clientId", this._clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessage;

                    // The timeout is copied to the channel for this call.
                    this.managedDeviceApi.InnerChannel.OperationTimeout = this.OperationTimeout;

                    // convert local ManagedServersData object.
                    var velriRenManagedServersData = new List<ManagedDeviceApiService.ManagedServersData>();

                    // check if the local ManagedServersData object list is populated.
                    if (managedServersData != null && managedServersData.Count > 0)
                    {
                        // Items are mapped in input order into new service objects.
                        foreach (var item in managedServersData)
                        {
                            // Add the converted ManagedServersData object.
                            velriRenManagedServersData.Add(this.mappingHelper.GetApiManagedServersData(item, new ManagedDeviceApiService.ManagedServersData()));
                        }
                    }

                    // A null or empty response yields an empty list rather than null.
                    var response = this.managedDeviceApi.UpdateManagedServers(this.credentials, managementSolutionName, velriRenManagedServersData);

                    // return the expected managed servers data from velriRen.
                    return response == null || response.Count <= 0 ? new List<ManagedServersData>() : response.Select(r => this.mappingHelper.GetLocalManagedServersData(r)).ToList();
                }
            }
            catch (Exception ex)
            {
                // Exceptions are rethrown through GetAccurateException.
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Wrapper method to call velriRen UpdateManagedWorkstations method
        /// </summary>
        /// <param name="managementSolutionName">Specifies the management solution name.</param>
        /// <param name="managedWorkstationsData">Specifies a collection of all the Managed Workstations data.</param>
        /// <returns>Returns a collection of Managed Workstations data</returns>
        public List<ManagedWorkstationsData> UpdateManagedWorkstations(string managementSolutionName, List<ManagedWorkstationsData> managedWorkstationsData)
        {
            // This is the blocking form of UpdateManagedWorkstationsAsync.
            try
            {
                // check the required parameters.
                if (string.IsNullOrEmpty(managementSolutionName) || managedWorkstationsData == null)
                {
                    // A null list is rejected, but an empty list is still sent to the service.
                    throw new ArgumentException("Please enter all required parameters");
                }

                // check the url.
                this.setUrlIfNeeded();

                // using a clean operation scope.
                using (new OperationContextScope(this.managedDeviceApi.InnerChannel))
                {
                    // The headers are set for this request inside a thread-bound scope.
                    var requestMessage = new HttpRequestMessageProperty();
                    requestMessage.Headers.Add("Cookie", "cw-app-id=" + this._cookie);
                    requestMessage.Headers.Add("clientId", this._clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessage;

                    // The timeout is copied to the channel for this call.
                    this.managedDeviceApi.InnerChannel.OperationTimeout = this.OperationTimeout;

                    // convert local ManagedWorkstationsData object.
                    var velriRenmanagedWorkstationsData = new List<ManagedDeviceApiService.ManagedWorkstationsData>();

                    // check if the local ManagedWorkstationsData object list is populated.
                    if (managedWorkstationsData != null && managedWorkstationsData.Count > 0)
                    {
                        // Items are mapped in input order into new service objects.
                        foreach (var item in managedWorkstationsData)
                        {
                            // Add the converted ManagedWorkstationsData object.
                            velriRenmanagedWorkstationsData.Add(this.mappingHelper.GetApiManagedWorkstationsData(item, new ManagedDeviceApiService.ManagedWorkstationsData()));
                        }
                    }

                    // A null or empty response yields an empty list rather than null.
                    var response = this.managedDeviceApi.UpdateManagedWorkstations(this.credentials, managementSolutionName, velriRenmanagedWorkstationsData);

                    // return the workstation data from velriRen.
                    return response == null || response.Count <= 0 ? new List<ManagedWorkstationsData>() : response.Select(r => this.mappingHelper.GetLocalManagedWorkstationsData(r)).ToList();
                }
            }
            catch (Exception ex)
            {
                // Exceptions are rethrown through GetAccurateException.
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Wrapper method to call velriRen UpdateSpamStatsDomains method
        /// </summary>
        /// <param name="managementSolutionName">Specifies the management solution name.</param>
        /// <param name="spamStatsDomainData">Specifies a collection of SPAM Stat Domains</param>
        /// <returns>Returns a collection of SPAM Stat Domains</returns>
        public List<SpamStatsDomainData> UpdateSpamStatsDomains(string managementSolutionName, List<SpamStatsDomainData> spamStatsDomainData)
        {
            // This is the blocking form of UpdateSpamStatsDomainsAsync.
            try
            {
                // check the required parameters.
                if (string.IsNullOrEmpty(managementSolutionName) || spamStatsDomainData == null)
                {
                    // A null list is rejected, but an empty list is still sent to the service.
                    throw new ArgumentException("Please enter all required parameters");
                }

                // check the url.
                this.setUrlIfNeeded();

                // using a clean operation scope.
                using (new OperationContextScope(managedDeviceApi.InnerChannel))
                {
                    // The headers are set for this request inside a thread-bound scope.
                    var requestMessage = new HttpRequestMessageProperty();
                    requestMessage.Headers.Add("Cookie", "cw-app-id=" + this._cookie);
                    requestMessage.Headers.Add("clientId", this._clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessage;

                    // The timeout is copied to the channel for this call.
                    this.managedDeviceApi.InnerChannel.OperationTimeout = this.OperationTimeout;

                    // convert local SpamStatsDomainData object.
                    var velriRenSpamStatsDomainData = new List<ManagedDeviceApiService.SpamStatsDomainData>();

                    // check if the local SpamStatsDomainData object list is populated.
                    if (spamStatsDomainData != null && spamStatsDomainData.Count > 0)
                    {
                        // Items are mapped in input order into new service objects.
                        foreach (var item in spamStatsDomainData)
                        {
                            // Add the converted SpamStatsDomainData object.
                            velriRenSpamStatsDomainData.Add(this.mappingHelper.GetApiSpamStatsDomainData(item, new ManagedDeviceApiService.SpamStatsDomainData()));
                        }
                    }

                    // A null or empty response yields an empty list rather than null.
                    var response = this.managedDeviceApi.UpdateSpamStatsDomains(this.credentials, managementSolutionName, velriRenSpamStatsDomainData);

                    // return SpamStatsDomainData from velriRen.
                    return response == null || response.Count <= 0 ?
                        new List<SpamStatsDomainData>() : response.Select(r => this.mappingHelper.GetLocalSpamStatsDomainData(r)).ToList();
                }
            }
            catch (Exception ex)
            {
                // Exceptions are rethrown through GetAccurateException.
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Wrapper method to call velriRen UpdateManagementSummaryReports method
        /// </summary>
        /// <param name="managementSolutionName">Specifies the management solution name.</param>
        /// <param name="managementSummaryReport">Specifies a collection of Management Summary Data</param>
        /// <returns>Returns a collection of Management Summary Data</returns>
        public List<ManagementSummaryReport> UpdateManagementSummaryReports(string managementSolutionName, List<ManagementSummaryReport> managementSummaryReport)
        {
            // This is the blocking form of UpdateManagementSummaryReportsAsync.
            try
            {
                // check the required parameters.
                if (string.IsNullOrEmpty(managementSolutionName) || managementSummaryReport == null)
                {
                    // A null list is rejected, but an empty list is still sent to the service.
                    throw new ArgumentException("Please enter all required parameters");
                }

                // check the url.
                this.setUrlIfNeeded();

                // using a clean operation scope.
                using (new OperationContextScope(managedDeviceApi.InnerChannel))
                {
                    // The headers are set for this request inside a thread-bound scope.
                    var requestMessage = new HttpRequestMessageProperty();
                    requestMessage.Headers.Add("Cookie", "cw-app-id=" + this._cookie);
                    requestMessage.Headers.Add("clientId", this._clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessage;

                    // The timeout is copied to the channel for this call.
                    this.managedDeviceApi.InnerChannel.OperationTimeout = this.OperationTimeout;

                    // convert local ManagementSummaryReport object.
                    var velriRenManagementSummaryReport = new List<ManagedDeviceApiService.ManagementSummaryReport>();

                    // check if the local ManagementSummaryReport object list is populated.
                    if (managementSummaryReport != null && managementSummaryReport.Count > 0)
                    {
                        // Items are mapped in input order into new service objects.
                        foreach (var item in managementSummaryReport)
                        {
                            // Add the converted ManagementSummaryReport object.
                            velriRenManagementSummaryReport.Add(this.mappingHelper.GetApiManagementSummaryReport(item, new ManagedDeviceApiService.ManagementSummaryReport()));
                        }
                    }

                    // A null or empty response yields an empty list rather than null.
                    var response = this.managedDeviceApi.UpdateManagementSummaryReports(this.credentials, managementSolutionName, velriRenManagementSummaryReport);

                    // return ManagementSummaryReport from velriRen.
                    return response == null || response.Count <= 0 ? new List<ManagementSummaryReport>() : response.Select(r => this.mappingHelper.GetLocalManagementSummaryReport(r)).ToList();
                }
            }
            catch (Exception ex)
            {
                // Exceptions are rethrown through GetAccurateException.
                throw GetAccurateException(ex);
            }
        }

        #endregion
    }
}
