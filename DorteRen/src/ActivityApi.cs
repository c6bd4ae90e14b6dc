/*
 * Wraps a SOAP activity service so callers can fetch, save, delete and search activities using
 * local Activity types. The constructor only stores settings. The endpoint URI and the SOAP client
 * are built lazily on the first call, or when MaxReceivedMessageSize is set, and then reused. Each
 * operation opens an operation-context scope on the client's channel, attaches a cookie and
 * clientId HTTP header and applies the timeout. It then calls the service with the shared
 * credentials and maps the reply through MappingHelper. Every failure, including argument checks,
 * is rethrown through GetAccurateException.
 */
using DorteRen.ActivityApiService;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ServiceModel = System.ServiceModel;
namespace DorteRen
{
    public class ActivityApi : VelriRenApiBase
    {

        /// <summary>
        /// Generated SOAP client. It stays null until setUrlIfNeeded or resetSoapClient creates it,
        /// and it is shared by every call on this instance.
        /// </summary>
        private ActivityApiSoapClient activityApi;
        /// <summary>
        /// Sent as the first argument of every service call. It is built once in the constructor
        /// from the company and the integrator login.
        /// </summary>
        private readonly ApiCredentials credentials;
        /// <summary>
        /// Full endpoint address. It is valid only once _wasUriSet is true.
        /// </summary>
        private Uri uri;
        private readonly string _company;
        private readonly string _site;
        private readonly string _cookie;
        private readonly string _clientId;
        /// <summary>
        /// Guards setUri so the code base lookup and URI construction happen at most once, unless
        /// the URI is rebuilt by the setter path.
        /// </summary>
        private bool _wasUriSet;
        /// <summary>
        /// Cached result of GetCodeBase. It is fetched only while still null or empty, so a
        /// successful lookup is not repeated.
        /// </summary>
        private string _codebase;
        private readonly MappingHelper mappingHelper;
        private long _maxReceivedMessageSize;
        /// <summary>
        /// Setting this replaces the SOAP client at once with a new binding using the given limit.
        /// It may therefore trigger the code base lookup in setUri even before any operation is
        /// called.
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
                resetSoapClient(value);
            }
        }
        private TimeSpan _operationTimeout;
        /// <summary>
        /// The stored value is only applied to the channel at the start of each operation, so a
        /// change takes effect on the next call rather than on a call already running.
        /// </summary>
        public TimeSpan OperationTimeout
        {
            get
            {
                return _operationTimeout;
            }
            set
            {
                _operationTimeout = value;
            }
        }


        /// <summary>
        /// Every argument except clientId must be non-empty, or an ArgumentException is raised
        /// before any state is set. The site passes through RemoveProtocolIfPassed because setUri
        /// prepends the scheme itself.
        /// </summary>
        public ActivityApi(string site, string company, string integratorLoginUserName, string integratorLoginPassword, string cookie, string clientId)
        {
            if (String.IsNullOrEmpty(site) || String.IsNullOrEmpty(company) || String.IsNullOrEmpty(integratorLoginUserName) || String.IsNullOrEmpty(integratorLoginPassword) || String.IsNullOrEmpty(cookie))
            {
                throw new ArgumentException("All fields are required");
            }
            mappingHelper = new MappingHelper();
            // Defaults: the largest int as the receive limit and a one-minute timeout per
            // operation.
            _maxReceivedMessageSize = Int32.MaxValue;
            _operationTimeout = TimeSpan.FromMinutes(1);

            _company = company;
            _site = RemoveProtocolIfPassed(site);
            _cookie = cookie;
            _clientId = clientId;
            _wasUriSet = false;
            credentials = new ApiCredentials()
            {
                CompanyId = company,
                IntegratorLoginId = integratorLoginUserName,
                IntegratorPassword = integratorLoginPassword
            };
        }

        /// <summary>
        /// Unpacks a Credentials object into the main constructor, so the same validation applies.
        /// </summary>
        public ActivityApi(Credentials credentials) : this(credentials.Site, credentials.Company, credentials.IntegratorLoginUsername, credentials.IntegratorLoginPassword, credentials.Cookie, credentials.ClientID)
        {

        }

        /// <summary>
        /// Always builds a fresh client even when one exists, so the new receive limit replaces the
        /// old binding. The endpoint still comes from the URI cached by setUri.
        /// </summary>
        private void resetSoapClient(long maxReceive)
        {
            if (!_wasUriSet)
            {
                setUri();
            }

            activityApi = new ActivityApiSoapClient(new ServiceModel.BasicHttpsBinding()
            {
                MaxReceivedMessageSize = maxReceive

            },
            new ServiceModel.EndpointAddress(uri));
        }
        private void setUri()
        {
            if (String.IsNullOrEmpty(_codebase))
            {
                _codebase = GetCodeBase(_site, _company);
            }
            uri = new Uri("https://" + _site + "/" + _codebase + "apis/2.0/ActivityApi.asmx");
            _wasUriSet = true;
        }

        /// <summary>
        /// Lazy initialiser called first by every operation. It creates the client only if none
        /// exists, so a client built by the MaxReceivedMessageSize setter is kept.
        /// </summary>
        private void setUrlIfNeeded()
        {
            if (!_wasUriSet)
            {
                setUri();
            }
            if (activityApi == null)
            {
                activityApi = new ActivityApiSoapClient(new ServiceModel.BasicHttpsBinding()
                {
                    MaxReceivedMessageSize = _maxReceivedMessageSize

                },
                new ServiceModel.EndpointAddress(uri));
            }
        }

        /// <summary>
        /// Rejects only negative ids. Zero is passed on to the service.
        /// </summary>
        public Activity GetActivity(int id)
        {
            try
            {
                if (id < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                // The scope makes OperationContext.Current refer to this channel, so the headers
                // set below travel with the next request on it.
                using (new ServiceModel.OperationContextScope(activityApi.InnerChannel))
                {
                    ServiceModel.Channels.HttpRequestMessageProperty httpRequestProperty = new ServiceModel.Channels.HttpRequestMessageProperty();
                    // The cookie value is sent with a fixed prefix; the clientId header is added
                    // even when clientId is null.
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);

                    ServiceModel.OperationContext.Current.OutgoingMessageProperties[ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    activityApi.InnerChannel.OperationTimeout = OperationTimeout;


                    // Synchronous call; its result is converted to the local Activity type before
                    // the scope is disposed.
                    ActivityApiService.Activity retval = activityApi.GetActivity(credentials, id);


                    return mappingHelper.GetLocalActivity(retval);
                }
            }
            catch (Exception ex)
            {
                // Also catches the ArgumentException thrown above, so callers see whatever
                // GetAccurateException returns for it.
                throw GetAccurateException(ex);

            }
        }
        /// <summary>
        /// Async counterpart of GetActivity with the same validation and headers.
        /// </summary>
        public async Task<Activity> GetActivityAsync(int id)
        {
            try
            {
                if (id < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                // A plain OperationContextScope is bound to the current thread, so the async
                // variants use FlowingOperationContextScope and pass it to TaskExt.ContinueOnScope
                // around the await.
                using (FlowingOperationContextScope scope = new FlowingOperationContextScope(activityApi.InnerChannel))
                {
                    ServiceModel.Channels.HttpRequestMessageProperty httpRequestProperty = new ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);

                    ServiceModel.OperationContext.Current.OutgoingMessageProperties[ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    // Reads the backing field directly; it holds the same value the sync methods
                    // read through the property.
                    activityApi.InnerChannel.OperationTimeout = _operationTimeout;
                    GetActivityResponse response =
                        (await TaskExt.ContinueOnScope(activityApi.GetActivityAsync(credentials, id), scope));

                    // The async proxy wraps the result in a response body, unlike the synchronous
                    // method, which returns the Activity itself.
                    ActivityApiService.Activity retval = response.Body.GetActivityResult;

                    return mappingHelper.GetLocalActivity(retval);
                }
            }
            catch (Exception ex)
            {
                throw GetAccurateException(ex);

            }
        }
        /// <summary>
        /// Converts the local activity into a new service Activity and sends it. The returned
        /// service object is mapped back, so the caller gets whatever the service stored rather
        /// than the input instance.
        /// </summary>
        public Activity AddOrUpdateActivity(Activity activity)
        {
            try
            {
                if (activity == null)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (new ServiceModel.OperationContextScope(activityApi.InnerChannel))
                {
                    ServiceModel.Channels.HttpRequestMessageProperty httpRequestProperty = new ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);

                    ServiceModel.OperationContext.Current.OutgoingMessageProperties[ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    activityApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // A fresh service object is filled for each call, so no state from earlier
                    // requests is reused.
                    ActivityApiService.Activity tosend = mappingHelper.GetApiActivity(activity, new ActivityApiService.Activity());
                    ActivityApiService.Activity newActivity = activityApi.AddOrUpdateActivity(credentials, tosend);


                    return mappingHelper.GetLocalActivity(newActivity);
                }
            }
            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }
        }
        /// <summary>
        /// Async form of AddOrUpdateActivity: same null check, mapping and headers, with the result
        /// read from the response body.
        /// </summary>
        public async Task<Activity> AddOrUpdateActivityAsync(Activity activity)
        {
            try
            {
                if (activity == null)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (FlowingOperationContextScope scope = new FlowingOperationContextScope(activityApi.InnerChannel))
                {
                    ServiceModel.Channels.HttpRequestMessageProperty httpRequestProperty = new ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);

                    ServiceModel.OperationContext.Current.OutgoingMessageProperties[ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    activityApi.InnerChannel.OperationTimeout = _operationTimeout;
                    ActivityApiService.Activity tosend = mappingHelper.GetApiActivity(activity, new ActivityApiService.Activity());
                    AddOrUpdateActivityResponse response =
                        (await TaskExt.ContinueOnScope(activityApi.AddOrUpdateActivityAsync(credentials, tosend), scope));
                    ActivityApiService.Activity newActivity = response.Body.AddOrUpdateActivityResult;

                    return mappingHelper.GetLocalActivity(newActivity);
                }
            }
            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }
        }
        /// <summary>
        /// Returns nothing on success. Any service fault surfaces as the exception produced by
        /// GetAccurateException.
        /// </summary>
        public void DeleteActivity(int id)
        {
            try
            {
                if (id < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (new ServiceModel.OperationContextScope(activityApi.InnerChannel))
                {
                    ServiceModel.Channels.HttpRequestMessageProperty httpRequestProperty = new ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);

                    ServiceModel.OperationContext.Current.OutgoingMessageProperties[ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    activityApi.InnerChannel.OperationTimeout = OperationTimeout;
                    activityApi.DeleteActivity(credentials, id);

                }
            }
            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }
        }
        /// <summary>
        /// Async delete; the awaited task carries no result and only propagates failure.
        /// </summary>
        public async Task DeleteActivityAsync(int id)
        {
            try
            {
                if (id < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (FlowingOperationContextScope scope = new FlowingOperationContextScope(activityApi.InnerChannel))
                {
                    ServiceModel.Channels.HttpRequestMessageProperty httpRequestProperty = new ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);

                    ServiceModel.OperationContext.Current.OutgoingMessageProperties[ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    activityApi.InnerChannel.OperationTimeout = _operationTimeout;
                    await TaskExt.ContinueOnScope(activityApi.DeleteActivityAsync(credentials, id), scope);

                }
            }
            catch (Exception ex)
            {
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Passes conditions, orderBy, limit and skip to the service as given, with no checks here.
        /// Null limit and skip are sent as null.
        /// </summary>
        public List<ActivityFindResult> FindActivities(string conditions, string orderBy, int? limit, int? skip, List<string> returnFields)
        {
            try
            {
                setUrlIfNeeded();
                using (new ServiceModel.OperationContextScope(activityApi.InnerChannel))
                {
                    ServiceModel.Channels.HttpRequestMessageProperty httpRequestProperty = new ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);

                    ServiceModel.OperationContext.Current.OutgoingMessageProperties[ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    activityApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // A null or empty returnFields list results in an empty ArrayOfString being
                    // sent rather than null.
                    ArrayOfString sendFields = new ArrayOfString();
                    if (returnFields != null && returnFields.Count > 0)
                    {
                        foreach (string field in returnFields)
                        {
                            sendFields.Add(field);
                        }
                    }
                    List<ActivityApiService.ActivityFindResult> response = activityApi.FindActivities(credentials, conditions, orderBy, limit, skip, sendFields);
                    // A null or empty reply becomes a new empty list, so this method never returns
                    // null. Each result is mapped one by one with GetLocalActivityFindResult.
                    if (response != null && response.Count > 0)
                    {
                        return response.Select(r =>
                        {
                            return mappingHelper.GetLocalActivityFindResult(r);
                        }).ToList();
                    }
                    else
                    {
                        return new List<ActivityFindResult>();
                    }
                }
            }
            catch (Exception ex)
            {
                throw GetAccurateException(ex);

            }

        }
        /// <summary>
        /// Async search. Unlike the sync version, it reads response.Body before testing the result
        /// list for null.
        /// </summary>
        public async Task<List<ActivityFindResult>> FindActivitiesAsync(string conditions, string orderBy, int? limit, int? skip, List<string> returnFields)
        {
            try
            {
                setUrlIfNeeded();
                using (FlowingOperationContextScope scope = new FlowingOperationContextScope(activityApi.InnerChannel))
                {
                    ServiceModel.Channels.HttpRequestMessageProperty httpRequestProperty = new ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);

                    ServiceModel.OperationContext.Current.OutgoingMessageProperties[ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    activityApi.InnerChannel.OperationTimeout = _operationTimeout;
                    ArrayOfString sendFields = new ArrayOfString();
                    if (returnFields != null && returnFields.Count > 0)
                    {
                        foreach (string field in returnFields)
                        {
                            sendFields.Add(field);
                        }
                    }
                    FindActivitiesResponse response =
                        (await TaskExt.ContinueOnScope(activityApi.FindActivitiesAsync(credentials, conditions, orderBy, limit, skip, sendFields), scope));
                    // Same empty-result rule as FindActivities: a null or empty
                    // FindActivitiesResult yields an empty list.
                    if (response.Body.FindActivitiesResult != null && response.Body.FindActivitiesResult.Count > 0)
                    {
                        return response.Body.FindActivitiesResult.Select(r =>
                        {
                            return mappingHelper.GetLocalActivityFindResult(r);
                        }).ToList();
                    }
                    else
                    {
                        return new List<ActivityFindResult>();
                    }
                }
            }
            catch (Exception ex)
            {
                // As in every operation, the caught exception is replaced by the one
                // GetAccurateException returns.
                throw GetAccurateException(ex);

            }
        }




    }
}
