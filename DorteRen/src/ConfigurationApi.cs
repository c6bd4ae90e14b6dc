/*
 * Wraps a generated SOAP client for a configuration web service and exposes async and blocking
 * methods that get, find, count, add or update and delete configurations, configuration types,
 * type questions and possible responses. Each public method follows the same path: check its
 * argument, make sure the endpoint URI and the shared client exist, open an operation context on
 * the client channel, attach Cookie and clientId HTTP headers plus the current timeout, call the
 * service with the stored credentials, and map the reply into local types through MappingHelper.
 * The URI and client are built lazily on the first call, or early when MaxReceivedMessageSize is
 * set, and every later call reuses them. Any exception raised inside a method, its own argument
 * checks included, is passed to GetAccurateException and the value that returns is thrown instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection.Emit;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading.Tasks;
using System.Xml.Schema;

namespace DorteRen
{
    /// <summary>
    /// One instance holds a single client, URI and credential set for its whole life, and every
    /// method shares them, so a change to the timeout or message size affects all later requests
    /// made through this object.
    /// </summary>
    public class ConfigurationApi : VelriRenApiBase
    {
        /// <summary>
        /// Null until the first service call or until MaxReceivedMessageSize is set; after that it
        /// is replaced only by resetSoapClient and otherwise reused by every method.
        /// </summary>
        private ConfigurationApiService.ConfigurationApiSoapClient configurationApi;
        /// <summary>
        /// Built once in the constructor and passed as the first argument of every service
        /// operation; it carries the company id and integrator login but not the site.
        /// </summary>
        private readonly ConfigurationApiService.ApiCredentials credentials;
        /// <summary>
        /// Assigned only by setUri and read each time a client is created, so it stays fixed once
        /// it has been built.
        /// </summary>
        private Uri uri;
        private readonly string _company;
        private readonly string _site;
        private readonly string _cookie;
        private readonly string _clientId;
        /// <summary>
        /// Once setUri succeeds this becomes true and is never reset, so the codebase lookup and
        /// URI construction happen at most once per instance.
        /// </summary>
        private bool _wasUriSet;
        /// <summary>
        /// Cached result of GetCodeBase; setUri fetches it only while this is null or empty.
        /// </summary>
        private string _codebase;

        /// <summary>
        /// Converts between the service's types and the local Configuration, ConfigurationType and
        /// find-result types in both directions.
        /// </summary>
        readonly MappingHelper mappingHelper;

        /// <summary>
        /// Starts at int.MaxValue (2147483647) and is copied onto the binding whenever a client is
        /// created.
        /// </summary>
        private long _maxReceivedMessageSize;
        /// <summary>
        /// Defaults to one minute; unlike the message size, changing it does not rebuild the
        /// client, because each call writes it onto the channel just before sending.
        /// </summary>
        private TimeSpan _operationTimeout;

        public TimeSpan OperationTimeout
        {
            get { return _operationTimeout; }
            set { _operationTimeout = value; }
        }

        /// <summary>
        /// The limit lives on the binding, which is fixed when a client is created, so the setter
        /// has to build a new client for the value to take effect.
        /// </summary>
        public long MaxReceivedMessageSize
        {
            get
            {
                return _maxReceivedMessageSize;
            }
            set
            {
                _maxReceivedMessageSize = value;
                // Rebuilding here means a limit set after earlier requests still applies, since
                // setUrlIfNeeded only creates a client when none exists; it also resolves the URI
                // now if no call has done so yet.
                resetSoapClient(value);
            }
        }

        /// <summary>
        /// Throws ArgumentException unless site, company, integrator user name, password and cookie
        /// are all non-empty; clientId is not checked. No URI or client is created here, so nothing
        /// touches the service until the first call.
        /// </summary>
        public ConfigurationApi(string site, string company, string integratorLoginUserName,
            string integratorLoginPassword, string cookie, string clientId)
        {
            if (string.IsNullOrEmpty(site) || string.IsNullOrEmpty(company) || string.IsNullOrEmpty(integratorLoginUserName) || 
                string.IsNullOrEmpty(integratorLoginPassword) || string.IsNullOrEmpty(cookie))
            {
                throw new ArgumentException("All fields are required");
            }
            mappingHelper = new MappingHelper();
            _maxReceivedMessageSize = int.MaxValue;
            _operationTimeout = TimeSpan.FromMinutes(1);
            _company = company;
            _site = RemoveProtocolIfPassed(site);
            _cookie = cookie;
            _clientId = clientId;
            _wasUriSet = false;
            // These credentials are sent with every operation; the cookie and client id travel
            // separately as HTTP headers on each request.
            credentials = new ConfigurationApiService.ApiCredentials
            {
                CompanyId = company,
                IntegratorLoginId = integratorLoginUserName,
                IntegratorPassword = integratorLoginPassword
            };
        }

        /// <summary>
        /// Reads each value from a Credentials object and forwards them to the main constructor, so
        /// the same emptiness checks apply; a null credentials argument fails on the first property
        /// read, before those checks run.
        /// </summary>
        public ConfigurationApi(Credentials credentials): this(credentials.Site, credentials.Company, credentials.IntegratorLoginUsername, credentials.IntegratorLoginPassword, credentials.Cookie, credentials.ClientID)
        {  
            
        }
        
        /// <summary>
        /// Always builds a new client with the given size on a fresh BasicHttpsBinding, whether or
        /// not one already exists.
        /// </summary>
        private void resetSoapClient(long maxReceive)
        {
            if (!_wasUriSet)
            {
                setUri();
            }
            // Only MaxReceivedMessageSize is set on the binding, so every other setting keeps its
            // BasicHttpsBinding default, and the https binding matches the https scheme that
            // setUri builds.
            configurationApi = new ConfigurationApiService.ConfigurationApiSoapClient(new BasicHttpsBinding() { MaxReceivedMessageSize = maxReceive },new EndpointAddress(uri));
        }

        /// <summary>
        /// Builds the endpoint from the stored site, the codebase and a fixed service path, then
        /// marks the URI as set.
        /// </summary>
        private void setUri()
        {
            if (string.IsNullOrEmpty(_codebase))
            {
                
                // GetCodeBase is given the stored site and the company; its result is kept in
                // _codebase and reused on any later setUri call.
                _codebase = GetCodeBase(_site, _company);
            }
            // The codebase is joined straight onto the fixed path with no separator, so a codebase
            // value C gives a path of the form /Capis/2.0/ConfigurationApi.asmx; a non-empty
            // codebase therefore needs its own trailing slash to form a separate segment.
            uri = new Uri("https://" + _site + "/" + _codebase + "apis/2.0/ConfigurationApi.asmx");
            // Set only after the Uri constructor succeeds, so if building the address throws, the
            // flag stays false and the next call tries again.
            _wasUriSet = true;
        }

        /// <summary>
        /// Every service method calls this first; it creates the URI and the client only when they
        /// are missing, so the first call pays for the codebase lookup and later calls reuse both.
        /// </summary>
        private void setUrlIfNeeded()
        {
            if (!_wasUriSet)
            {
                setUri();
            }
            // When MaxReceivedMessageSize was set before any call, the client already exists and
            // this branch is skipped, which keeps the custom limit.
            if (configurationApi == null)
            {
                configurationApi = new ConfigurationApiService.ConfigurationApiSoapClient(new BasicHttpsBinding() { MaxReceivedMessageSize = _maxReceivedMessageSize },new EndpointAddress(uri));
            }

        }

        /// <summary>
        /// Fetches one configuration by id and returns it mapped into the local Configuration type.
        /// </summary>
        public async Task<Configuration> GetConfigurationAsync(
           int id)
        {
            try
            {
                // Only negative ids are rejected, so 0 passes through to the service; because this
                // throw is inside the try, the ArgumentException also goes through
                // GetAccurateException.
                if (id < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                // OperationContextScope is bound to the thread that creates it, and an await may
                // resume elsewhere, so every async method uses FlowingOperationContextScope
                // instead, paired with ContinueOnScope on the awaited service call.
                using (var scope = new FlowingOperationContextScope(configurationApi.InnerChannel))
                {
                    var prop = new HttpRequestMessageProperty();
                    // The cookie goes out as cw-app-id=<cookie> and the client id as its own
                    // clientId header, both carried by an HttpRequestMessageProperty on
                    // OperationContext.Current, which the scope above has just made current, so
                    // they apply only to requests inside this scope.
                    prop.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    prop.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = prop;
                    // The timeout is written onto the shared channel on every call, so a new
                    // OperationTimeout value takes effect on the next request without rebuilding
                    // the client.
                    configurationApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // The async operation returns a response wrapper, so the payload is read from
                    // result.Body, whereas the blocking methods receive it directly.
                    var result = await configurationApi.GetConfigurationAsync(credentials, id).ContinueOnScope(scope);
                    return mappingHelper.GetLocalConfiguration(result.Body.GetConfigurationResult);
                }
                
            }

            catch (Exception ex)
            {
                // Whatever GetAccurateException returns is thrown, so callers see that exception
                // rather than ex itself.
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Passes the conditions and orderBy strings to the service unchanged, together with
        /// optional paging and an open filter; a null limit, skip or isOpen is sent as null.
        /// </summary>
        public async Task<List<ConfigurationFindResult>> FindConfigurationsAsync(
           string conditions,
           string orderBy,
           int? limit,
           int? skip,
           bool? isOpen,
           List<string> returnFields)
        {
            try
            {
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(configurationApi.InnerChannel))
                {
                    var prop = new HttpRequestMessageProperty();
                    prop.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    prop.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = prop;
                    configurationApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // returnFields is copied into the service's string array one item at a time;
                    // null or empty input sends an empty array rather than null.
                    var fields = new ConfigurationApiService.ArrayOfString();
                    if (returnFields != null && returnFields.Count > 0)
                    {
                        foreach (var field in returnFields)
                        {
                            fields.Add(field);
                        }
                    }
                    var result = await configurationApi.FindConfigurationsAsync(credentials, conditions, orderBy, limit, skip, isOpen, fields).ContinueOnScope(scope);
                    // A null or empty reply becomes a new empty list, so callers never receive
                    // null from this method.
                    if (result.Body.FindConfigurationsResult == null || result.Body.FindConfigurationsResult.Count <= 0)
                    {
                        return new List<ConfigurationFindResult>();
                    }
                    // Each service result is mapped separately through MappingHelper into the
                    // local ConfigurationFindResult type, keeping the service's order.
                    return result.Body.FindConfigurationsResult.Select<ConfigurationApiService.ConfigurationFindResult, ConfigurationFindResult>((ConfigurationApiService.ConfigurationFindResult r) =>
                    {
                        return mappingHelper.GetLocalConfigurationFindResult(r);
                    }).ToList<ConfigurationFindResult>();
                }
            }

            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }

        }

        /// <summary>
        /// Returns the count of configurations that match the conditions and open filter, exactly
        /// as the service reports it, with no mapping step.
        /// </summary>
        public async Task<int> FindConfigurationCountAsync(
           string conditions,
           bool? isOpen)
        {
            try
            {
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(configurationApi.InnerChannel))
                {
                    var prop = new HttpRequestMessageProperty();
                    prop.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    prop.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = prop;
                    configurationApi.InnerChannel.OperationTimeout = _operationTimeout;
                    var result = await configurationApi.FindConfigurationCountAsync(credentials, conditions, isOpen).ContinueOnScope(scope);
                    return result.Body.FindConfigurationCountResult;
                }
            }

            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }

        }

        /// <summary>
        /// Sends a local configuration to the service and returns the service's reply mapped back,
        /// so the caller gets a new object built from what the service returned, not the one passed
        /// in.
        /// </summary>
        public async Task<Configuration> AddOrUpdateConfigurationAsync(
           Configuration configuration)
        {
            try
            {
                // Only null is rejected here; any other check on the configuration's contents is
                // left to the mapping and the service.
                if (configuration == null)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(configurationApi.InnerChannel))
                {
                    var prop = new HttpRequestMessageProperty();
                    prop.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    prop.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = prop;
                    configurationApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // MappingHelper copies the local object onto a fresh service-side
                    // Configuration, and that new object is what gets sent.
                    var config = mappingHelper.GetApiConfiguration(configuration, new ConfigurationApiService.Configuration());
                    var result = await configurationApi.AddOrUpdateConfigurationAsync(credentials, config).ContinueOnScope(scope);
                    return mappingHelper.GetLocalConfiguration(result.Body.AddOrUpdateConfigurationResult);
                }
            }

            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }

        }

        /// <summary>
        /// Deletes the configuration with the given id; the task completes with no value, and a
        /// service failure surfaces through GetAccurateException.
        /// </summary>
        public async Task DeleteConfigurationAsync(int id)
        {
            try
            {
                if (id < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(configurationApi.InnerChannel))
                {
                    var prop = new HttpRequestMessageProperty();
                    prop.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    prop.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = prop;
                    configurationApi.InnerChannel.OperationTimeout = _operationTimeout;
                    await configurationApi.DeleteConfigurationAsync(credentials, id).ContinueOnScope(scope);
                }
            }

            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }

        }

        /// <summary>
        /// Follows the same flow as FindConfigurationsAsync but has no open filter, and maps each
        /// reply item into ConfigurationTypeFindResult.
        /// </summary>
        public async Task<List<ConfigurationTypeFindResult>> FindConfigurationTypesAsync(
           string conditions,
           string orderBy,
           int? limit,
           int? skip,
           List<string> returnFields)
        {
            try
            {
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(configurationApi.InnerChannel))
                {
                    var prop = new HttpRequestMessageProperty();
                    prop.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    prop.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = prop;
                    configurationApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // Null or empty returnFields sends an empty array, as in the configuration
                    // search.
                    var fields = new ConfigurationApiService.ArrayOfString();
                    if (returnFields != null && returnFields.Count > 0)
                    {
                        foreach (var field in returnFields)
                        {
                            fields.Add(field);
                        }
                    }
                    var result = await configurationApi.FindConfigurationTypesAsync(credentials, conditions, orderBy, limit, skip, fields).ContinueOnScope(scope);
                    // A null or empty reply becomes an empty list rather than null.
                    if (result.Body.FindConfigurationTypesResult == null || result.Body.FindConfigurationTypesResult.Count <= 0)
                    {
                        return new List<ConfigurationTypeFindResult>();
                    }
                    return result.Body.FindConfigurationTypesResult.Select<ConfigurationApiService.ConfigurationTypeFindResult, ConfigurationTypeFindResult>((ConfigurationApiService.ConfigurationTypeFindResult r) =>
                    {
                        return mappingHelper.GetLocalConfigurationTypeFindResult(r);
                    }).ToList<ConfigurationTypeFindResult>();
                }
            }

            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }

        }

        /// <summary>
        /// Fetches one configuration type by id; as elsewhere, 0 is accepted and only negative ids
        /// are refused.
        /// </summary>
        public async Task<ConfigurationType> GetConfigurationTypeAsync(
           int id)
        {
            try
            {
                if (id < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(configurationApi.InnerChannel))
                {
                    var prop = new HttpRequestMessageProperty();
                    prop.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    prop.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = prop;
                    configurationApi.InnerChannel.OperationTimeout = _operationTimeout;
                    var result = await configurationApi.GetConfigurationTypeAsync(credentials, id).ContinueOnScope(scope);
                    return mappingHelper.GetLocalConfigurationType(result.Body.GetConfigurationTypeResult);
                }
            }

            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }

        }

        /// <summary>
        /// Maps the local type onto a new service ConfigurationType, sends it, and returns the
        /// service's reply mapped back into a local ConfigurationType.
        /// </summary>
        public async Task<ConfigurationType> AddOrUpdateConfigurationTypeAsync(
           ConfigurationType configurationType)
        {
            try
            {
                if (configurationType == null)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(configurationApi.InnerChannel))
                {
                    var prop = new HttpRequestMessageProperty();
                    prop.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    prop.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = prop;
                    configurationApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // The caller's object is only read; the request carries the freshly mapped
                    // service object.
                    var configType = mappingHelper.GetApiConfigurationType(configurationType,
                        new ConfigurationApiService.ConfigurationType());
                    var result = await configurationApi.AddOrUpdateConfigurationTypeAsync(credentials, configType).ContinueOnScope(scope);
                    return mappingHelper.GetLocalConfigurationType(result.Body.AddOrUpdateConfigurationTypeResult);
                }
            }

            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }

        }

        /// <summary>
        /// Deletes a configuration type by id and returns nothing; a negative id is refused before
        /// any URI or client work happens.
        /// </summary>
        public async Task DeleteConfigurationTypeAsync(int id)
        {
            try
            {
                if (id < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(configurationApi.InnerChannel))
                {
                    var prop = new HttpRequestMessageProperty();
                    prop.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    prop.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = prop;
                    configurationApi.InnerChannel.OperationTimeout = _operationTimeout;
                    await configurationApi.DeleteConfigurationTypeAsync(credentials, id).ContinueOnScope(scope);
                }
            }

            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }

        }

        /// <summary>
        /// Deletes a configuration type question by id, with the same negative-id check and header
        /// setup as the other deletes.
        /// </summary>
        public async Task DeleteConfigurationTypeQuestionAsync(int id)
        {
            try
            {
                if (id < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(configurationApi.InnerChannel))
                {
                    var prop = new HttpRequestMessageProperty();
                    prop.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    prop.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = prop;
                    configurationApi.InnerChannel.OperationTimeout = _operationTimeout;
                    await configurationApi.DeleteConfigurationTypeQuestionAsync(credentials, id).ContinueOnScope(scope);
                }
            }

            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }

        }

        /// <summary>
        /// Deletes a possible response by id, with the same negative-id check and header setup as
        /// the other deletes.
        /// </summary>
        public async Task DeletePossibleResponseAsync(int id)
        {
            try
            {
                if (id < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(configurationApi.InnerChannel))
                {
                    var prop = new HttpRequestMessageProperty();
                    prop.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    prop.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = prop;
                    configurationApi.InnerChannel.OperationTimeout = _operationTimeout;
                    await configurationApi.DeletePossibleResponseAsync(credentials, id).ContinueOnScope(scope);
                }
            }

            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }

        }

        /// <summary>
        /// Blocking counterpart of GetConfigurationAsync; it reads OperationTimeout through the
        /// property, which returns the same field the async methods read directly.
        /// </summary>
        public Configuration GetConfiguration(
            int id)
        {
            try
            {
                if (id < 0)
                {
                     throw new ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                // The plain OperationContextScope is enough here, because the blocking call
                // finishes on the same thread before the scope is disposed.
                using (OperationContextScope scope = new OperationContextScope(configurationApi.InnerChannel))
                {
                    var prop = new HttpRequestMessageProperty();
                    prop.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    prop.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = prop;
                    configurationApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // The blocking operation returns the Configuration payload itself, with no
                    // Body wrapper to unpack.
                    var result = configurationApi.GetConfiguration(credentials, id);
                    return mappingHelper.GetLocalConfiguration(result);
                }
            }

            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Blocking counterpart of FindConfigurationsAsync, taking the same arguments and returning
        /// the same empty-list-instead-of-null result.
        /// </summary>
        public List<ConfigurationFindResult> FindConfigurations(
            string conditions,
            string orderBy,
            int? limit,
            int? skip,
            bool? isOpen,
            List<string> returnFields)
        {
            try
            {
                setUrlIfNeeded();
                using (OperationContextScope scope = new OperationContextScope(configurationApi.InnerChannel))
                {
                    var prop = new HttpRequestMessageProperty();
                    prop.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    prop.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = prop;
                    configurationApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // Null or empty returnFields sends an empty array.
                    var fields = new ConfigurationApiService.ArrayOfString();
                    if (returnFields != null && returnFields.Count > 0)
                    {
                        foreach (var field in returnFields)
                        {
                            fields.Add(field);
                        }
                    }
                    var result = configurationApi.FindConfigurations(credentials, conditions, orderBy, limit, skip, isOpen,fields);

                    // The blocking reply is the result collection itself, so the null or empty
                    // check is made on it directly.
                    if (result == null || result.Count <= 0)
                    {
                        return new List<ConfigurationFindResult>();
                    }
                    // Each item is mapped in order through MappingHelper into a local
                    // ConfigurationFindResult.
                    return result.Select(r => mappingHelper.GetLocalConfigurationFindResult(r)).ToList();
                }
            }
            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }


        }

        /// <summary>
        /// Blocking counterpart of FindConfigurationCountAsync; the service's integer is returned
        /// directly from inside the scope.
        /// </summary>
        public int FindConfigurationCount(
            string conditions,
            bool? isOpen)
        {
            try
            {
                setUrlIfNeeded();
                using (OperationContextScope scope = new OperationContextScope(configurationApi.InnerChannel))
                {
                    var prop = new HttpRequestMessageProperty();
                    prop.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    prop.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = prop;
                    configurationApi.InnerChannel.OperationTimeout = OperationTimeout;
                    return configurationApi.FindConfigurationCount(credentials, conditions, isOpen);

                }
            }

            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Blocking counterpart of AddOrUpdateConfigurationAsync: null is refused, then the local
        /// object is mapped, sent, and the reply mapped back.
        /// </summary>
        public Configuration AddOrUpdateConfiguration(
            Configuration configuration)
        {
            try
            {
                if (configuration == null)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (OperationContextScope scope = new OperationContextScope(configurationApi.InnerChannel))
                {
                    var prop = new HttpRequestMessageProperty();
                    prop.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    prop.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = prop;
                    configurationApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // A fresh service Configuration receives the mapped values, so the caller's
                    // object is never sent itself.
                    var config = mappingHelper.GetApiConfiguration(configuration,
                        new ConfigurationApiService.Configuration());
                    var result = configurationApi.AddOrUpdateConfiguration(credentials, config);
                    return mappingHelper.GetLocalConfiguration(result);
                }
            }

            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Blocking delete by id; negative ids throw before the client is created, and service
        /// errors pass through GetAccurateException.
        /// </summary>
        public void DeleteConfiguration(
            int id)
        {
            try
            {
                if (id < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (OperationContextScope scope = new OperationContextScope(configurationApi.InnerChannel))
                {
                    var prop = new HttpRequestMessageProperty();
                    prop.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    prop.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = prop;
                    configurationApi.InnerChannel.OperationTimeout = OperationTimeout;
                    configurationApi.DeleteConfiguration(credentials, id);
                }
            }

            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Blocking counterpart of FindConfigurationTypesAsync, with no open filter and an empty
        /// list in place of a null or empty reply.
        /// </summary>
        public List<ConfigurationTypeFindResult> FindConfigurationTypes(
            string conditions,
            string orderBy,
            int? limit,
            int? skip,
            List<string> returnFields)
        {
            try
            {
                setUrlIfNeeded();
                using (OperationContextScope scope = new OperationContextScope(configurationApi.InnerChannel))
                {
                    var prop = new HttpRequestMessageProperty();
                    prop.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    prop.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = prop;
                    configurationApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // Null or empty returnFields becomes an empty array.
                    var fields = new ConfigurationApiService.ArrayOfString();
                    if (returnFields != null && returnFields.Count > 0)
                    {
                        foreach (var field in returnFields)
                        {
                            fields.Add(field);
                        }
                    }
                    var result = configurationApi.FindConfigurationTypes(credentials, conditions, orderBy, limit, skip, fields);

                    // The null or empty check is made on the returned collection itself, since the
                    // blocking call has no Body wrapper.
                    if (result == null || result.Count <= 0)
                    {
                        return new List<ConfigurationTypeFindResult>();
                    }
                    return result.Select(r => mappingHelper.GetLocalConfigurationTypeFindResult(r)).ToList();
                }
            }
            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }


        }

        /// <summary>
        /// Blocking fetch of one configuration type by id, mapped into the local ConfigurationType.
        /// </summary>
        public ConfigurationType GetConfigurationType(
            int id)
        {
            try
            {
                if (id < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (OperationContextScope scope = new OperationContextScope(configurationApi.InnerChannel))
                {
                    var prop = new HttpRequestMessageProperty();
                    prop.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    prop.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = prop;
                    configurationApi.InnerChannel.OperationTimeout = OperationTimeout;
                    var result = configurationApi.GetConfigurationType(credentials, id);
                    return mappingHelper.GetLocalConfigurationType(result);
                }
            }

            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Blocking add or update of a configuration type; null is refused, and the returned object
        /// is built from the service's reply.
        /// </summary>
        public ConfigurationType AddOrUpdateConfigurationType(
            ConfigurationType configurationType)
        {
            try
            {
                if (configurationType == null)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (OperationContextScope scope = new OperationContextScope(configurationApi.InnerChannel))
                {
                    var prop = new HttpRequestMessageProperty();
                    prop.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    prop.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = prop;
                    configurationApi.InnerChannel.OperationTimeout = OperationTimeout;
                    var configType = mappingHelper.GetApiConfigurationType(configurationType,
                        new ConfigurationApiService.ConfigurationType());
                    var result = configurationApi.AddOrUpdateConfigurationType(credentials, configType);
                    return mappingHelper.GetLocalConfigurationType(result);
                }
            }

            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Blocking delete of a configuration type by id.
        /// </summary>
        public void DeleteConfigurationType(
            int id)
        {
            try
            {
                if (id < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (OperationContextScope scope = new OperationContextScope(configurationApi.InnerChannel))
                {
                    var prop = new HttpRequestMessageProperty();
                    prop.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    prop.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = prop;
                    configurationApi.InnerChannel.OperationTimeout = OperationTimeout;
                    configurationApi.DeleteConfigurationType(credentials, id);
                }
            }

            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Blocking delete of a configuration type question by id.
        /// </summary>
        public void DeleteConfigurationTypeQuestion(
            int id)
        {
            try
            {
                if (id < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (OperationContextScope scope = new OperationContextScope(configurationApi.InnerChannel))
                {
                    var prop = new HttpRequestMessageProperty();
                    prop.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    prop.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = prop;
                    configurationApi.InnerChannel.OperationTimeout = OperationTimeout;
                    configurationApi.DeleteConfigurationTypeQuestion(credentials, id);
                }
            }

            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Blocking delete of a possible response by id; like every other method here, it sets both
        /// headers and the timeout for this single request before sending.
        /// </summary>
        public void DeletePossibleResponse(
            int id)
        {
            try
            {
                if (id < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (OperationContextScope scope = new OperationContextScope(configurationApi.InnerChannel))
                {
                    var prop = new HttpRequestMessageProperty();
                    prop.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    prop.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = prop;
                    configurationApi.InnerChannel.OperationTimeout = OperationTimeout;
                    configurationApi.DeletePossibleResponse(credentials, id);
                }
            }

            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }
        }
    }
}
