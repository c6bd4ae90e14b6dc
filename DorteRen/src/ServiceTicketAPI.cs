/*
 * Wraps a generated SOAP client for a service-ticket web service and offers each operation in an
 * async form and a sync form. Both forms convert between the local model types and the proxy's
 * types through MappingHelper. The endpoint is resolved lazily: the first operation calls
 * setUrlIfNeeded, which builds the https uri once from the site and the codebase returned by
 * GetCodeBase. It then creates the client with a BasicHttpsBinding sized by
 * MaxReceivedMessageSize. Every operation validates its arguments, makes sure the client exists,
 * attaches a Cookie header and a clientId header inside an operation-context scope, applies
 * OperationTimeout, calls the proxy and maps the result back. Any exception raised along the way
 * is passed through GetAccurateException before it is rethrown.
 */
using DorteRen.ServiceTicketApiService;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Web.Services;
using System.Linq;
using System.Threading.Tasks;


namespace DorteRen
{
	/// <summary>
	/// Holds one lazily created SOAP client and the per-instance settings every operation reads.
	/// These are the credentials, site, company, cookie, client id, receive-size limit and timeout.
	/// The async and sync variants share this state, including the single client channel whose
	/// OperationTimeout each call overwrites just before it sends.
	/// </summary>
	public class ServiceTicketApi : VelriRenApiBase
	{
		/// <summary>
		/// Null until the first operation runs or until MaxReceivedMessageSize is assigned.
		/// setUrlIfNeeded creates it only while it is null, whereas resetSoapClient replaces it
		/// unconditionally.
		/// </summary>
		private ServiceTicketApiService.ServiceTicketApiSoapClient serviceTicketApi;
		/// <summary>
		/// Built once in the constructor from the company and the integrator login. It is passed as
		/// the first argument of every proxy call, so every request from this instance carries the
		/// same login.
		/// </summary>
		private readonly ApiCredentials credentials;
		/// <summary>
		/// Stays null until setUri runs. Both client-building paths call setUri first when the flag
		/// is unset, so the EndpointAddress is never built before the uri is assigned.
		/// </summary>
		private Uri uri = null;
		/// <summary>
		/// Copied into credentials.CompanyId and later used as an argument to GetCodeBase when the
		/// codebase segment is resolved.
		/// </summary>
		private readonly string _company = null;
		private readonly string _site = null;
		/// <summary>
		/// Appended after "cw-app-id=" to form the value of the Cookie header on every request.
		/// </summary>
		private readonly string _cookie = null;
        /// <summary>
        /// Sent verbatim as the clientId header. Unlike the other constructor arguments, it is not
        /// checked for null or empty.
        /// </summary>
        private readonly string _clientId = null;
		/// <summary>
		/// Set to true by setUri. After that the uri is not rebuilt for this instance, even when
		/// resetSoapClient rebuilds the client.
		/// </summary>
		private bool _wasUriSet = false;
		/// <summary>
		/// Cached result of GetCodeBase. setUri calls GetCodeBase only while this is null or empty.
		/// </summary>
		private string _codebase = null;
		/// <summary>
		/// Converts between the local model types and the ServiceTicketApiService proxy types in
		/// both directions. It also converts the KbSearchType enum by name.
		/// </summary>
		readonly MappingHelper mappingHelper;
		/// <summary>
		/// Kept as a long to match the binding property. It defaults to int.MaxValue (2147483647)
		/// and takes effect only when a client is constructed.
		/// </summary>
		private long _maxReceivedMessageSize;
		/// <summary>
		/// Defaults to one minute. Every call copies it onto the channel's OperationTimeout instead
		/// of fixing it in the binding.
		/// </summary>
		private TimeSpan _operationTimeout;

		/// <summary>
		/// Constructor of the api, default uri provided
		/// </summary>
		public ServiceTicketApi(string site, string company, string integratorLoginUserName, string integratorLoginPassword, string cookie, string clientId)
		{
			// Site, company, login name, password and cookie must all be non-empty, but clientId
			// is not checked. This throw is outside any try block, so the caller receives the
			// ArgumentException directly. That differs from the validation failures in the
			// operations, which go through GetAccurateException.
			if ((string.IsNullOrEmpty(site) || string.IsNullOrEmpty(company) || string.IsNullOrEmpty(integratorLoginUserName) || string.IsNullOrEmpty(integratorLoginPassword) || string.IsNullOrEmpty(cookie)))
			{
				throw new ArgumentException("All fields are required");
			}

			// The constructor does no endpoint or client work. Both are resolved on first use,
			// which is why _wasUriSet starts false.
			mappingHelper = new MappingHelper();
			_maxReceivedMessageSize = int.MaxValue;
			_operationTimeout = TimeSpan.FromMinutes(1);
			credentials = new ApiCredentials();
			_company = company;
			_site = RemoveProtocolIfPassed(site);
			_cookie = cookie;
            _clientId = clientId;
			_wasUriSet = false;

			// These three values travel inside every request as the ApiCredentials argument. They
			// are separate from the Cookie and clientId HTTP headers added per call.
			credentials.CompanyId = company;
			credentials.IntegratorLoginId = integratorLoginUserName;
			credentials.IntegratorPassword = integratorLoginPassword;

		}

		/// <summary>
		/// Alternative Constructor of the api, default uri provided
		/// </summary>
		public ServiceTicketApi(Credentials credentials): this(credentials.Site, credentials.Company, credentials.IntegratorLoginUsername, credentials.IntegratorLoginPassword, credentials.Cookie, credentials.ClientID)
		{}

		/// <summary>
		/// Called from the MaxReceivedMessageSize setter. It resolves the uri if that has not
		/// happened yet, then always replaces the current client with a new one whose binding uses
		/// maxReceive. From then on, operations use the new client.
		/// </summary>
		private void resetSoapClient(long maxReceive)
		{
			if (!_wasUriSet)
			{
				setUri();
			}

			// Only MaxReceivedMessageSize is set on the BasicHttpsBinding, and every other binding
			// setting keeps its default. This binding expects an https address, which matches the
			// scheme setUri writes.
			serviceTicketApi =
				new ServiceTicketApiSoapClient(
					new BasicHttpsBinding
					{
						MaxReceivedMessageSize = maxReceive
					}
					, new EndpointAddress(uri));
		}

		/// <summary>
		/// Builds the endpoint from the stored site and the codebase segment. It calls GetCodeBase
		/// only when no codebase is cached yet.
		/// </summary>
		private void setUri()
		{
			if (string.IsNullOrEmpty(_codebase))
			{
				_codebase = GetCodeBase(_site, _company);
			}

			// The codebase is concatenated with no separator before "apis/", so any slash it needs
			// must be part of the returned value. For site S and codebase "C/" the result is host
			// S with path /C/apis/2.0/ServiceTicketApi.asmx. An empty codebase gives path
			// /apis/2.0/ServiceTicketApi.asmx.
			uri = new Uri("https://" + _site + "/" + _codebase + "apis/2.0/ServiceTicketApi.asmx");
			// Once this flag is set, both setUrlIfNeeded and resetSoapClient skip setUri on every
			// later call.
			_wasUriSet = true;
		}

		/// <summary>
		/// Runs at the start of every operation, after argument validation. It resolves the uri on
		/// first use and creates the client only if none exists, so repeated calls reuse one client
		/// and its channel.
		/// </summary>
		private void setUrlIfNeeded()
		{
			if (!_wasUriSet)
			{
				setUri();
			}

			// If the MaxReceivedMessageSize setter already built a client through resetSoapClient,
			// that client is kept. This preserves the receive limit chosen through the property.
			if (serviceTicketApi == null)
			{
				serviceTicketApi =
					new ServiceTicketApiSoapClient(
						new BasicHttpsBinding
						{
							MaxReceivedMessageSize = _maxReceivedMessageSize
						}
						, new EndpointAddress(uri));
			}
		}


		/// <summary>
		/// Maximum size in Byte (Default = 2147483647)
		/// </summary>
		public long MaxReceivedMessageSize
		{
			get
			{
				return _maxReceivedMessageSize;
			}
			// Assigning this rebuilds the client at once, so the new limit applies from the next
			// call on. If the endpoint is not resolved yet, the assignment also runs setUri and
			// therefore GetCodeBase.
			set
			{
				_maxReceivedMessageSize = value;

				//Reset Soap Client 
				resetSoapClient(value);
			}
		}

		/// <summary>
		/// httpclient operation timeout 
		/// </summary>
		public TimeSpan OperationTimeout
		{
			get
			{
				return _operationTimeout;
			}
			// No rebuild is needed here, because each operation copies this value onto the channel
			// right before it sends.
			set
			{
				_operationTimeout = value;
			}
		}

		/// <summary>
		/// GetServiceTicket
		/// </summary>
		public async Task<ServiceTicket> GetServiceTicketAsync(int ticketId)
		{
			// The try also covers the argument check. The ArgumentException below therefore
			// reaches the caller only in the form GetAccurateException returns, which is not
			// necessarily an ArgumentException.
			try
			{
				//Validate
				if (ticketId < 0)
				{
					// Only negative ids are rejected; an id of 0 passes validation and is sent to
					// the service.
					throw new ArgumentException("Please enter all required parameters");
				}

				// This must run before the scope is opened. The scope is bound to
				// serviceTicketApi.InnerChannel, and the client stays null until this call creates
				// it on first use.
				setUrlIfNeeded();

				// Async methods open a FlowingOperationContextScope and pair it with
				// ContinueOnScope on the awaited call. The sync methods use a plain
				// OperationContextScope instead.
				using (var scope = new FlowingOperationContextScope(serviceTicketApi.InnerChannel))
				{
                    // The HTTP transport takes extra request headers from an
                    // HttpRequestMessageProperty stored under its Name key in the outgoing message
                    // properties. A fresh property carrying both headers is built for each call.
                    var requestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = requestProperty;
                    // Written onto the shared channel on every call, so a timeout change made
                    // between calls takes effect without rebuilding the client.
                    serviceTicketApi.InnerChannel.OperationTimeout = _operationTimeout;
                    

                    // The async proxy returns a response wrapper whose Body holds the result. The
                    // sync proxy call returns the value itself.
                    var response = await serviceTicketApi.GetServiceTicketAsync(credentials, ticketId)
						.ContinueOnScope(scope);
					// The proxy ServiceTicket found in the response body is converted into the
					// local ServiceTicket type before it is returned.
					return mappingHelper.GetLocalServiceTicket(response.Body.GetServiceTicketResult);
				}
			}
			catch (Exception ex)
			{
				// Every failure, whether from validation, the transport or the mapping, is
				// replaced by the exception GetAccurateException returns.
				throw GetAccurateException(ex);
			}
		}

		/// <summary>
		/// Method to Add or Update Service Ticket using Managed Identifier 
		/// </summary>
		public async Task<ServiceTicket> AddOrUpdateServiceTicketViaManagedIdentifierAsync(string managedIdentifier, ServiceTicket serviceTicket)
		{
			try
			{
				//Validate
				if (string.IsNullOrEmpty(managedIdentifier) || serviceTicket == null)
				{
					// An empty identifier or a null ticket is rejected before any client or
					// endpoint work is done.
					throw new ArgumentException("Please enter all required parameters");
				}

				setUrlIfNeeded();

				using (var scope = new FlowingOperationContextScope(serviceTicketApi.InnerChannel))
				{
                    var requestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = requestProperty;
                    serviceTicketApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // The local ticket is mapped onto a newly created proxy ServiceTicket, and
                    // that proxy object is what gets sent.
                    ServiceTicketApiService.ServiceTicket st = mappingHelper.GetApiServiceTicket(serviceTicket, new ServiceTicketApiService.ServiceTicket());
					// The arguments are the shared credentials, then the managed identifier, then
					// the mapped proxy ticket.
					var response = await serviceTicketApi.AddOrUpdateServiceTicketViaManagedIdentifierAsync(credentials, managedIdentifier, st)
						.ContinueOnScope(scope);
					// The method maps back and returns the ticket found in the response, not the
					// object that was sent.
					return mappingHelper.GetLocalServiceTicket(response.Body.AddOrUpdateServiceTicketViaManagedIdentifierResult);
				}
			}
			catch (Exception ex)
			{
				throw GetAccurateException(ex);
			}
		}

		/// <summary>
		/// Method to Add or Update Service Ticket using Company Identifier 
		/// </summary>
		public async Task<ServiceTicket> AddOrUpdateServiceTicketViaCompanyIdentifierAsync(string companyIdentifier, ServiceTicket serviceTicket)
		{
			try
			{
				//Validate
				if (string.IsNullOrEmpty(companyIdentifier) || serviceTicket == null)
				{
					// Follows the managed-identifier variant step for step; only the identifier
					// argument and the proxy operation differ.
					throw new ArgumentException("Please enter all required parameters");
				}

				setUrlIfNeeded();

				using (var scope = new FlowingOperationContextScope(serviceTicketApi.InnerChannel))
				{
                    var requestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = requestProperty;
                    serviceTicketApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // As in the managed-identifier variant, the local ticket is mapped onto a
                    // fresh proxy object before the call.
                    ServiceTicketApiService.ServiceTicket st = mappingHelper.GetApiServiceTicket(serviceTicket, new ServiceTicketApiService.ServiceTicket());
					var response = await serviceTicketApi.AddOrUpdateServiceTicketViaCompanyIdentifierAsync(credentials, companyIdentifier, st)
						.ContinueOnScope(scope);
					// The response ticket is read from the company-identifier result field of the
					// body.
					return mappingHelper.GetLocalServiceTicket(response.Body.AddOrUpdateServiceTicketViaCompanyIdentifierResult);
				}
			}
			catch (Exception ex)
			{
				throw GetAccurateException(ex);
			}
		}

		/// <summary>
		/// Method to Delete Service Ticket using TicketId 
		/// </summary>
		public async Task DeleteServiceTicketAsync(int ticketId)
		{
			try
			{
				//Validate
				if (ticketId < 0)
				{
					// An id of 0 is accepted; only negative ids stop the call before any request
					// is made.
					throw new ArgumentException("Please enter all required parameters");
				}

				setUrlIfNeeded();

				using (var scope = new FlowingOperationContextScope(serviceTicketApi.InnerChannel))
				{
                    var requestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = requestProperty;
                    serviceTicketApi.InnerChannel.OperationTimeout = _operationTimeout;

                    // Nothing is read from the response. The task completes when the service call
                    // does, and a failure surfaces through the catch below.
                    await serviceTicketApi.DeleteServiceTicketAsync(credentials, ticketId)
						.ContinueOnScope(scope);
				}
			}
			catch (Exception ex)
			{
				throw GetAccurateException(ex);
			}
		}

		/// <summary>
		/// Method to Find Service Tickets 
		/// </summary>
		public async Task<List<TicketFindResult>> FindServiceTicketsAsync(string conditions, string orderBy, int? limit, int? skip, bool? isOpen, List<string> returnFields)
		{
			try
			{
				// There is no argument check here. Conditions, orderBy and the nullable limit,
				// skip and isOpen values are all forwarded unchanged, including nulls.
				setUrlIfNeeded();

				using (var scope = new FlowingOperationContextScope(serviceTicketApi.InnerChannel))
				{
                    var requestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = requestProperty;
                    serviceTicketApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // The service always receives an ArrayOfString. When returnFields is null or
                    // empty, that array is simply sent empty.
                    var arrayReturnFields = new ArrayOfString();
					if (returnFields != null && returnFields.Count > 0)
					{
						foreach (var field in returnFields)
						{
							arrayReturnFields.Add(field);
						}
					}

					// The paging values limit and skip are passed as nullable ints exactly as the
					// caller supplied them.
					var response = await serviceTicketApi.FindServiceTicketsAsync(credentials, conditions, orderBy, limit, skip, isOpen, arrayReturnFields)
						.ContinueOnScope(scope);
					// A null or empty result is turned into an empty list, so this method does not
					// return null. Otherwise each proxy result is mapped in the order the service
					// returned it.
					if (response.Body.FindServiceTicketsResult != null && response.Body.FindServiceTicketsResult.Count > 0)
					{
						return response.Body.FindServiceTicketsResult.Select(r =>
						{
							return mappingHelper.GetLocalTicketFindResult(r);
						}).ToList();
					}
					return new List<TicketFindResult>();
				}
			}
			catch (Exception ex)
			{
				throw GetAccurateException(ex);
			}
		}

		/// <summary>
		/// Method to Find Service Ticket Count
		/// </summary>
		public async Task<Int32> FindServiceTicketCountAsync(string conditions, bool? isOpen)
		{
			try
			{
				// No validation is done, so conditions may be null or empty and is forwarded as
				// given.
				setUrlIfNeeded();

				using (var scope = new FlowingOperationContextScope(serviceTicketApi.InnerChannel))
				{
                    var requestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = requestProperty;
                    serviceTicketApi.InnerChannel.OperationTimeout = _operationTimeout;
                    var response = await serviceTicketApi.FindServiceTicketCountAsync(credentials, conditions, isOpen)
						.ContinueOnScope(scope);
					// The count is returned exactly as the service reports it, with no mapping.
					return response.Body.FindServiceTicketCountResult;
				}
			}
			catch (Exception ex)
			{
				throw GetAccurateException(ex);
			}
		}

		/// <summary>
		/// Method to Get the Service Statuses
		/// </summary>
		public async Task<List<string>> GetServiceStatusesAsync(int ticketId)
		{
			try
			{
				//Validate
				if (ticketId < 0)
				{
					// Only a negative ticket id is rejected; 0 goes through to the service.
					throw new ArgumentException("Please enter all required parameters");
				}

				setUrlIfNeeded();

				using (var scope = new FlowingOperationContextScope(serviceTicketApi.InnerChannel))
				{
                    var requestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = requestProperty;
                    serviceTicketApi.InnerChannel.OperationTimeout = _operationTimeout;
                    var response = await serviceTicketApi.GetServiceStatusesAsync(credentials, ticketId)
						.ContinueOnScope(scope);
					// Returned exactly as the response body holds it, without the null-to-empty
					// replacement the other list operations apply. If the body's list is null, so
					// is the result.
					return response.Body.GetServiceStatusesResult;
				}
			}
			catch (Exception ex)
			{
				throw GetAccurateException(ex);
			}
		}

		/// <summary>
		/// Method to search the Knowledgebase
		/// </summary>
		public async Task<List<KnowledgeBaseResult>> SearchKnowledgebaseAsync(string searchTerms, KbSearchType searchType, DateTime? searchStart, int? companyId, int? limit, int? skip)
		{
			try
			{
				//Validate
				if (string.IsNullOrEmpty(searchTerms) || !searchStart.HasValue || !companyId.HasValue || !limit.HasValue || !skip.HasValue)
				{
					// The parameters are declared nullable, yet searchTerms, searchStart,
					// companyId, limit and skip are all required here. searchType is a
					// non-nullable enum, so it is always present.
					throw new ArgumentException("Please enter all required parameters");
				}

				setUrlIfNeeded();

				using (var scope = new FlowingOperationContextScope(serviceTicketApi.InnerChannel))
				{
                    var requestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = requestProperty;
                    serviceTicketApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // The local KbSearchType is handed to GetEnumValue as its name string, not its
                    // numeric value, to obtain the proxy's KbSearchType.
                    var searchTypeProcessed = mappingHelper.GetEnumValue<ServiceTicketApiService.KbSearchType>(searchType.ToString());
					var response = await serviceTicketApi.SearchKnowledgebaseAsync(credentials, searchTerms, searchTypeProcessed, searchStart, companyId, limit, skip)
						.ContinueOnScope(scope);
					// An absent or empty result list becomes an empty local list; otherwise each
					// entry is mapped through GetLocalKnowledgeBaseResult.
					if (response.Body.SearchKnowledgebaseResult != null && response.Body.SearchKnowledgebaseResult.Count > 0)
					{
						return response.Body.SearchKnowledgebaseResult.Select(r =>
						{
							return mappingHelper.GetLocalKnowledgeBaseResult(r);
						}).ToList();
					}
					return new List<KnowledgeBaseResult>();
				}
			}
			catch (Exception ex)
			{
				throw GetAccurateException(ex);
			}
		}

		/// <summary>
		/// Method to get SearchKnowledgebase Count
		/// </summary>
		public async Task<Int32> SearchKnowledgebaseCountAsync(string searchTerms, KbSearchType searchType, DateTime? searchStart, int? companyId)
		{
			try
			{
				//Validate
				if (string.IsNullOrEmpty(searchTerms) || !searchStart.HasValue || !companyId.HasValue)
				{
					// Requires the same values as SearchKnowledgebaseAsync except limit and skip,
					// which this method does not take.
					throw new ArgumentException("Please enter all required parameters");
				}

				setUrlIfNeeded();

				using (var scope = new FlowingOperationContextScope(serviceTicketApi.InnerChannel))
				{
                    var requestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = requestProperty;
                    serviceTicketApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // The search type is converted by name exactly as in SearchKnowledgebaseAsync
                    // before the count request is sent.
                    var searchTypeProcessed = mappingHelper.GetEnumValue<ServiceTicketApiService.KbSearchType>(searchType.ToString());
					var response = await serviceTicketApi.SearchKnowledgebaseCountAsync(credentials, searchTerms, searchTypeProcessed, searchStart, companyId)
						.ContinueOnScope(scope);
					// The count from the body is returned as an Int32 with no mapping.
					return response.Body.SearchKnowledgebaseCountResult;
				}
			}
			catch (Exception ex)
			{
				throw GetAccurateException(ex);
			}
		}

		/// <summary>
		/// Method to Delete Ticket Document
		/// </summary>
		public async Task DeleteTicketDocumentAsync(int id, int ticketId)
		{
			try
			{
				//Validate
				if (id < 0 || ticketId < 0)
				{
					// Both ids must be non-negative; if either is negative, the call is rejected.
					throw new ArgumentException("Please enter all required parameters");
				}

				setUrlIfNeeded();

				using (var scope = new FlowingOperationContextScope(serviceTicketApi.InnerChannel))
				{
                    var requestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = requestProperty;
                    serviceTicketApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // The document id goes before the ticket id in the proxy call, matching this
                    // method's parameter order.
                    await serviceTicketApi.DeleteTicketDocumentAsync(credentials, id, ticketId)
						.ContinueOnScope(scope);
				}
			}
			catch (Exception ex)
			{
				throw GetAccurateException(ex);
			}
		}

		/// <summary>
		/// Method to Get Ticket Product List
		/// </summary>
		public async Task<List<TicketProduct>> GetTicketProductListAsync(int ticketId)
		{
			try
			{
				//Validate
				if (ticketId < 0)
				{
					// A negative ticket id is rejected here; 0 passes.
					throw new ArgumentException("Please enter all required parameters");
				}

				setUrlIfNeeded();

				using (var scope = new FlowingOperationContextScope(serviceTicketApi.InnerChannel))
				{
                    var requestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = requestProperty;
                    serviceTicketApi.InnerChannel.OperationTimeout = _operationTimeout;
                    var response = await serviceTicketApi.GetTicketProductListAsync(credentials, ticketId)
						.ContinueOnScope(scope);
					// A null or empty product list from the service becomes an empty local list
					// rather than null.
					if (response.Body.GetTicketProductListResult != null && response.Body.GetTicketProductListResult.Count > 0)
					{
						return response.Body.GetTicketProductListResult.Select(r =>
						{
							return mappingHelper.GetLocalTicketProduct(r);
						}).ToList();
					}
					return new List<TicketProduct>();
				}
			}
			catch (Exception ex)
			{
				throw GetAccurateException(ex);
			}
		}

		/// <summary>
		/// Method to add or update product to Service Ticket
		/// </summary>
		public async Task<TicketProduct> AddOrUpdateTicketProductAsync(TicketProduct ticketProduct)
		{
			try
			{
				//Validate
				if (ticketProduct == null)
				{
					// Only a null product is rejected; its fields are not inspected here.
					throw new ArgumentException("Please enter all required parameters");
				}

				setUrlIfNeeded();

				using (var scope = new FlowingOperationContextScope(serviceTicketApi.InnerChannel))
				{
                    var requestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = requestProperty;
                    serviceTicketApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // The local product is mapped onto a new proxy TicketProduct before it is
                    // sent.
                    ServiceTicketApiService.TicketProduct tp = mappingHelper.GetApiTicketProduct(ticketProduct, new ServiceTicketApiService.TicketProduct());
					var response = await serviceTicketApi.AddOrUpdateTicketProductAsync(credentials, tp)
						.ContinueOnScope(scope);
					// The product in the response is mapped back and returned, not the instance
					// that was sent.
					return mappingHelper.GetLocalTicketProduct(response.Body.AddOrUpdateTicketProductResult);
				}
			}
			catch (Exception ex)
			{
				throw GetAccurateException(ex);
			}
		}

		/// <summary>
		/// Method to Delete Ticket Product
		/// </summary>
		public async Task DeleteTicketProductAsync(int id, int ticketId)
		{
			try
			{
				//Validate
				if (id < 0 || ticketId < 0)
				{
					// Both the product id and the ticket id must be non-negative.
					throw new ArgumentException("Please enter all required parameters");
				}

				setUrlIfNeeded();

				using (var scope = new FlowingOperationContextScope(serviceTicketApi.InnerChannel))
				{
                    var requestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = requestProperty;
                    serviceTicketApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // The product id comes before the ticket id in the proxy call. No result is
                    // read.
                    await serviceTicketApi.DeleteTicketProductAsync(credentials, id, ticketId)
						.ContinueOnScope(scope);
				}
			}
			catch (Exception ex)
			{
				throw GetAccurateException(ex);
			}
		}

		/// <summary>
		/// Method to Get Ticket Documents
		/// </summary>
		public async Task<List<DocumentInfo>> GetTicketDocumentsAsync(int ticketId)
		{
			try
			{
				//Validate
				if (ticketId < 0)
				{
					// A negative ticket id stops the call; 0 is allowed.
					throw new ArgumentException("Please enter all required parameters");
				}

				setUrlIfNeeded();

				using (var scope = new FlowingOperationContextScope(serviceTicketApi.InnerChannel))
				{
                    var requestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = requestProperty;
                    serviceTicketApi.InnerChannel.OperationTimeout = _operationTimeout;
                    var response = await serviceTicketApi.GetTicketDocumentsAsync(credentials, ticketId)
						.ContinueOnScope(scope);
					// A null or empty document list becomes an empty local list; otherwise each
					// entry is mapped in order.
					if (response.Body.GetTicketDocumentsResult != null && response.Body.GetTicketDocumentsResult.Count > 0)
					{
						return response.Body.GetTicketDocumentsResult.Select(r =>
						{
							return mappingHelper.GetLocalDocumentInfo(r);
						}).ToList();
					}
					return new List<DocumentInfo>();
				}
			}
			catch (Exception ex)
			{
				throw GetAccurateException(ex);
			}
		}

		/// <summary>
		/// Method to Get Document
		/// </summary>
		public async Task<DocumentInfo> GetDocumentAsync(int documentId)
		{
			try
			{
				//Validate
				if (documentId < 0)
				{
					// A negative document id is rejected; 0 is sent.
					throw new ArgumentException("Please enter all required parameters");
				}

				setUrlIfNeeded();

				using (var scope = new FlowingOperationContextScope(serviceTicketApi.InnerChannel))
				{
                    var requestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = requestProperty;
                    serviceTicketApi.InnerChannel.OperationTimeout = _operationTimeout;
                    var response = await serviceTicketApi.GetDocumentAsync(credentials, documentId)
						.ContinueOnScope(scope);
					// The document in the response body is mapped directly, with no null check in
					// this method.
					return mappingHelper.GetLocalDocumentInfo(response.Body.GetDocumentResult);
				}
			}
			catch (Exception ex)
			{
				throw GetAccurateException(ex);
			}
		}

		/// <summary>
		/// Method to add or update Ticket Note
		/// </summary>
		public async Task<TicketNote> AddOrUpdateTicketNoteAsync(TicketNote note, int ticketId)
		{
			try
			{
				//Validate
				if (note == null || ticketId < 0)
				{
					// The note must be non-null and the ticket id non-negative. The ticket id
					// travels as a separate argument, not inside the note.
					throw new ArgumentException("Please enter all required parameters");
				}

				setUrlIfNeeded();

				using (var scope = new FlowingOperationContextScope(serviceTicketApi.InnerChannel))
				{
                    var requestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = requestProperty;
                    serviceTicketApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // The local note is mapped onto a fresh proxy TicketNote before it is sent.
                    ServiceTicketApiService.TicketNote tn = mappingHelper.GetApiTicketNote(note, new ServiceTicketApiService.TicketNote());
					var response = await serviceTicketApi.AddOrUpdateTicketNoteAsync(credentials, tn, ticketId)
						.ContinueOnScope(scope);
					// The note in the response is mapped back and returned.
					return mappingHelper.GetLocalTicketNote(response.Body.AddOrUpdateTicketNoteResult);
				}
			}
			catch (Exception ex)
			{
				throw GetAccurateException(ex);
			}
		}

		/// <summary>
		/// Method to Add List of DocumentInfo to Ticket
		/// </summary>
		public async Task<List<DocumentInfo>> AddTicketDocumentsAsync(int ticketId, List<DocumentInfo> ticketDocumentsInfo)
		{
			try
			{
				//Validate
				if (ticketId < 0 || ticketDocumentsInfo == null)
				{
					// A null list is rejected, but an empty list is allowed and leads to an empty
					// list being sent.
					throw new ArgumentException("Please enter all required parameters");
				}

				setUrlIfNeeded();

				using (var scope = new FlowingOperationContextScope(serviceTicketApi.InnerChannel))
				{
                    var requestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = requestProperty;
                    serviceTicketApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // The proxy list is built up front, so an empty input still sends an empty
                    // list and never null.
                    List<ServiceTicketApiService.DocumentInfo> documents = new List<ServiceTicketApiService.DocumentInfo>();
					if (ticketDocumentsInfo != null && ticketDocumentsInfo.Count > 0)
					{
						foreach (DocumentInfo document in ticketDocumentsInfo)
						{
							// Each local DocumentInfo is mapped onto its own new proxy
							// DocumentInfo, keeping the input order.
							documents.Add(mappingHelper.GetApiDocumentInfo(document, new ServiceTicketApiService.DocumentInfo()));
						}
					}
					var response = await serviceTicketApi.AddTicketDocumentsAsync(credentials, ticketId, documents)
						.ContinueOnScope(scope);
					// A null or empty response list becomes an empty local list; otherwise the
					// returned documents are mapped back in order.
					if (response.Body.AddTicketDocumentsResult != null && response.Body.AddTicketDocumentsResult.Count > 0)
					{
						return response.Body.AddTicketDocumentsResult.Select(r =>
						{
							return mappingHelper.GetLocalDocumentInfo(r);
						}).ToList();
					}
					return new List<DocumentInfo>();
				}
			}
			catch (Exception ex)
			{
				throw GetAccurateException(ex);
			}
		}

		/// <summary>
		/// Method to Add Service Ticket to Knowledgebase
		/// </summary>
		public async Task AddServiceTicketToKnowledgebaseAsync(int ticketId, int? knowledgebaseCategoryId, int? knowledgebaseSubCategoryId, bool? allowPortalView)
		{
			try
			{
				//Validate
				if (ticketId < 0)
				{
					// Only ticketId is checked. The category, subcategory and portal flag may be
					// null and are forwarded as null.
					throw new ArgumentException("Please enter all required parameters");
				}

				setUrlIfNeeded();

				using (var scope = new FlowingOperationContextScope(serviceTicketApi.InnerChannel))
				{
                    var requestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = requestProperty;
                    serviceTicketApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // The call returns nothing to read; completion or a failure passed through
                    // GetAccurateException is the only outcome.
                    await serviceTicketApi.AddServiceTicketToKnowledgebaseAsync(credentials, ticketId, knowledgebaseCategoryId, knowledgebaseSubCategoryId, allowPortalView)
						.ContinueOnScope(scope);
				}
			}
			catch (Exception ex)
			{
				throw GetAccurateException(ex);
			}
		}
		/// <summary>
		/// GetServiceTicket
		/// </summary>
		public ServiceTicket GetServiceTicket(int ticketId)
		{
			try
			{
				//Validate
				if (ticketId < 0)
				{
					// Same rule as the async form: only a negative ticket id is rejected.
					throw new ArgumentException("Please enter all required parameters");
				}

				setUrlIfNeeded();

				// Disposing this OperationContextScope at the end of the block restores the
				// previous OperationContext. The headers set inside therefore apply only to the
				// call made within the block.
				using (new OperationContextScope(serviceTicketApi.InnerChannel))
				{
                    var requestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    // Reads the OperationTimeout property, which returns the same
                    // _operationTimeout field the async methods read.
                    serviceTicketApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // The sync proxy returns the proxy ticket directly rather than a response
                    // wrapper with a Body.
                    ServiceTicketApiService.ServiceTicket result = serviceTicketApi.GetServiceTicket(credentials, ticketId);
					return mappingHelper.GetLocalServiceTicket(result);
				}
			}
			catch (Exception ex)
			{
				throw GetAccurateException(ex);
			}
		}

		/// <summary>
		/// Method to Add or Update Service Ticket using Managed Identifier 
		/// </summary>
		public ServiceTicket AddOrUpdateServiceTicketViaManagedIdentifier(string managedIdentifier, ServiceTicket serviceTicket)
		{
			try
			{
				//Validate
				if (string.IsNullOrEmpty(managedIdentifier) || serviceTicket == null)
				{
					// Same checks as the async variant. A failure here still goes through the
					// catch and GetAccurateException.
					throw new ArgumentException("Please enter all required parameters");
				}

				setUrlIfNeeded();

				using (new OperationContextScope(serviceTicketApi.InnerChannel))
				{
                    var requestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    serviceTicketApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // The local ticket is mapped onto a new proxy ServiceTicket, and only that
                    // proxy object is sent.
                    ServiceTicketApiService.ServiceTicket st = mappingHelper.GetApiServiceTicket(serviceTicket, new ServiceTicketApiService.ServiceTicket());
					ServiceTicketApiService.ServiceTicket result = serviceTicketApi.AddOrUpdateServiceTicketViaManagedIdentifier(credentials, managedIdentifier, st);
					// The ticket returned by the service is mapped back, not the one that was
					// sent.
					return mappingHelper.GetLocalServiceTicket(result);
				}
			}
			catch (Exception ex)
			{
				throw GetAccurateException(ex);
			}
		}

		/// <summary>
		/// Method to Add or Update Service Ticket using Company Identifier 
		/// </summary>
		public ServiceTicket AddOrUpdateServiceTicketViaCompanyIdentifier(string companyIdentifier, ServiceTicket serviceTicket)
		{
			try
			{
				//Validate
				if (string.IsNullOrEmpty(companyIdentifier) || serviceTicket == null)
				{
					// Rejects an empty company identifier or a null ticket before any client work.
					throw new ArgumentException("Please enter all required parameters");
				}

				setUrlIfNeeded();

				using (new OperationContextScope(serviceTicketApi.InnerChannel))
				{
                    var requestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    serviceTicketApi.InnerChannel.OperationTimeout = OperationTimeout;
                    ServiceTicketApiService.ServiceTicket st = mappingHelper.GetApiServiceTicket(serviceTicket, new ServiceTicketApiService.ServiceTicket());
					// Sends the shared credentials, the company identifier and the mapped ticket,
					// and receives the proxy ticket directly.
					ServiceTicketApiService.ServiceTicket result = serviceTicketApi.AddOrUpdateServiceTicketViaCompanyIdentifier(credentials, companyIdentifier, st);
					return mappingHelper.GetLocalServiceTicket(result);
				}
			}
			catch (Exception ex)
			{
				throw GetAccurateException(ex);
			}
		}

		/// <summary>
		/// Method to Delete Service Ticket using TicketId 
		/// </summary>
		public void DeleteServiceTicket(int ticketId)
		{
			try
			{
				//Validate
				if (ticketId < 0)
				{
					// Negative ids are rejected; 0 is sent.
					throw new ArgumentException("Please enter all required parameters");
				}

				setUrlIfNeeded();

				using (new OperationContextScope(serviceTicketApi.InnerChannel))
				{
                    var requestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    serviceTicketApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // Returns as soon as the proxy call completes; there is no result to map.
                    serviceTicketApi.DeleteServiceTicket(credentials, ticketId);
				}
			}
			catch (Exception ex)
			{
				throw GetAccurateException(ex);
			}
		}

		/// <summary>
		/// Method to Find Service Tickets 
		/// </summary>
		public List<TicketFindResult> FindServiceTickets(string conditions, string orderBy, int? limit, int? skip, bool? isOpen, List<string> returnFields)
		{
			try
			{
				// As in the async search, no parameter is validated and nulls are forwarded
				// unchanged.
				setUrlIfNeeded();

				using (new OperationContextScope(serviceTicketApi.InnerChannel))
				{
                    var requestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    serviceTicketApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // Always sends an ArrayOfString, which stays empty when returnFields is null
                    // or has no entries.
                    ArrayOfString arrayReturnFields = new ArrayOfString();
					if (returnFields != null && returnFields.Count > 0)
					{
						foreach (string field in returnFields)
						{
							arrayReturnFields.Add(field);
						}
					}

					List<ServiceTicketApiService.TicketFindResult> result = serviceTicketApi.FindServiceTickets(credentials, conditions, orderBy, limit, skip, isOpen, arrayReturnFields);
					// A null or empty result gives a new empty list; otherwise each entry is
					// mapped in order.
					if (result != null && result.Count > 0)
					{
						return result.Select(r =>
						{
							return mappingHelper.GetLocalTicketFindResult(r);
						}).ToList();
					}
					return new List<TicketFindResult>();
				}
			}
			catch (Exception ex)
			{
				throw GetAccurateException(ex);
			}
		}

		/// <summary>
		/// Method to Find Service Ticket Count
		/// </summary>
		public Int32 FindServiceTicketCount(string conditions, bool? isOpen)
		{
			try
			{
				setUrlIfNeeded();

				using (new OperationContextScope(serviceTicketApi.InnerChannel))
				{
                    var requestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    serviceTicketApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // The count is returned straight from the proxy inside the scope, and the
                    // scope is disposed after the value is produced.
                    return serviceTicketApi.FindServiceTicketCount(credentials, conditions, isOpen);
				}
			}
			catch (Exception ex)
			{
				throw GetAccurateException(ex);
			}
		}

		/// <summary>
		/// Method to Get the Service Statuses
		/// </summary>
		public List<string> GetServiceStatuses(int ticketId)
		{
			try
			{
				//Validate
				if (ticketId < 0)
				{
					// Only a negative ticket id is rejected.
					throw new ArgumentException("Please enter all required parameters");
				}

				setUrlIfNeeded();

				using (new OperationContextScope(serviceTicketApi.InnerChannel))
				{
                    var requestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    serviceTicketApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // No mapping and no null replacement: the proxy's list is handed back
                    // unchanged.
                    return serviceTicketApi.GetServiceStatuses(credentials, ticketId);
				}
			}
			catch (Exception ex)
			{
				throw GetAccurateException(ex);
			}
		}

		/// <summary>
		/// Method to search the Knowledgebase
		/// </summary>
		public List<KnowledgeBaseResult> SearchKnowledgebase(string searchTerms, KbSearchType searchType, DateTime? searchStart, int? companyId, int? limit, int? skip)
		{
			try
			{
				//Validate
				if (string.IsNullOrEmpty(searchTerms) || !searchStart.HasValue || !companyId.HasValue || !limit.HasValue || !skip.HasValue)
				{
					// All of searchTerms, searchStart, companyId, limit and skip must be supplied,
					// even though most are declared nullable.
					throw new ArgumentException("Please enter all required parameters");
				}

				setUrlIfNeeded();

				using (new OperationContextScope(serviceTicketApi.InnerChannel))
				{
                    var requestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    serviceTicketApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // The local enum is passed to GetEnumValue by its name string to get the proxy
                    // KbSearchType.
                    var searchTypeProcessed = mappingHelper.GetEnumValue<ServiceTicketApiService.KbSearchType>(searchType.ToString());
					List<ServiceTicketApiService.KnowledgeBaseResult> result = serviceTicketApi.SearchKnowledgebase(credentials, searchTerms, searchTypeProcessed, searchStart, companyId, limit, skip);
					// A null or empty result list yields an empty list instead of null.
					if (result != null && result.Count > 0)
					{
						return result.Select(r =>
						{
							return mappingHelper.GetLocalKnowledgeBaseResult(r);
						}).ToList();
					}
					return new List<KnowledgeBaseResult>();
				}
			}
			catch (Exception ex)
			{
				throw GetAccurateException(ex);
			}
		}

		/// <summary>
		/// Method to get SearchKnowledgebase Count
		/// </summary>
		public Int32 SearchKnowledgebaseCount(string searchTerms, KbSearchType searchType, DateTime? searchStart, int? companyId)
		{
			try
			{
				//Validate
				if (string.IsNullOrEmpty(searchTerms) || !searchStart.HasValue || !companyId.HasValue)
				{
					// Requires searchTerms, searchStart and companyId; this count form takes no
					// paging values.
					throw new ArgumentException("Please enter all required parameters");
				}

				setUrlIfNeeded();

				using (new OperationContextScope(serviceTicketApi.InnerChannel))
				{
                    var requestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    serviceTicketApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // The search type is converted by name before the count is requested.
                    var searchTypeProcessed = mappingHelper.GetEnumValue<ServiceTicketApiService.KbSearchType>(searchType.ToString());
					// The proxy's count is returned unchanged.
					return serviceTicketApi.SearchKnowledgebaseCount(credentials, searchTerms, searchTypeProcessed, searchStart, companyId);
				}
			}
			catch (Exception ex)
			{
				throw GetAccurateException(ex);
			}
		}

		/// <summary>
		/// Method to Delete Ticket Document
		/// </summary>
		public void DeleteTicketDocument(int id, int ticketId)
		{
			try
			{
				//Validate
				if (id < 0 || ticketId < 0)
				{
					// Rejects the call when either id is negative.
					throw new ArgumentException("Please enter all required parameters");
				}

				setUrlIfNeeded();

				using (new OperationContextScope(serviceTicketApi.InnerChannel))
				{
                    var requestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    serviceTicketApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // The document id precedes the ticket id, and nothing is returned.
                    serviceTicketApi.DeleteTicketDocument(credentials, id, ticketId);
				}
			}
			catch (Exception ex)
			{
				throw GetAccurateException(ex);
			}
		}

		/// <summary>
		/// Method to Get Ticket Product List
		/// </summary>
		public List<TicketProduct> GetTicketProductList(int ticketId)
		{
			try
			{
				//Validate
				if (ticketId < 0)
				{
					// Negative ticket ids are rejected; 0 passes.
					throw new ArgumentException("Please enter all required parameters");
				}

				setUrlIfNeeded();

				using (new OperationContextScope(serviceTicketApi.InnerChannel))
				{
                    var requestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    serviceTicketApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // The sync proxy returns the list itself, which may be null.
                    List<ServiceTicketApiService.TicketProduct> result = serviceTicketApi.GetTicketProductList(credentials, ticketId);
					// A null or empty list becomes an empty local list; otherwise each product is
					// mapped in order.
					if (result != null && result.Count > 0)
					{
						return result.Select(r =>
						{
							return mappingHelper.GetLocalTicketProduct(r);
						}).ToList();
					}
					return new List<TicketProduct>();
				}
			}
			catch (Exception ex)
			{
				throw GetAccurateException(ex);
			}
		}

		/// <summary>
		/// Method to add or update product to Service Ticket
		/// </summary>
		public TicketProduct AddOrUpdateTicketProduct(TicketProduct ticketProduct)
		{
			try
			{
				//Validate
				if (ticketProduct == null)
				{
					// Only a null product is rejected.
					throw new ArgumentException("Please enter all required parameters");
				}

				setUrlIfNeeded();

				using (new OperationContextScope(serviceTicketApi.InnerChannel))
				{
                    var requestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    serviceTicketApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // The local product is mapped onto a new proxy TicketProduct, and that object
                    // is sent.
                    ServiceTicketApiService.TicketProduct tp = mappingHelper.GetApiTicketProduct(ticketProduct, new ServiceTicketApiService.TicketProduct());
					ServiceTicketApiService.TicketProduct result = serviceTicketApi.AddOrUpdateTicketProduct(credentials, tp);
					// The product returned by the service is mapped back and returned.
					return mappingHelper.GetLocalTicketProduct(result);
				}
			}
			catch (Exception ex)
			{
				throw GetAccurateException(ex);
			}
		}

		/// <summary>
		/// Method to Delete Ticket Product
		/// </summary>
		public void DeleteTicketProduct(int id, int ticketId)
		{
			try
			{
				//Validate
				if (id < 0 || ticketId < 0)
				{
					// Both ids must be non-negative.
					throw new ArgumentException("Please enter all required parameters");
				}

				setUrlIfNeeded();

				using (new OperationContextScope(serviceTicketApi.InnerChannel))
				{
                    var requestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    serviceTicketApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // The product id is sent before the ticket id, and there is no result.
                    serviceTicketApi.DeleteTicketProduct(credentials, id, ticketId);
				}
			}
			catch (Exception ex)
			{
				throw GetAccurateException(ex);
			}
		}

		/// <summary>
		/// Method to Get Ticket Documents
		/// </summary>
		public List<DocumentInfo> GetTicketDocuments(int ticketId)
		{
			try
			{
				//Validate
				if (ticketId < 0)
				{
					// A negative ticket id stops the call.
					throw new ArgumentException("Please enter all required parameters");
				}

				setUrlIfNeeded();

				using (new OperationContextScope(serviceTicketApi.InnerChannel))
				{
                    var requestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    serviceTicketApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // The proxy list may come back null; the next check handles that case.
                    List<ServiceTicketApiService.DocumentInfo> result = serviceTicketApi.GetTicketDocuments(credentials, ticketId);
					// A null or empty list gives an empty local list; otherwise each document is
					// mapped in order.
					if (result != null && result.Count > 0)
					{
						return result.Select(r =>
						{
							return mappingHelper.GetLocalDocumentInfo(r);
						}).ToList();
					}
					return new List<DocumentInfo>();
				}
			}
			catch (Exception ex)
			{
				throw GetAccurateException(ex);
			}
		}

		/// <summary>
		/// Method to Get Document
		/// </summary>
		public DocumentInfo GetDocument(int documentId)
		{
			try
			{
				//Validate
				if (documentId < 0)
				{
					// Only a negative document id is rejected.
					throw new ArgumentException("Please enter all required parameters");
				}

				setUrlIfNeeded();

				using (new OperationContextScope(serviceTicketApi.InnerChannel))
				{
                    var requestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    serviceTicketApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // The returned proxy document is mapped without a null check in this method.
                    ServiceTicketApiService.DocumentInfo result = serviceTicketApi.GetDocument(credentials, documentId);
					return mappingHelper.GetLocalDocumentInfo(result);
				}
			}
			catch (Exception ex)
			{
				throw GetAccurateException(ex);
			}
		}

		/// <summary>
		/// Method to add or update Ticket Note
		/// </summary>
		public TicketNote AddOrUpdateTicketNote(TicketNote note, int ticketId)
		{
			try
			{
				//Validate
				if (note == null || ticketId < 0)
				{
					// Requires a non-null note and a non-negative ticket id.
					throw new ArgumentException("Please enter all required parameters");
				}

				setUrlIfNeeded();

				using (new OperationContextScope(serviceTicketApi.InnerChannel))
				{
                    var requestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    serviceTicketApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // The note is mapped onto a fresh proxy TicketNote and sent alongside the
                    // separate ticket id.
                    ServiceTicketApiService.TicketNote tn = mappingHelper.GetApiTicketNote(note, new ServiceTicketApiService.TicketNote());
					ServiceTicketApiService.TicketNote result = serviceTicketApi.AddOrUpdateTicketNote(credentials, tn, ticketId);
					// The note returned by the service is mapped back and returned.
					return mappingHelper.GetLocalTicketNote(result);
				}
			}
			catch (Exception ex)
			{
				throw GetAccurateException(ex);
			}
		}

		/// <summary>
		/// Method to Add List of DocumentInfo to Ticket
		/// </summary>
		public List<DocumentInfo> AddTicketDocuments(int ticketId, List<DocumentInfo> ticketDocumentsInfo)
		{
			try
			{
				//Validate
				if (ticketId < 0 || ticketDocumentsInfo == null)
				{
					// A null list is rejected, but an empty one passes and sends an empty proxy
					// list.
					throw new ArgumentException("Please enter all required parameters");
				}

				setUrlIfNeeded();

				using (new OperationContextScope(serviceTicketApi.InnerChannel))
				{
                    var requestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    serviceTicketApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // The proxy list is created before the loop, so an empty input still produces
                    // a non-null argument.
                    List<ServiceTicketApiService.DocumentInfo> documents = new List<ServiceTicketApiService.DocumentInfo>();
					if (ticketDocumentsInfo != null && ticketDocumentsInfo.Count > 0)
					{
						foreach (DocumentInfo document in ticketDocumentsInfo)
						{
							// Each input document is mapped onto its own new proxy DocumentInfo,
							// keeping the input order.
							documents.Add(mappingHelper.GetApiDocumentInfo(document, new ServiceTicketApiService.DocumentInfo()));
						}
					}
					// The sync proxy returns the list of added documents directly.
					List<ServiceTicketApiService.DocumentInfo> result = serviceTicketApi.AddTicketDocuments(credentials, ticketId, documents);
					// A null or empty response list becomes an empty local list; otherwise each
					// document is mapped back in order.
					if (result != null && result.Count > 0)
					{
						return result.Select(r =>
						{
							return mappingHelper.GetLocalDocumentInfo(r);
						}).ToList();
					}
					return new List<DocumentInfo>();
				}
			}
			catch (Exception ex)
			{
				throw GetAccurateException(ex);
			}
		}

		/// <summary>
		/// Method to Add Service Ticket to Knowledgebase
		/// </summary>
		public void AddServiceTicketToKnowledgebase(int ticketId, int? knowledgebaseCategoryId, int? knowledgebaseSubCategoryId, bool? allowPortalView)
		{
			try
			{
				//Validate
				if (ticketId < 0)
				{
					// Only the ticket id is validated; the nullable category, subcategory and
					// portal flag are forwarded as they are.
					throw new ArgumentException("Please enter all required parameters");
				}

				setUrlIfNeeded();

				using (new OperationContextScope(serviceTicketApi.InnerChannel))
				{
                    var requestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    serviceTicketApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // The call produces no result; the method returns once the service call
                    // completes.
                    serviceTicketApi.AddServiceTicketToKnowledgebase(credentials, ticketId, knowledgebaseCategoryId, knowledgebaseSubCategoryId, allowPortalView);
				}
			}
			catch (Exception ex)
			{
				throw GetAccurateException(ex);
			}
		}
	}
}
