/*
 * Wraps the remote SOAP project service in a client object. The constructors only validate and
 * store the site, company, login and header values. The service URI and SOAP client are built
 * lazily by setUrlIfNeeded on the first call, or at once when MaxReceivedMessageSize is assigned.
 * Every public operation, in an async and a blocking form, follows the same sequence: check its
 * arguments, make sure the client exists, open an operation context on the client's channel,
 * attach the cw-app-id cookie and clientId headers, copy OperationTimeout onto the channel, call
 * the service with the shared ApiCredentials, and map between the library's types and the
 * generated service types through MappingHelper. Any exception on that path, including the
 * wrapper's own argument errors, is caught and replaced by whatever GetAccurateException returns
 * for it.
 */
namespace DorteRen
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ServiceModel;
    using System.Threading.Tasks;
    using DorteRen.ProjectApiService;

    /// <summary>
    /// <para>Wrapper for VelriRen API ProjectApi.asmx</para>
    /// </summary>
    public class ProjectApi : VelriRenApiBase
    {
        /// <summary>
        /// SOAP client shared by every call on this instance. It stays null until setUrlIfNeeded or
        /// resetSoapClient creates it, and resetSoapClient replaces it outright with a new object.
        /// </summary>
        private ProjectApiSoapClient projectApi;
        /// <summary>
        /// Built once in the constructor from the company and integrator login. It is passed
        /// unchanged as the first argument of every service operation.
        /// </summary>
        private readonly ApiCredentials credentials;
        /// <summary>
        /// Endpoint address computed by setUri. It is only meaningful once _wasUriSet is true, and
        /// both client builders read it.
        /// </summary>
        private Uri uri;
        /// <summary>
        /// Company identifier. It goes into the credentials and, together with the site, into the
        /// GetCodeBase lookup that setUri performs.
        /// </summary>
        private readonly string _company;
        private readonly string _site;
        /// <summary>
        /// Value written after cw-app-id= in the Cookie header of every request. The constructor
        /// requires it to be non-empty.
        /// </summary>
        private readonly string _cookie;
        /// <summary>
        /// Sent as the clientId header on every request. Unlike the other constructor arguments, it
        /// is not checked for null or empty.
        /// </summary>
        private readonly string _clientId;
        /// <summary>
        /// Guards setUri, so the URI and the GetCodeBase lookup behind it are computed at most once
        /// per instance after a successful build.
        /// </summary>
        private bool _wasUriSet = false;
        /// <summary>
        /// Path segment placed between the host and apis/2.0. It is concatenated with no separator,
        /// so any slash before apis must come from this value itself. A non-empty value is cached
        /// and never fetched again.
        /// </summary>
        string _codebase = null;
        /// <summary>
        /// Converts in both directions between the library's public model types and the generated
        /// ProjectApiService types. One instance serves all operations.
        /// </summary>
        private readonly MappingHelper mappingHelper;
        /// <summary>
        /// Default equals Int32.MaxValue, 2147483647 bytes. setUrlIfNeeded reads it when it creates
        /// the client, and the property setter passes new values to resetSoapClient.
        /// </summary>
        private long _maxReceivedMessageSize = Int32.MaxValue;

        /// <summary>
        /// <para>The maximum time that a channel can attempt to complete an
        /// operation before it times out.</para>
        /// <para>Default: 00:01:00</para>
        /// </summary>
        public TimeSpan OperationTimeout
        {
            get
            {
                return _operationTimeout;
            }
            set
            {
                // The value is only stored here. It reaches the channel because each operation
                // copies it onto projectApi.InnerChannel.OperationTimeout just before its service
                // call, so a change applies from the next call on without rebuilding the client.
                _operationTimeout = value;
            }
        }
        /// <summary>
        /// One minute unless it is changed through OperationTimeout.
        /// </summary>
        private TimeSpan _operationTimeout = TimeSpan.FromMinutes(1);

        /// <summary>
        /// <para>Gets or sets the maximum size of a message that can be received. Setting it recreates the SOAP client.</para>
        /// <para> Default: 2147483647 </para> 
        /// </summary>
        /// <value>The max size of the received message.</value>
        public long MaxReceivedMessageSize
        {
            get
            {
                return _maxReceivedMessageSize;
            }
            set
            {
                // Stored first, so the field and the client built on the next line agree on the
                // limit.
                _maxReceivedMessageSize = value;
                // Rebuilds the client immediately with the new limit. If no call has computed the
                // URI yet, this also runs setUri now rather than on the first operation. The
                // previous client object is replaced, not reconfigured.
                resetSoapClient(value);
            }
        }
        /// <summary>
        /// <para>Wrapper for VelriRen API ProjectApi.asmx</para>
        /// </summary>
        /// <param name="site">Example: api-aly.velriren.com</param>
        /// <param name="company">Example: examplecompany</param>
        /// <param name="integratorLoginUserName">Example: APIUserNAme</param>
        /// <param name="integratorLoginPassword">Example: &lt;password&gt;</param>
        /// <param name="cookie">Application id sent as the cw-app-id cookie</param>
        /// <param name="clientId">Client id sent in the clientId header</param>
        public ProjectApi(String site, String company, String integratorLoginUserName, String integratorLoginPassword, String cookie, String clientId)
        {
            //Validate parameters
            if (String.IsNullOrEmpty(site) || String.IsNullOrEmpty(company) || String.IsNullOrEmpty(integratorLoginUserName) || String.IsNullOrEmpty(integratorLoginPassword) || String.IsNullOrEmpty(cookie))
            {
                // Thrown directly, outside any try block, when site, company, user name, password
                // or cookie is null or empty. clientId is the one argument allowed to be missing.
                throw new System.ArgumentException("All fields are required");
            }
            mappingHelper = new MappingHelper();
            _company = company;
            _site = RemoveProtocolIfPassed(site);
            _cookie = cookie;
            _clientId = clientId;
            _wasUriSet = false;

            // One credentials object is built here and reused by every request from this instance,
            // so a changed login needs a new ProjectApi.
            credentials = new ApiCredentials { 
                CompanyId = company, 
                IntegratorLoginId = integratorLoginUserName, 
                IntegratorPassword = integratorLoginPassword 
            };
        }

        /// <summary>
        /// Unpacks a Credentials object into the main constructor, so the same required-field check
        /// applies. A null argument fails with NullReferenceException while the property reads are
        /// evaluated, before that check runs.
        /// </summary>
        public ProjectApi(Credentials credentials) : this(credentials.Site, credentials.Company,
            credentials.IntegratorLoginUsername, credentials.IntegratorLoginPassword, credentials.Cookie, credentials.ClientID)
        {
        }

        /// <summary>
        /// Creates a fresh client over BasicHttpsBinding, which accepts only https endpoints, using
        /// the given receive limit. The URI is computed first if it is still missing, because
        /// EndpointAddress needs it.
        /// </summary>
        private void resetSoapClient(long maxReceive)
        {
            if (!_wasUriSet)
            {
                setUri();
            }
            projectApi = new ProjectApiSoapClient(new System.ServiceModel.BasicHttpsBinding()
            {
                MaxReceivedMessageSize = maxReceive
            }, new EndpointAddress(uri));
        }
        private void setUri()
        {
            if (string.IsNullOrEmpty(_codebase))
            {
                // GetCodeBase is asked only while the cached value is null or empty, and it
                // receives the stored site and company.
                _codebase = GetCodeBase(_site, _company);
            }
            // Plain string concatenation. The Uri constructor throws UriFormatException if the
            // combined text is not a valid absolute URI, and that exception surfaces through the
            // calling operation's catch block.
            uri = new Uri("https://" + _site + "/" + _codebase + "apis/2.0/ProjectApi.asmx");
            // Set only after the Uri was built, so a failing lookup or Uri constructor leaves it
            // false and the next call tries again.
            _wasUriSet = true;
        }
        /// <summary>
        /// Called at the start of every operation, inside its try block. It makes sure both the URI
        /// and a client exist, but creates a client only when none is present, so a client built by
        /// resetSoapClient is kept as it is.
        /// </summary>
        private void setUrlIfNeeded()
        {
            if (!_wasUriSet)
            {
                setUri();
            }
            if (projectApi == null)
            {
                // Uses the current _maxReceivedMessageSize, so a limit assigned before the first
                // call still applies to this lazily created client.
                projectApi = new ProjectApiSoapClient(new System.ServiceModel.BasicHttpsBinding()
                {
                    MaxReceivedMessageSize = _maxReceivedMessageSize
                }, new EndpointAddress(uri));
            }
        }

        /// <summary>
        /// Async project search. It returns an empty list, never null, when the service sends no
        /// rows; otherwise it returns one mapped ProjectFindResult per service row, in the order
        /// received.
        /// </summary>
        public async Task<List<ProjectFindResult>> FindProjectsAsync(string conditions, string orderBy, int? limit, int? skip, bool? isOpen, List<string> returnFields)
        {
            try
            {
                // Lazy setup runs inside the try, so a failing codebase lookup or a bad URI also
                // goes through GetAccurateException.
                setUrlIfNeeded();
                // The scope is opened on the shared client's channel and later handed to
                // TaskExt.ContinueOnScope along with the service task. The using block disposes it
                // only after the awaited call has completed.
                using (var scope = new FlowingOperationContextScope(projectApi.InnerChannel))
                {
                    // A new HttpRequestMessageProperty is built for each call, so headers never
                    // carry over between requests.
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    // For example, a cookie value of abc is sent as the header Cookie:
                    // cw-app-id=abc.
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    // The property is stored under its Name key in the outgoing message properties
                    // of OperationContext.Current, which relies on the scope having made its own
                    // context current. This is how the two headers reach the HTTP request of the
                    // call made inside the scope.
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    // Written on every call because the channel is shared, so whatever
                    // OperationTimeout holds at this moment governs the request.
                    projectApi.InnerChannel.OperationTimeout = _operationTimeout;
                    string[] returnFieldsArr = null;
                    // A null or empty returnFields list is sent as a null array, not a zero-length
                    // one. For example, an empty list becomes null, while a list holding "id"
                    // becomes a one-element array.
                    if (returnFields != null && returnFields.Count > 0)
                    {
                        returnFieldsArr = returnFields.ToArray();
                    }
                    // Awaited through ContinueOnScope with the same scope that holds the headers.
                    // conditions, orderBy, limit, skip and isOpen are passed through without any
                    // checks.
                    FindProjectsResponse result = await TaskExt.ContinueOnScope(projectApi.FindProjectsAsync(credentials, conditions, orderBy, limit, skip, isOpen, returnFieldsArr), scope);
                    // A null array and a zero-length array both collapse to a new empty list.
                    if (result.FindProjectsResult == null || result.FindProjectsResult.Length == 0)
                    {
                        return new List<ProjectFindResult>();
                    }
                    // Each row is mapped separately by GetLocalProjectFindResult. ToList runs the
                    // mapping here, inside the try, instead of later when the caller enumerates
                    // the result.
                    return result.FindProjectsResult.Select(r => mappingHelper.GetLocalProjectFindResult(r)).ToList();
                }
            }
            catch (Exception e)
            {
                // Catches every exception from setup, headers, the service call and mapping alike.
                // Because the method is async, the replacement exception is stored in the returned
                // task and surfaces when the caller awaits it.
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Async count of projects matching conditions and isOpen. Neither argument is checked
        /// before it is sent.
        /// </summary>
        public async Task<int> FindProjectCountAsync(string conditions, bool? isOpen)
        {
            try
            {
                // Setup and header attachment follow the same path as FindProjectsAsync.
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(projectApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    projectApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // The response wrapper is awaited through the scope like the other async
                    // calls.
                    FindProjectCountResponse result = await TaskExt.ContinueOnScope(projectApi.FindProjectCountAsync(credentials, conditions, isOpen), scope);
                    // The service's integer is returned as it is, with no mapping step.
                    return result.FindProjectCountResult;
                }
            }
            catch (Exception e)
            {
                // Failures reach the caller through the faulted task, in the form
                // GetAccurateException gives them.
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Async fetch of one work plan by id, converted to the library's ProjectWorkPlan.
        /// </summary>
        public async Task<ProjectWorkPlan> GetProjectWorkPlanAsync(int id)
        {
            try
            {
                // Only negative ids are rejected: 0 passes and -1 does not. The check runs before
                // setUrlIfNeeded, so an invalid id never triggers URI or client creation.
                if (id < 0)
                {
                    // Thrown inside the try, so the caller receives what GetAccurateException
                    // makes of this ArgumentException, delivered through the faulted task rather
                    // than at the call site.
                    throw new System.ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(projectApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    projectApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // The ProjectApiService prefix selects the generated service type, while the
                    // method's declared return type is the library's own ProjectWorkPlan.
                    ProjectApiService.ProjectWorkPlan result = await TaskExt.ContinueOnScope(projectApi.GetProjectWorkPlanAsync(credentials, id), scope);
                    // The service reply goes to the mapper without a null check, so the mapper
                    // alone decides what an empty reply turns into.
                    return mappingHelper.GetLocalProjectWorkPlan(result);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Async fetch of a single project by id. It follows the same validate, set up, call and
        /// map sequence as GetProjectWorkPlanAsync.
        /// </summary>
        public async Task<Project> GetProjectAsync(int id)
        {
            try
            {
                // Rejects negative ids only; zero is forwarded to the service as is.
                if (id < 0)
                {
                    throw new System.ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(projectApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    projectApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // Returns the generated ProjectApiService.Project, which is not the type the
                    // caller receives.
                    ProjectApiService.Project result = await TaskExt.ContinueOnScope(projectApi.GetProjectAsync(credentials, id), scope);
                    // GetLocalProject converts the reply; AddOrUpdateProjectAsync uses the same
                    // mapper for its result.
                    return mappingHelper.GetLocalProject(result);
                }
            }
            catch (Exception e)
            {
                // Both the ArgumentException above and service failures are rethrown in the form
                // GetAccurateException returns.
                throw GetAccurateException(e);
            }
        }
        /// <summary>
        /// Async delete of a project by id. There is no result to map, so success shows only as the
        /// task completing without a fault.
        /// </summary>
        public async Task DeleteProjectAsync(int id)
        {
            try
            {
                // A negative id fails before any client or URI work is done.
                if (id < 0)
                {
                    throw new System.ArgumentException("Please enter all required parameters");
                }
                // The client may be created here on a first call, even for a delete.
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(projectApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    projectApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // The service's completion is awaited through the scope, but its response is
                    // ignored.
                    await TaskExt.ContinueOnScope(projectApi.DeleteProjectAsync(credentials, id), scope);
                }
            }
            catch (Exception e)
            {
                // Any failure, including the service refusing the delete, is rethrown after
                // passing through GetAccurateException.
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Async delete of a project ticket. The parameter is named ticketId and otherwise follows
        /// the same rules as DeleteProjectAsync.
        /// </summary>
        public async Task DeleteProjectTicketAsync(int ticketId)
        {
            try
            {
                // Only negative ticket ids are refused locally; whether zero or an unknown id is
                // acceptable is left to the service.
                if (ticketId < 0)
                {
                    throw new System.ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(projectApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    projectApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // Ticket deletion sends the credentials and the id and nothing else.
                    await TaskExt.ContinueOnScope(projectApi.DeleteProjectTicketAsync(credentials, ticketId), scope);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Async delete of a project phase by id, with the same validation and completion behaviour
        /// as the other async deletes.
        /// </summary>
        public async Task DeleteProjectPhaseAsync(int id)
        {
            try
            {
                // Negative ids are refused before setup.
                if (id < 0)
                {
                    throw new System.ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(projectApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    projectApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // No value is returned; the awaited task only reports success or failure.
                    await TaskExt.ContinueOnScope(projectApi.DeleteProjectPhaseAsync(credentials, id), scope);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Async delete of a project team member by id.
        /// </summary>
        public async Task DeleteProjectTeamMemberAsync(int id)
        {
            try
            {
                // Negative ids are rejected with an ArgumentException, which is then passed
                // through GetAccurateException by the catch block.
                if (id < 0)
                {
                    throw new System.ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(projectApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    projectApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // Only the id and the credentials are sent to the service.
                    await TaskExt.ContinueOnScope(projectApi.DeleteProjectTeamMemberAsync(credentials, id), scope);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Async removal of a contact from a project; both ids are needed and are sent in the order
        /// contactId, projectId.
        /// </summary>
        public async Task DeleteProjectContactAsync(int contactId, int projectId)
        {
            try
            {
                // Either id being negative is enough to reject the call. For example, contactId 5
                // with projectId -1 throws, while 0 and 0 pass.
                if (contactId < 0 || projectId < 0)
                {
                    throw new System.ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(projectApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    projectApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // The argument order here must match the service signature: contactId first,
                    // then projectId.
                    await TaskExt.ContinueOnScope(projectApi.DeleteProjectContactAsync(credentials, contactId, projectId), scope);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }
        /// <summary>
        /// Async delete of a project note by id.
        /// </summary>
        public async Task DeleteProjectNoteAsync(int id)
        {
            try
            {
                // Negative ids never reach the network.
                if (id < 0)
                {
                    throw new System.ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(projectApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    projectApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // The service's completion is awaited through the scope that carries the
                    // cookie and clientId headers.
                    await TaskExt.ContinueOnScope(projectApi.DeleteProjectNoteAsync(credentials, id), scope);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Async round trip of a conversion request. The argument is mapped into a fresh service
        /// object and sent, and the service's reply is mapped back; nothing in this method writes
        /// into the object passed in.
        /// </summary>
        public async Task<ConvertServiceTicketToProjectTicket> ConvertServiceTicketToProjectTicketAsync(ConvertServiceTicketToProjectTicket serviceTicketToProjectTicket)
        {
            try
            {
                // Null is the only check; the object's contents are sent on without validation.
                if (serviceTicketToProjectTicket == null)
                {
                    throw new System.ArgumentException("Please enter all required parameters");
                }
                // Setup happens only after the null check, so a null argument never creates a
                // client.
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(projectApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    projectApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // The mapper receives a new, empty service object as its target, and its
                    // return value is what gets sent.
                    ProjectApiService.ConvertServiceTicketToProjectTicket convertSTPTicketConverted = mappingHelper.GetApiConvertServiceTicketToProjectTicket(serviceTicketToProjectTicket, new ProjectApiService.ConvertServiceTicketToProjectTicket());
                    // The reply is a separate service object, not the converted request object.
                    ProjectApiService.ConvertServiceTicketToProjectTicket result = await TaskExt.ContinueOnScope(projectApi.ConvertServiceTicketToProjectTicketAsync(credentials, convertSTPTicketConverted), scope);
                    // The caller gets a library object built from the reply, so any values the
                    // service set are visible in it.
                    return mappingHelper.GetLocalConvertServiceTicketToProjectTicket(result);
                }
            }
            catch (Exception e)
            {
                // Mapping failures on either side land here together with transport and service
                // errors.
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Async add-or-update of a project note. The call returns the note as the service sent it
        /// back, mapped to the library type.
        /// </summary>
        public async Task<ProjectNote> AddOrUpdateProjectNoteAsync(ProjectNote projectNote)
        {
            try
            {
                // Only a null note is refused locally; which fields the service needs is not
                // checked here.
                if (projectNote == null)
                {
                    throw new System.ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(projectApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    projectApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // The local note is converted into a new ProjectApiService.ProjectNote before
                    // sending.
                    ProjectApiService.ProjectNote projectNoteConverted = mappingHelper.GetApiProjectNote(projectNote, new ProjectApiService.ProjectNote());
                    // The same service operation handles both adding and updating; which one
                    // happens is decided by the server from the sent object.
                    ProjectApiService.ProjectNote result = await TaskExt.ContinueOnScope(projectApi.AddOrUpdateProjectNoteAsync(credentials, projectNoteConverted), scope);
                    // Returning the mapped reply, not the input, lets callers see values the
                    // service assigned.
                    return mappingHelper.GetLocalProjectNote(result);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Async add-or-update of a project contact, built on the same map-send-map sequence as
        /// AddOrUpdateProjectNoteAsync.
        /// </summary>
        public async Task<ProjectContact> AddOrUpdateProjectContactAsync(ProjectContact projectContact)
        {
            try
            {
                // A null contact is rejected before any setup.
                if (projectContact == null)
                {
                    throw new System.ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(projectApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    projectApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // GetApiProjectContact fills a new service object from the library contact.
                    ProjectApiService.ProjectContact projectContactConverted = mappingHelper.GetApiProjectContact(projectContact, new ProjectApiService.ProjectContact());
                    // The reply is awaited through the scope that carries the headers.
                    ProjectApiService.ProjectContact result = await TaskExt.ContinueOnScope(projectApi.AddOrUpdateProjectContactAsync(credentials, projectContactConverted), scope);
                    // GetLocalProjectContact converts the service's reply; GetProjectContactAsync
                    // uses it too.
                    return mappingHelper.GetLocalProjectContact(result);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Async add-or-update of a project team member.
        /// </summary>
        public async Task<ProjectTeamMember> AddOrUpdateProjectTeamMemberAsync(ProjectTeamMember projectTeamMember)
        {
            try
            {
                // Null is the only invalid input checked here.
                if (projectTeamMember == null)
                {
                    throw new System.ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(projectApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    projectApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // The mapper is given a new service object as its target, so no earlier
                    // request's data is reused.
                    ProjectApiService.ProjectTeamMember projectTeamMemberConverted = mappingHelper.GetApiProjectTeamMember(projectTeamMember, new ProjectApiService.ProjectTeamMember());
                    ProjectApiService.ProjectTeamMember result = await TaskExt.ContinueOnScope(projectApi.AddOrUpdateProjectTeamMemberAsync(credentials, projectTeamMemberConverted), scope);
                    // The returned member comes from the reply, mapped with the same helper that
                    // GetProjectTeamMemberAsync uses.
                    return mappingHelper.GetLocalProjectTeamMember(result);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Async add-or-update of a project record.
        /// </summary>
        public async Task<Project> AddOrUpdateProjectAsync(Project project)
        {
            try
            {
                // A null project raises ArgumentException inside the try, which then passes
                // through GetAccurateException.
                if (project == null)
                {
                    throw new System.ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(projectApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    projectApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // ProjectApiService.Project names the generated type; the unprefixed Project
                    // in the signature is the library's type.
                    ProjectApiService.Project projectConverted = mappingHelper.GetApiProject(project, new ProjectApiService.Project());
                    ProjectApiService.Project result = await TaskExt.ContinueOnScope(projectApi.AddOrUpdateProjectAsync(credentials, projectConverted), scope);
                    // The reply goes through GetLocalProject, the same conversion GetProjectAsync
                    // applies.
                    return mappingHelper.GetLocalProject(result);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Async add-or-update of a project phase.
        /// </summary>
        public async Task<ProjectPhase> AddOrUpdateProjectPhaseAsync(ProjectPhase projectPhase)
        {
            try
            {
                // Only a null phase is refused locally.
                if (projectPhase == null)
                {
                    throw new System.ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(projectApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    projectApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // The phase is copied into a fresh service object before sending.
                    ProjectApiService.ProjectPhase projectPhaseConverted = mappingHelper.GetApiProjectPhase(projectPhase, new ProjectApiService.ProjectPhase());
                    ProjectApiService.ProjectPhase result = await TaskExt.ContinueOnScope(projectApi.AddOrUpdateProjectPhaseAsync(credentials, projectPhaseConverted), scope);
                    // The caller receives the mapped reply, in the same form GetProjectPhaseAsync
                    // returns.
                    return mappingHelper.GetLocalProjectPhase(result);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }
        /// <summary>
        /// Async fetch of one project phase by id.
        /// </summary>
        public async Task<ProjectPhase> GetProjectPhaseAsync(int id)
        {
            try
            {
                // Negative ids fail fast; zero is sent on.
                if (id < 0)
                {
                    throw new System.ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(projectApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    projectApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // The generated ProjectPhase reply is mapped on the next line.
                    ProjectApiService.ProjectPhase result = await TaskExt.ContinueOnScope(projectApi.GetProjectPhaseAsync(credentials, id), scope);
                    // The same GetLocalProjectPhase conversion serves the get and the
                    // add-or-update paths.
                    return mappingHelper.GetLocalProjectPhase(result);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Async add-or-update of a project ticket.
        /// </summary>
        public async Task<ProjectTicket> AddOrUpdateProjectTicketAsync(ProjectTicket projectTicket)
        {
            try
            {
                // The null check is the only local validation.
                if (projectTicket == null)
                {
                    throw new System.ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(projectApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    projectApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // Maps the library ticket into a new ProjectApiService.ProjectTicket.
                    ProjectApiService.ProjectTicket projectTicketConverted = mappingHelper.GetApiProjectTicket(projectTicket, new ProjectApiService.ProjectTicket());
                    ProjectApiService.ProjectTicket result = await TaskExt.ContinueOnScope(projectApi.AddOrUpdateProjectTicketAsync(credentials, projectTicketConverted), scope);
                    // The service's version of the ticket is returned, mapped by
                    // GetLocalProjectTicket.
                    return mappingHelper.GetLocalProjectTicket(result);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Async add-or-update of a project's work plan. The project id travels as a separate
        /// service argument next to the mapped plan.
        /// </summary>
        public async Task<ProjectWorkPlan> AddOrUpdateProjectWorkPlanAsync(int projectId, ProjectWorkPlan projectWorkPlan)
        {
            try
            {
                // Both a negative projectId and a null plan are refused, and either check fails
                // before the client is touched.
                if (projectId < 0 || projectWorkPlan == null)
                {
                    throw new System.ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(projectApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    projectApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // Only the plan is mapped; the project id is passed to the service separately.
                    ProjectApiService.ProjectWorkPlan projectWorkPlanConverted = mappingHelper.GetApiProjectWorkPlan(projectWorkPlan, new ProjectApiService.ProjectWorkPlan());
                    // Argument order is credentials, projectId, then the mapped plan.
                    ProjectApiService.ProjectWorkPlan result = await TaskExt.ContinueOnScope(projectApi.AddOrUpdateProjectWorkPlanAsync(credentials, projectId, projectWorkPlanConverted), scope);
                    // The reply is converted with the same helper that GetProjectWorkPlanAsync
                    // uses.
                    return mappingHelper.GetLocalProjectWorkPlan(result);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Async phase search. Unlike the other finders, it has no isOpen filter, and it returns an
        /// empty list rather than null when nothing matches.
        /// </summary>
        public async Task<List<ProjectPhaseFindResults>> FindPhasesAsync(string conditions, string orderBy, int? limit, int? skip, List<string> returnFields)
        {
            try
            {
                // Setup runs before the scope opens, because the scope needs the client's
                // InnerChannel.
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(projectApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    projectApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // returnFields follows the same rule as in FindProjectsAsync: null or empty
                    // becomes a null array.
                    string[] returnFieldsArr = null;
                    if (returnFields != null && returnFields.Count > 0)
                    {
                        returnFieldsArr = returnFields.ToArray();
                    }
                    // Sends six arguments in total, with no isOpen among them.
                    FindPhasesResponse result = await TaskExt.ContinueOnScope(projectApi.FindPhasesAsync(credentials, conditions, orderBy, limit, skip, returnFieldsArr), scope);
                    // A missing or empty result array yields an empty list.
                    if (result.FindPhasesResult == null || result.FindPhasesResult.Length == 0)
                    {
                        return new List<ProjectPhaseFindResults>();
                    }
                    // Rows are mapped one by one with GetLocalProjectPhaseFindResults and
                    // collected eagerly by ToList.
                    return result.FindPhasesResult.Select(r => mappingHelper.GetLocalProjectPhaseFindResults(r)).ToList();
                }
            }
            catch (Exception e)
            {
                // Errors from mapping any row abort the whole search and are rethrown through
                // GetAccurateException.
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Async fetch of one project note by id.
        /// </summary>
        public async Task<ProjectNote> GetProjectNoteAsync(int id)
        {
            try
            {
                // Negative ids are refused before setup.
                if (id < 0)
                {
                    throw new System.ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(projectApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    projectApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // The reply is awaited, then converted with GetLocalProjectNote on the next
                    // line.
                    ProjectApiService.ProjectNote result = await TaskExt.ContinueOnScope(projectApi.GetProjectNoteAsync(credentials, id), scope);
                    return mappingHelper.GetLocalProjectNote(result);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Async search for project notes. It supports paging through limit and skip and filtering
        /// by isOpen.
        /// </summary>
        public async Task<List<ProjectNoteFindResult>> FindProjectNotesAsync(string conditions, string orderBy, int? limit, int? skip, bool? isOpen, List<string> returnFields)
        {
            try
            {
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(projectApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    projectApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // An empty returnFields list is treated the same as null.
                    string[] returnFieldsArr = null;
                    if (returnFields != null && returnFields.Count > 0)
                    {
                        returnFieldsArr = returnFields.ToArray();
                    }
                    // All paging and filter values are forwarded unchanged, including nulls.
                    FindProjectNotesResponse result = await TaskExt.ContinueOnScope(projectApi.FindProjectNotesAsync(credentials, conditions, orderBy, limit, skip, isOpen, returnFieldsArr), scope);
                    // Null and zero-length replies both become an empty list.
                    if (result.FindProjectNotesResult == null || result.FindProjectNotesResult.Length == 0)
                    {
                        return new List<ProjectNoteFindResult>();
                    }
                    // Each row is converted by GetLocalProjectNoteFindResult, in service order.
                    return result.FindProjectNotesResult.Select(r => mappingHelper.GetLocalProjectNoteFindResult(r)).ToList();
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Async fetch of one project contact by id.
        /// </summary>
        public async Task<ProjectContact> GetProjectContactAsync(int id)
        {
            try
            {
                // Negative ids fail before any network work.
                if (id < 0)
                {
                    throw new System.ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(projectApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    projectApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // The generated contact reply is mapped to the library type on the next line.
                    ProjectApiService.ProjectContact result = await TaskExt.ContinueOnScope(projectApi.GetProjectContactAsync(credentials, id), scope);
                    return mappingHelper.GetLocalProjectContact(result);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Async search for project contacts, shaped like FindProjectNotesAsync.
        /// </summary>
        public async Task<List<ProjectContactFindResult>> FindProjectContactsAsync(string conditions, string orderBy, int? limit, int? skip, bool? isOpen, List<string> returnFields)
        {
            try
            {
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(projectApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    projectApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // Converts returnFields only when it holds at least one entry.
                    string[] returnFieldsArr = null;
                    if (returnFields != null && returnFields.Count > 0)
                    {
                        returnFieldsArr = returnFields.ToArray();
                    }
                    // The search call is awaited through the scope that holds the headers.
                    FindProjectContactsResponse result = await TaskExt.ContinueOnScope(projectApi.FindProjectContactsAsync(credentials, conditions, orderBy, limit, skip, isOpen, returnFieldsArr), scope);
                    // An empty result becomes a new list instead of null.
                    if (result.FindProjectContactsResult == null || result.FindProjectContactsResult.Length == 0)
                    {
                        return new List<ProjectContactFindResult>();
                    }
                    // GetLocalProjectContactFindResult converts each row.
                    return result.FindProjectContactsResult.Select(r => mappingHelper.GetLocalProjectContactFindResult(r)).ToList();
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Async fetch of one project team member by id.
        /// </summary>
        public async Task<ProjectTeamMember> GetProjectTeamMemberAsync(int id)
        {
            try
            {
                // Only negative ids are rejected locally.
                if (id < 0)
                {
                    throw new System.ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(projectApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    projectApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // The generated team member reply is converted on the next line.
                    ProjectApiService.ProjectTeamMember result = await TaskExt.ContinueOnScope(projectApi.GetProjectTeamMemberAsync(credentials, id), scope);
                    return mappingHelper.GetLocalProjectTeamMember(result);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Async search for project team members, with the same paging, filter and return-field
        /// handling as the other finders.
        /// </summary>
        public async Task<List<ProjectTeamMemberFindResult>> FindProjectTeamMembersAsync(string conditions, string orderBy, int? limit, int? skip, bool? isOpen, List<string> returnFields)
        {
            try
            {
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(projectApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    projectApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // A null array tells the service that no specific fields were requested.
                    string[] returnFieldsArr = null;
                    if (returnFields != null && returnFields.Count > 0)
                    {
                        returnFieldsArr = returnFields.ToArray();
                    }
                    // Paging values of null are passed through rather than replaced with defaults.
                    FindProjectTeamMembersResponse result = await TaskExt.ContinueOnScope(projectApi.FindProjectTeamMembersAsync(credentials, conditions, orderBy, limit, skip, isOpen, returnFieldsArr), scope);
                    // No rows produce an empty list.
                    if (result.FindProjectTeamMembersResult == null || result.FindProjectTeamMembersResult.Length == 0)
                    {
                        return new List<ProjectTeamMemberFindResult>();
                    }
                    // Each row is mapped with GetLocalProjectTeamMemberFindResult.
                    return result.FindProjectTeamMembersResult.Select(r => mappingHelper.GetLocalProjectTeamMemberFindResult(r)).ToList();
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Async fetch of one project ticket by id.
        /// </summary>
        public async Task<ProjectTicket> GetProjectTicketAsync(int id)
        {
            try
            {
                // Negative ids are refused before setup.
                if (id < 0)
                {
                    throw new System.ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(projectApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    projectApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // projectTicketConverted holds the raw service reply here;
                    // GetLocalProjectTicket does the conversion on the next line.
                    ProjectApiService.ProjectTicket projectTicketConverted = await TaskExt.ContinueOnScope(projectApi.GetProjectTicketAsync(credentials, id), scope);
                    // The same mapper serves AddOrUpdateProjectTicketAsync.
                    return mappingHelper.GetLocalProjectTicket(projectTicketConverted);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Async search for project tickets, returning an empty list when nothing matches.
        /// </summary>
        public async Task<List<ProjectTicketFindResult>> FindProjectTicketsAsync(string conditions, string orderBy, int? limit, int? skip, bool? isOpen, List<string> returnFields)
        {
            try
            {
                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(projectApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    projectApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // An empty returnFields list is sent as null.
                    string[] returnFieldsArr = null;
                    if (returnFields != null && returnFields.Count > 0)
                    {
                        returnFieldsArr = returnFields.ToArray();
                    }
                    // Forwards the filter, ordering and paging values unchanged.
                    FindProjectTicketsResponse result = await TaskExt.ContinueOnScope(projectApi.FindProjectTicketsAsync(credentials, conditions, orderBy, limit, skip, isOpen, returnFieldsArr), scope);
                    // A null or zero-length reply both become an empty list.
                    if (result.FindProjectTicketsResult == null || result.FindProjectTicketsResult.Length == 0)
                    {
                        return new List<ProjectTicketFindResult>();
                    }
                    // Rows are converted by GetLocalProjectTicketFindResult and materialised
                    // inside the try.
                    return result.FindProjectTicketsResult.Select(r => mappingHelper.GetLocalProjectTicketFindResult(r)).ToList();
                }
            }
            catch (Exception e)
            {
                // Any failure reaches the awaiting caller through the faulted task.
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// <para>NON ASYNC</para>
        /// <para> Wrapper for FindProjects in ProjectApi.asmx </para>
        /// <para>Used to search Projects </para>
        /// </summary>
        /// <returns>List of ProjectFindResult</returns>
        /// <param name="conditions">Where clause condition used to find Projects. Fields for checking conditions can be found   here</param>
        /// <param name="orderBy">Used to specify what fields to order the results by. </param>
        /// <param name="limit">Number of records desired. </param>
        /// <param name="skip">Skip number of records before returning records. </param>
        /// <param name="isOpen">Whether to find projects with open statuses. (True: Returns only Projects in the open statuses, False: Returns Projects not in any open statuses) </param>
        /// <param name="returnFields">The fields you want returned for each result. Returns all the fields if no value is passed. The fields ID and Name  are returned by default. The available return fields can be found here</param>
        public List<ProjectFindResult> FindProjects(string conditions, string orderBy, int? limit, int? skip, bool? isOpen, List<string> returnFields)
        {
            // Blocking counterpart of FindProjectsAsync, with the same setup, header and
            // empty-result rules, but the call runs on the calling thread.
            try
            {
                setUrlIfNeeded();
                // A plain OperationContextScope is enough here because the call completes on the
                // same thread. The scope makes its context current and restores the previous one
                // when disposed.
                using (new OperationContextScope(projectApi.InnerChannel))
                {
                    // Same per-call header property as the async versions.
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    // Headers attach to the context the scope just made current.
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    // Reads the OperationTimeout property, which returns the same field the async
                    // methods copy.
                    projectApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // Null or empty returnFields again becomes a null array.
                    string[] returnFieldsArr = null;
                    if (returnFields != null && returnFields.Count > 0)
                    {
                        returnFieldsArr = returnFields.ToArray();
                    }
                    // The blocking client method returns the array directly instead of a response
                    // wrapper.
                    ProjectApiService.ProjectFindResult[] result = projectApi.FindProjects(credentials, conditions, orderBy, limit, skip, isOpen, returnFieldsArr);
                    // No rows give an empty list rather than null.
                    if (result == null || result.Length == 0)
                    {
                        return new List<ProjectFindResult>();
                    }
                    // Mapping runs eagerly here, so a mapping error is caught below.
                    return result.Select(r => mappingHelper.GetLocalProjectFindResult(r)).ToList();
                }
            }
            catch (Exception e)
            {
                // Unlike the async versions, the replacement exception is thrown synchronously at
                // the call site.
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// <para>NON ASYNC</para>
        /// <para> Wrapper for FindProjectCount in ProjectApi.asmx </para>
        /// <para>Used to search Projects </para>
        /// </summary>
        /// <returns>int representing the number of Projects resulting from the search</returns>
        /// <param name="conditions">Where clause condition used to find Projects. Fields for checking conditions can be found  here</param>
        /// <param name="isOpen">Whether to find Projects with open statuses. (True: Returns only Projects in the open statuses, False: Returns Projects not in any open statuses)</param>
        public int FindProjectCount(string conditions, bool? isOpen)
        {
            // Blocking count of matching projects; the service's integer is returned without
            // conversion.
            try
            {
                setUrlIfNeeded();
                // The scope wraps only this one synchronous call.
                using (new OperationContextScope(projectApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    projectApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // Returning from inside the using block still disposes the scope before
                    // control leaves the method.
                    return projectApi.FindProjectCount(credentials, conditions, isOpen);
                }
            }
            catch (Exception e)
            {
                // Errors are rethrown at once, after passing through GetAccurateException.
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// <para>NON ASYNC</para>
        /// <para>Wrapper for GetProjectWorkPlan in ProjectApi.asmx </para>
        /// <para>Used to get a Project Work Plan record in VelriRen</para>
        /// </summary>
        /// <returns>ProjectWorkPlan object</returns>
        /// <param name="id">ProjectWorkPlan ID</param>
        public ProjectWorkPlan GetProjectWorkPlan(int id){
            // Blocking fetch of a work plan by id.
            try
            {
                // The ArgumentException for a negative id is itself caught below and rethrown in
                // the form GetAccurateException gives it.
                if (id < 0)
                {
                    throw new System.ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (new OperationContextScope(projectApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    projectApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // Synchronous service call; the timeout set just before bounds how long it may
                    // block.
                    ProjectApiService.ProjectWorkPlan result = projectApi.GetProjectWorkPlan(credentials, id);
                    // Same conversion as GetProjectWorkPlanAsync.
                    return mappingHelper.GetLocalProjectWorkPlan(result);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// <para>NON ASYNC</para>
        /// <para>Wrapper for GetProject in ProjectApi.asmx </para>
        /// <para>Used to get a Project record in VelriRen</para>
        /// </summary>
        /// <returns>The project.</returns>
        /// <param name="id">ID</param>
        public Project GetProject(int id){
            // Blocking fetch of a project by id.
            try
            {
                // Zero passes; only negative ids are refused.
                if (id < 0)
                {
                    throw new System.ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (new OperationContextScope(projectApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    projectApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // The generated project reply is mapped on the next line.
                    ProjectApiService.Project result = projectApi.GetProject(credentials, id);
                    // The result is converted with GetLocalProject.
                    return mappingHelper.GetLocalProject(result);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// <para>NON ASYNC</para>
        /// <para>Wrapper for DeleteProject in ProjectApi.asmx </para>
        /// <para>Used to delete a Project record in VelriRen</para>
        /// </summary>
        /// <returns>void</returns>
        /// <param name="id">Project Record ID</param>
        public void DeleteProject(int id){
            // Blocking delete of a project. The method returns normally on success and throws
            // otherwise.
            try
            {

                // Validation precedes setup, so a bad id never creates the client.
                if (id < 0)
                {
                    throw new System.ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (new OperationContextScope(projectApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    projectApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // The service's reply, if any, is not inspected.
                    projectApi.DeleteProject(credentials, id);
                }
            }
            catch (Exception e)
            {
                // Failures surface synchronously through GetAccurateException.
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// <para>NON ASYNC</para>
        /// <para>Wrapper for DeleteProjectTicket in ProjectApi.asmx </para>
        /// <para>Used to delete a Project Ticket record in VelriRen</para>
        /// </summary>
        /// <returns>void</returns>
        /// <param name="ticketId">Project Ticket Id</param>
        public void DeleteProjectTicket(int ticketId){
            // Blocking delete of a project ticket.
            try
            {
                // Negative ticket ids are rejected locally.
                if (ticketId < 0)
                {
                    throw new System.ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (new OperationContextScope(projectApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    projectApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // Sends only the credentials and the ticket id.
                    projectApi.DeleteProjectTicket(credentials, ticketId);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// <para>NON ASYNC</para>
        /// <para>Wrapper for DeleteProjectPhase in ProjectApi.asmx </para>
        /// <para>Used to delete a Project Phase record in VelriRen</para>
        /// </summary>
        /// <returns>void</returns>
        /// <param name="id">Project Phase ID</param>
        public void DeleteProjectPhase(int id){
            // Blocking delete of a project phase.
            try
            {
                // A negative id stops the call before any network work.
                if (id < 0)
                {
                    throw new System.ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (new OperationContextScope(projectApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    projectApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // Completion without an exception is the only success signal.
                    projectApi.DeleteProjectPhase(credentials, id);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// <para>NON ASYNC</para>
        /// <para>Wrapper for DeleteProjectTeamMember in ProjectApi.asmx </para>
        /// <para>Used to delete a Project Team Member record in VelriRen</para>
        /// </summary>
        /// <returns>void</returns>
        /// <param name="id">Project Team Member ID</param>
        public void DeleteProjectTeamMember(int id){
            // Blocking delete of a project team member.
            try
            {

                // Negative ids are refused; zero is forwarded.
                if (id < 0)
                {
                    throw new System.ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (new OperationContextScope(projectApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    projectApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // The deletion is performed by the service; nothing is returned.
                    projectApi.DeleteProjectTeamMember(credentials, id);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// <para>NON ASYNC</para>
        /// <para>Wrapper for DeleteProjectContact in ProjectApi.asmx </para>
        /// <para>Used to delete a Project Contact record in VelriRen</para>
        /// </summary>
        /// <returns>void</returns>
        /// <param name="contactId">Contact ID</param>
        /// <param name="projectId">Project ID</param>
        public void DeleteProjectContact(int contactId, int projectId){
            // Blocking removal of a contact from a project.
            try
            {
                // Either id being negative rejects the call.
                if (contactId < 0 || projectId < 0)
                {
                    throw new System.ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (new OperationContextScope(projectApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    projectApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // Arguments go in the order contactId, projectId, matching the async variant.
                    projectApi.DeleteProjectContact(credentials, contactId, projectId);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// <para>NON ASYNC</para>
        /// <para>Wrapper for DeleteProjectNote in ProjectApi.asmx </para>
        /// <para>Used to delete a Project Note record in VelriRen</para>
        /// </summary>
        /// <returns>void</returns>
        /// <param name="id">ProjectNote ID</param>
        public void DeleteProjectNote(int id){
            // Blocking delete of a project note.
            try
            {
                // Only negative ids are caught here.
                if (id < 0)
                {
                    throw new System.ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (new OperationContextScope(projectApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    projectApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // The service call blocks until it finishes or OperationTimeout expires.
                    projectApi.DeleteProjectNote(credentials, id);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// <para>NON ASYNC</para>
        /// <para>Wrapper for ConvertServiceTicketToProjectTicket in ProjectApi.asmx </para>
        /// <para>Used to convert a Service Ticket record to a Project ticket record in VelriRen</para>
        /// </summary>
        /// <returns>ConvertServiceTicketToProjectTicket</returns>
        /// <param name="serviceTicketToProjectTicket">ConvertServiceTicketToProjectTicket object</param>
        public ConvertServiceTicketToProjectTicket ConvertServiceTicketToProjectTicket(ConvertServiceTicketToProjectTicket serviceTicketToProjectTicket){
            // Blocking conversion request. The service type is spelled out in full below because
            // this method shares its name with the library type.
            try
            {
                // Null is the only local check.
                if (serviceTicketToProjectTicket == null)
                {
                    throw new System.ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (new OperationContextScope(projectApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    projectApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // The request is mapped into a new service object before sending.
                    ProjectApiService.ConvertServiceTicketToProjectTicket convertSTPTicketConverted = mappingHelper.GetApiConvertServiceTicketToProjectTicket(serviceTicketToProjectTicket, new ProjectApiService.ConvertServiceTicketToProjectTicket());
                    // The reply is a distinct service object, which is mapped back on the next
                    // line.
                    ProjectApiService.ConvertServiceTicketToProjectTicket result = projectApi.ConvertServiceTicketToProjectTicket(credentials, convertSTPTicketConverted);
                    // The caller receives a library object built from the reply; the argument is
                    // not updated.
                    return mappingHelper.GetLocalConvertServiceTicketToProjectTicket(result);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// <para>NON ASYNC</para>
        /// <para>Wrapper for AddOrUpdateProjectNote in ProjectApi.asmx </para>
        /// <para>Used to add or update a Project Note record in VelriRen</para>
        /// </summary>
        /// <returns>ProjectNote</returns>
        /// <param name="projectNote">ProjectNote object</param>
        public ProjectNote AddOrUpdateProjectNote(ProjectNote projectNote){
            // Blocking add-or-update of a project note.
            try
            {
                // A null note throws before any setup.
                if (projectNote == null)
                {
                    throw new System.ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (new OperationContextScope(projectApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    projectApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // The mapper fills a new service note from the library note.
                    ProjectApiService.ProjectNote projectNoteConverted = mappingHelper.GetApiProjectNote(projectNote, new ProjectApiService.ProjectNote());
                    // The server decides whether this adds or updates.
                    ProjectApiService.ProjectNote result = projectApi.AddOrUpdateProjectNote(credentials, projectNoteConverted);
                    // The mapped reply carries any values the service assigned.
                    return mappingHelper.GetLocalProjectNote(result);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// <para>NON ASYNC</para>
        /// <para>Wrapper for AddOrUpdateProjectContact in ProjectApi.asmx </para>
        /// <para>Used to add or update a Project Contact record in VelriRen</para>
        /// </summary>
        /// <returns>ProjectContact</returns>
        /// <param name="projectContact">ProjectContact object</param>
        public ProjectContact AddOrUpdateProjectContact(ProjectContact projectContact){
            // Blocking add-or-update of a project contact.
            try
            {
                // Null contacts are refused.
                if (projectContact == null)
                {
                    throw new System.ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (new OperationContextScope(projectApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    projectApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // Converted into a fresh ProjectApiService.ProjectContact before sending.
                    ProjectApiService.ProjectContact projectContactConverted = mappingHelper.GetApiProjectContact(projectContact, new ProjectApiService.ProjectContact());
                    // The reply is mapped back with GetLocalProjectContact on the next line.
                    ProjectApiService.ProjectContact result = projectApi.AddOrUpdateProjectContact(credentials, projectContactConverted);
                    return mappingHelper.GetLocalProjectContact(result);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// <para>NON ASYNC</para>
        /// <para>Wrapper for AddOrUpdateProjectTeamMember in ProjectApi.asmx </para>
        /// <para>Used to add or update a Project Team Member record in VelriRen</para>
        /// </summary>
        /// <returns>ProjectTeamMember</returns>
        /// <param name="projectTeamMember">ProjectTeamMember object</param>
        public ProjectTeamMember AddOrUpdateProjectTeamMember(ProjectTeamMember projectTeamMember){
            // Blocking add-or-update of a project team member.
            try
            {
                // Only a null member is refused locally.
                if (projectTeamMember == null)
                {
                    throw new System.ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (new OperationContextScope(projectApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    projectApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // A new service object serves as the mapping target for each call.
                    ProjectApiService.ProjectTeamMember projectTeamMemberConverted = mappingHelper.GetApiProjectTeamMember(projectTeamMember, new ProjectApiService.ProjectTeamMember());
                    ProjectApiService.ProjectTeamMember result = projectApi.AddOrUpdateProjectTeamMember(credentials, projectTeamMemberConverted);
                    // Returns the service's version of the member.
                    return mappingHelper.GetLocalProjectTeamMember(result);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// <para>NON ASYNC</para>
        /// <para>Wrapper for AddOrUpdateProject in ProjectApi.asmx </para>
        /// <para>Used to add or update a Project record in VelriRen</para>
        /// </summary>
        /// <returns>Project</returns>
        /// <param name="project">Project Object</param>
        public Project AddOrUpdateProject(Project project){
            // Blocking add-or-update of a project.
            try
            {
                // A null project throws inside the try and is passed through GetAccurateException.
                if (project == null)
                {
                    throw new System.ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (new OperationContextScope(projectApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    projectApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // GetApiProject converts the library project into the generated type.
                    ProjectApiService.Project projectConverted = mappingHelper.GetApiProject(project, new ProjectApiService.Project());
                    ProjectApiService.Project result = projectApi.AddOrUpdateProject(credentials, projectConverted);
                    // The reply goes through the same GetLocalProject conversion as GetProject.
                    return mappingHelper.GetLocalProject(result);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// <para>NON ASYNC</para>
        /// <para>Wrapper for AddOrUpdateProjectPhase in ProjectApi.asmx </para>
        /// <para>Used to add or update a Project phase record in VelriRen</para>
        /// </summary>
        /// <returns>ProjectPhase</returns>
        /// <param name="projectPhase">ProjectPhase object</param>
        public ProjectPhase AddOrUpdateProjectPhase(ProjectPhase projectPhase){
            // Blocking add-or-update of a project phase.
            try
            {
                // Null is the only rejected input.
                if (projectPhase == null)
                {
                    throw new System.ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (new OperationContextScope(projectApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    projectApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // Copied into a new service phase before sending.
                    ProjectApiService.ProjectPhase projectPhaseConverted = mappingHelper.GetApiProjectPhase(projectPhase, new ProjectApiService.ProjectPhase());
                    ProjectApiService.ProjectPhase result = projectApi.AddOrUpdateProjectPhase(credentials, projectPhaseConverted);
                    // Returns the mapped reply rather than the argument.
                    return mappingHelper.GetLocalProjectPhase(result);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Blocking fetch of one project phase by id, with the same validation and mapping as
        /// GetProjectPhaseAsync.
        /// </summary>
        public ProjectPhase GetProjectPhase(int id){
            try
            {
                // Negative ids throw before setup.
                if (id < 0)
                {
                    throw new System.ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (new OperationContextScope(projectApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    projectApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // Synchronous call on the shared client with the current timeout.
                    ProjectApiService.ProjectPhase result = projectApi.GetProjectPhase(credentials, id);
                    // Converted with GetLocalProjectPhase.
                    return mappingHelper.GetLocalProjectPhase(result);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// <para>NON ASYNC</para>
        /// <para>Wrapper for AddOrUpdateProjectTicket in ProjectApi.asmx </para>
        /// <para>Used to add or update a Project Ticket record in VelriRen</para>
        /// </summary>
        /// <returns>ProjectTicket</returns>
        /// <param name="projectTicket">ProjectTicket object</param>
        public ProjectTicket AddOrUpdateProjectTicket(ProjectTicket projectTicket){
            // Blocking add-or-update of a project ticket.
            try
            {
                // A null ticket is refused.
                if (projectTicket == null)
                {
                    throw new System.ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (new OperationContextScope(projectApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    projectApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // The ticket is mapped into a fresh service object.
                    ProjectApiService.ProjectTicket projectTicketConverted = mappingHelper.GetApiProjectTicket(projectTicket, new ProjectApiService.ProjectTicket());
                    ProjectApiService.ProjectTicket result = projectApi.AddOrUpdateProjectTicket(credentials, projectTicketConverted);
                    // The caller gets the service's version of the ticket.
                    return mappingHelper.GetLocalProjectTicket(result);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// <para>NON ASYNC</para>
        /// <para>Wrapper for AddOrUpdateProjectWorkPlan in ProjectApi.asmx </para>
        /// <para>Used to add or update a Project Work Plan record in VelriRen</para>
        /// </summary>
        /// <returns>ProjectWorkPlan</returns>
        /// <param name="projectId">Project record ID</param>
        /// <param name="projectWorkPlan">ProjectWorkPlan object</param>
        public ProjectWorkPlan AddOrUpdateProjectWorkPlan(int projectId, ProjectWorkPlan projectWorkPlan){
            // Blocking add-or-update of a project's work plan.
            try
            {
                // Rejects a negative projectId or a null plan before any client work.
                if (projectId < 0 || projectWorkPlan == null)
                {
                    throw new System.ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (new OperationContextScope(projectApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    projectApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // Only the plan is mapped; the project id is sent as its own argument.
                    ProjectApiService.ProjectWorkPlan projectWorkPlanConverted = mappingHelper.GetApiProjectWorkPlan(projectWorkPlan, new ProjectApiService.ProjectWorkPlan());
                    // Argument order is credentials, projectId, then the mapped plan, as in the
                    // async variant.
                    ProjectApiService.ProjectWorkPlan result = projectApi.AddOrUpdateProjectWorkPlan(credentials, projectId, projectWorkPlanConverted);
                    return mappingHelper.GetLocalProjectWorkPlan(result);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>       
        /// <para>NON ASYNC</para>
        /// <para> Wrapper for FindPhases in ProjectApi.asmx </para>
        /// <para>Used to search Project phases </para>
        /// </summary>
        /// <returns>List of ProjectPhaseFindResults</returns>
        /// <param name="conditions">Where clause condition used to find Projects. Fields for checking conditions can be found   here</param>
        /// <param name="orderBy">Used to specify what fields to order the results by. </param>
        /// <param name="limit">Number of records desired. </param>
        /// <param name="skip">Skip number of records before returning records. </param>
        /// <param name="returnFields">The fields you want returned for each result. Returns all the fields if no value is passed. The fields ID and Name  are returned by default. The available return fields can be found here</param>
        public List<ProjectPhaseFindResults> FindPhases(string conditions, string orderBy, int? limit, int? skip, List<string> returnFields){
            // Blocking phase search; like FindPhasesAsync, it has no isOpen filter.
            try
            {
                // Lazy setup may run here on the first call.
                setUrlIfNeeded();
                using (new OperationContextScope(projectApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    projectApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // An empty returnFields list is sent as null.
                    string[] returnFieldsArr = null;
                    if (returnFields != null && returnFields.Count > 0)
                    {
                        returnFieldsArr = returnFields.ToArray();
                    }
                    // The blocking call returns the result array directly.
                    ProjectApiService.ProjectPhaseFindResults[] result = projectApi.FindPhases(credentials, conditions, orderBy, limit, skip, returnFieldsArr);
                    // Null and zero-length replies both give an empty list.
                    if (result == null || result.Length == 0)
                    {
                        return new List<ProjectPhaseFindResults>();
                    }
                    // Each row is mapped with GetLocalProjectPhaseFindResults inside the try.
                    return result.Select(r => mappingHelper.GetLocalProjectPhaseFindResults(r)).ToList();
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// <para>NON ASYNC</para>
        /// <para>Wrapper for GetProjectNote in ProjectApi.asmx </para>
        /// <para>Used to get a Project Note record in VelriRen</para>
        /// </summary>
        /// <returns>ProjectNote</returns>
        /// <param name="id">Project Note ID</param>
        public ProjectNote GetProjectNote(int id){
            // Blocking fetch of one project note by id.
            try
            {
                // Negative ids are refused locally.
                if (id < 0)
                {
                    throw new System.ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (new OperationContextScope(projectApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    projectApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // The generated note reply is converted on the next line.
                    ProjectApiService.ProjectNote result = projectApi.GetProjectNote(credentials, id);
                    return mappingHelper.GetLocalProjectNote(result);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// <para>NON ASYNC</para>
        /// <para> Wrapper for FindProjectNotes in ProjectApi.asmx </para>
        /// <para>Used to search Project Notes </para>
        /// </summary>
        /// <returns>List of ProjectNoteFindResult</returns>
        /// <param name="conditions">Where clause condition used to find Projects. Fields for checking conditions can be found   here</param>
        /// <param name="orderBy">Used to specify what fields to order the results by. </param>
        /// <param name="limit">Number of records desired. </param>
        /// <param name="skip">Skip number of records before returning records. </param>
        /// <param name="isOpen">Whether to find Projects with open statuses. (True: Returns only Projects in the open statuses, False: Returns Projects not in any open statuses)</param>
        /// <param name="returnFields">The fields you want returned for each result. Returns all the fields if no value is passed. The fields ID and Name  are returned by default. The available return fields can be found here</param>
        public List<ProjectNoteFindResult> FindProjectNotes(string conditions, string orderBy, int? limit, int? skip, bool? isOpen, List<string> returnFields){
            // Blocking search for project notes.
            try
            {
                setUrlIfNeeded();
                using (new OperationContextScope(projectApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    projectApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // Only a non-empty returnFields list is turned into an array.
                    string[] returnFieldsArr = null;
                    if (returnFields != null && returnFields.Count > 0)
                    {
                        returnFieldsArr = returnFields.ToArray();
                    }
                    // Filter, ordering and paging values are forwarded as given.
                    ProjectApiService.ProjectNoteFindResult[] result = projectApi.FindProjectNotes(credentials, conditions, orderBy, limit, skip, isOpen, returnFieldsArr);
                    // An empty reply produces an empty list.
                    if (result == null || result.Length == 0)
                    {
                        return new List<ProjectNoteFindResult>();
                    }
                    // Rows are converted one by one, in service order.
                    return result.Select(r => mappingHelper.GetLocalProjectNoteFindResult(r)).ToList();
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// <para>NON ASYNC</para>
        /// <para>Wrapper for GetProjectContact in ProjectApi.asmx </para>
        /// <para>Used to get a Project Contact record in VelriRen</para>
        /// </summary>
        /// <returns>ProjectContact</returns>
        /// <param name="id">Project Contact ID</param>
        public ProjectContact GetProjectContact(int id){
            // Blocking fetch of one project contact by id.
            try
            {
                // Negative ids throw before setup.
                if (id < 0)
                {
                    throw new System.ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (new OperationContextScope(projectApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    projectApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // The generated contact reply is mapped on the next line.
                    ProjectApiService.ProjectContact result = projectApi.GetProjectContact(credentials, id);
                    return mappingHelper.GetLocalProjectContact(result);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// <para>NON ASYNC</para>
        /// <para> Wrapper for FindProjectContacts in ProjectApi.asmx </para>
        /// <para>Used to search Project Contacts </para>
        /// </summary>
        /// <returns>List of ProjectContactFindResult</returns>
        /// <param name="conditions">Where clause condition used to find Projects. Fields for checking conditions can be found   here</param>
        /// <param name="orderBy">Used to specify what fields to order the results by. </param>
        /// <param name="limit">Number of records desired. </param>
        /// <param name="skip">Skip number of records before returning records. </param>
        /// <param name="isOpen">Whether to find Projects with open statuses. (True: Returns only Projects in the open statuses, False: Returns Projects not in any open statuses)</param>
        /// <param name="returnFields">The fields you want returned for each result. Returns all the fields if no value is passed. The fields ID and Name  are returned by default. The available return fields can be found here</param>
        public List<ProjectContactFindResult> FindProjectContacts(string conditions, string orderBy, int? limit, int? skip, bool? isOpen, List<string> returnFields){
            // Blocking search for project contacts.
            try
            {
                setUrlIfNeeded();
                using (new OperationContextScope(projectApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    projectApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // Null or empty returnFields becomes a null array.
                    string[] returnFieldsArr = null;
                    if (returnFields != null && returnFields.Count > 0)
                    {
                        returnFieldsArr = returnFields.ToArray();
                    }
                    // The service returns the rows as a plain array.
                    ProjectApiService.ProjectContactFindResult[] result = projectApi.FindProjectContacts(credentials, conditions, orderBy, limit, skip, isOpen, returnFieldsArr);
                    if (result == null || result.Length == 0)
                    {
                        // No rows give an empty list, never null.
                        return new List<ProjectContactFindResult>();
                    }
                    // Each row is converted with GetLocalProjectContactFindResult.
                    return result.Select(r => mappingHelper.GetLocalProjectContactFindResult(r)).ToList();
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// <para>NON ASYNC</para>
        /// <para>Wrapper for GetProjectTeamMember in ProjectApi.asmx </para>
        /// <para>Used to get a Project Team member record in VelriRen</para>
        /// </summary>
        /// <returns>ProjectTeamMember</returns>
        /// <param name="id">Project Team Member ID</param>
        public ProjectTeamMember GetProjectTeamMember(int id){
            // Blocking fetch of one project team member by id.
            try
            {
                // Only negative ids are rejected locally.
                if (id < 0)
                {
                    throw new System.ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (new OperationContextScope(projectApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    projectApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // The generated team member reply is converted on the next line.
                    ProjectApiService.ProjectTeamMember result = projectApi.GetProjectTeamMember(credentials, id);
                    return mappingHelper.GetLocalProjectTeamMember(result);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// <para>NON ASYNC</para>
        /// <para> Wrapper for FindProjectTeamMembers in ProjectApi.asmx </para>
        /// <para>Used to search Project Team Members </para>
        /// </summary>
        /// <returns>List of ProjectTeamMemberFindResult</returns>
        /// <param name="conditions">Where clause condition used to find Projects. Fields for checking conditions can be found   here</param>
        /// <param name="orderBy">Used to specify what fields to order the results by. </param>
        /// <param name="limit">Number of records desired. </param>
        /// <param name="skip">Skip number of records before returning records. </param>
        /// <param name="isOpen">Whether to find Projects with open statuses. (True: Returns only Projects in the open statuses, False: Returns Projects not in any open statuses)</param>
        /// <param name="returnFields">The fields you want returned for each result. Returns all the fields if no value is passed. The fields ID and Name  are returned by default. The available return fields can be found here</param>
        public List<ProjectTeamMemberFindResult> FindProjectTeamMembers(string conditions, string orderBy, int? limit, int? skip, bool? isOpen, List<string> returnFields){
            // Blocking search for project team members.
            try
            {
                setUrlIfNeeded();
                using (new OperationContextScope(projectApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    projectApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // An empty returnFields list is sent as null.
                    string[] returnFieldsArr = null;
                    if (returnFields != null && returnFields.Count > 0)
                    {
                        returnFieldsArr = returnFields.ToArray();
                    }
                    // All search arguments are passed through unchanged.
                    ProjectApiService.ProjectTeamMemberFindResult[] result = projectApi.FindProjectTeamMembers(credentials, conditions, orderBy, limit, skip, isOpen, returnFieldsArr);
                    if (result == null || result.Length == 0)
                    {
                        return new List<ProjectTeamMemberFindResult>();
                    }
                    // Rows are mapped eagerly, so a mapping error is caught below.
                    return result.Select(r => mappingHelper.GetLocalProjectTeamMemberFindResult(r)).ToList();
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// <para>NON ASYNC</para>
        /// <para>Wrapper for GetProjectTicket in ProjectApi.asmx </para>
        /// <para>Used to get a Project Ticket record in VelriRen</para>
        /// </summary>
        /// <returns>ProjectTicket</returns>
        /// <param name="id">ID</param>
        public ProjectTicket GetProjectTicket(int id){
            // Blocking fetch of one project ticket by id.
            try
            {
                // Negative ids throw inside the try and pass through GetAccurateException.
                if (id < 0)
                {
                    throw new System.ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                using (new OperationContextScope(projectApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    projectApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // The reply is converted with GetLocalProjectTicket on the next line.
                    ProjectApiService.ProjectTicket result = projectApi.GetProjectTicket(credentials, id);
                    return mappingHelper.GetLocalProjectTicket(result);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// <para>NON ASYNC</para>
        /// <para> Wrapper for FindProjectTickets in ProjectApi.asmx </para>
        /// <para>Used to search Project Tickets </para>
        /// </summary>
        /// <returns>List of ProjectTicketFindResult</returns>
        /// <param name="conditions">Where clause condition used to find Projects. Fields for checking conditions can be found   here</param>
        /// <param name="orderBy">Used to specify what fields to order the results by. </param>
        /// <param name="limit">Number of records desired. </param>
        /// <param name="skip">Skip number of records before returning records. </param>
        /// <param name="isOpen">Whether to find Projects with open statuses. (True: Returns only Projects in the open statuses, False: Returns Projects not in any open statuses)</param>
        /// <param name="returnFields">The fields you want returned for each result. Returns all the fields if no value is passed. The fields ID and Name  are returned by default. The available return fields can be found here</param>
        public List<ProjectTicketFindResult> FindProjectTickets(string conditions, string orderBy, int? limit, int? skip, bool? isOpen, List<string> returnFields){
            // Blocking search for project tickets.
            try
            {
                setUrlIfNeeded();
                using (new OperationContextScope(projectApi.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    projectApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // Null or empty returnFields becomes a null array.
                    string[] returnFieldsArr = null;
                    if (returnFields != null && returnFields.Count > 0)
                    {
                        returnFieldsArr = returnFields.ToArray();
                    }
                    // The blocking call returns the matching rows as an array.
                    ProjectApiService.ProjectTicketFindResult[] result = projectApi.FindProjectTickets(credentials, conditions, orderBy, limit, skip, isOpen, returnFieldsArr);
                    if (result == null || result.Length == 0)
                    {
                        return new List<ProjectTicketFindResult>();
                    }
                    // Each row is mapped with GetLocalProjectTicketFindResult, and a null or empty
                    // reply has already returned an empty list.
                    return result.Select(r => mappingHelper.GetLocalProjectTicketFindResult(r)).ToList();
                }
            }
            catch (Exception e)
            {
                // As in every blocking method, the replacement exception reaches the caller
                // synchronously.
                throw GetAccurateException(e);
            }
        }
    }
}
