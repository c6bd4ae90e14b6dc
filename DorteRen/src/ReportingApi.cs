using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using DorteRen.ReportingApiService;

namespace DorteRen
{

	/// <summary>
	/// Client for the reporting web service. Each operation comes in an awaitable and a blocking
	/// form, and each one sends the same cookie and clientId HTTP headers. The SOAP client is built
	/// lazily and reused by later calls on this instance.
	/// </summary>
	public class ReportingApi : VelriRenApiBase
	{
		private ReportingApiSoapClient reportingApi;
		private readonly ApiCredentials credentials;
		private Uri uri;
		private readonly string _company;
		private readonly string _site;
		private readonly string _cookie;
		private readonly string _clientId;
		private bool _wasUriSet;
		private string _codebase;
		private readonly MappingHelper mappingHelper;
		#region Binding Setup

		private long _maxReceivedMessageSize;
		private TimeSpan _operationTimeout;

		/// <summary>
		/// Gets or sets the time span in which a service operation must complete.
		/// </summary>
		public TimeSpan OperationTimeout
		{
			get
			{
				return this._operationTimeout;
			}
			set
			{
				// The setter does not rebuild the client. Each operation copies this value onto
				// the channel just before its call, so a change applies from the next call on.
				this._operationTimeout = value;
			}
		}

		/// <summary>
		/// Gets or sets:  The maximum size for a message that can be received on a channel configured with the binding.
		/// </summary>
		public long MaxReceivedMessageSize
		{
			get
			{
				return this._maxReceivedMessageSize;
			}

			set
			{
				this._maxReceivedMessageSize = value;
				// Setting this rebuilds the SOAP client at once with the new size, because the
				// binding's limit is fixed when the client is created. If the endpoint URI has not
				// been resolved yet, it is resolved here first.
				this.resetSoapClient(value);
			}
		}

		#endregion //Binding Setup


		/// <summary>
		/// Complete Constructor
		/// </summary>
		/// <param name="site">The Server that API is making request to. example: "myserver.example"</param>
		/// <param name="company">The user name to login to the application</param>
		/// <param name="integratorLoginUserName">Integrator login id does not equal a user field, it is an additional authentication step all installs must go through as an extra level of security</param>
		/// <param name="integratorLoginPassword">Integrator login password, same rules apply as in integtor login id</param>
		/// <param name="cookie">Use 'VelriRenApiBase.GenerateBase62Guid()' to get a NEW cookie. GUID's are not acceptable</param>
		/// <param name="clientId">GUID for client id obtained from VelriRen API registration</param>
		public ReportingApi(string site, string company, string integratorLoginUserName, string integratorLoginPassword, string cookie, string clientId)
		{
			// Site, company, integrator login, password and cookie must all be non-empty,
			// otherwise construction fails. Only clientId is stored as given.
			if (string.IsNullOrEmpty(site) || string.IsNullOrEmpty(company) || string.IsNullOrEmpty(integratorLoginUserName) || string.IsNullOrEmpty(integratorLoginPassword) || string.IsNullOrEmpty(cookie))
			{
				throw new ArgumentException("All fields are required");
			}
			mappingHelper = new MappingHelper();

			#region bind defaults

			// The default size limit is Int32.MaxValue, which allows the largest message the
			// binding accepts. Large report results are not rejected unless the caller lowers
			// this.
			_maxReceivedMessageSize = Int32.MaxValue;
			// Every call gets a one-minute channel timeout unless OperationTimeout is changed.
			_operationTimeout = TimeSpan.FromMinutes(1);

			#endregion //bind defaults

			_company = company;
			_site = RemoveProtocolIfPassed(site);
			_cookie = cookie;
			_clientId = clientId;

			_wasUriSet = false;

			// This credentials object goes unchanged as the first argument of every service call.
			credentials = new ApiCredentials
			{
				CompanyId = company,
				IntegratorLoginId = integratorLoginUserName,
				IntegratorPassword = integratorLoginPassword
			};
		}


		/// <summary>
		/// Builds the client from a Credentials bundle, with the same validation as the full
		/// constructor.
		/// </summary>
		public ReportingApi(Credentials credentials)
			: this(credentials.Site, credentials.Company, credentials.IntegratorLoginUsername, credentials.IntegratorLoginPassword, credentials.Cookie, credentials.ClientID)
		{
		}

		/// <summary>
		/// Replaces any existing client. The URI must be resolved before the EndpointAddress is
		/// built, so setUri runs first when needed.
		/// </summary>
		private void resetSoapClient(long maxReceive)
		{
			if (!_wasUriSet)
			{
				this.setUri();
			}
			this.reportingApi = new ReportingApiSoapClient(new System.ServiceModel.BasicHttpsBinding
			{
				MaxReceivedMessageSize = maxReceive
			}, new System.ServiceModel.EndpointAddress(this.uri));
		}

		private void setUri()
		{
			// The codebase lookup runs once per instance, and later calls reuse the cached value.
			if (string.IsNullOrEmpty(_codebase))
			{
				_codebase = GetCodeBase(_site, _company);
			}
			this.uri = new Uri("https://" + _site + "/" + _codebase + "apis/2.0/ReportingApi.asmx");
			_wasUriSet = true;
		}

		/// <summary>
		/// Every operation calls this before using reportingApi. It resolves the URI on first use
		/// and creates the client only if the MaxReceivedMessageSize setter has not already created
		/// one.
		/// </summary>
		private void setUrlIfNeeded()
		{
			if (!_wasUriSet)
			{
				this.setUri();
			}

			if (reportingApi == null)
			{
				reportingApi = new ReportingApiSoapClient(new System.ServiceModel.BasicHttpsBinding
				{
					MaxReceivedMessageSize = _maxReceivedMessageSize
				}, new System.ServiceModel.EndpointAddress(uri));
			}
		}

		/// <summary>
		/// Get the list of Reports
		/// </summary>		
		public async Task<List<Report>> GetReportsAsync(bool includeFields)
		{
			try
			{
				setUrlIfNeeded();

				// The headers live on OperationContext.Current, which a plain
				// OperationContextScope ties to one thread. The flowing scope, together with
				// ContinueOnScope, keeps that context attached across the await. Without it the
				// headers can be lost or the scope can be disposed on the wrong thread.
				using (var scope = new FlowingOperationContextScope(reportingApi.InnerChannel))
				{
					var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
					httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
					httpRequestProperty.Headers.Add("clientId", _clientId);
					// The headers must be attached inside the scope and before the call starts, or
					// the request goes out without the session cookie and clientId.
					OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;

					// The timeout is reapplied on every call so the current OperationTimeout is
					// always the one used.
					this.reportingApi.InnerChannel.OperationTimeout = this._operationTimeout;

					ReportingApiService.Report[] reports = await TaskExt.ContinueOnScope(reportingApi.GetReportsAsync(credentials, includeFields), scope);

					// A null or empty reply becomes an empty list, so callers never receive null.
					if (reports == null || reports.Length == 0)
					{
						return new List<Report>();
					}

					return reports.Select(r => mappingHelper.GetLocalReport(r)).ToList();
				}
			}
			catch (Exception ex)
			{
				// Every failure, including the argument checks raised inside this try, is passed
				// through GetAccurateException before it is rethrown.
				throw GetAccurateException(ex);
			}
		}

		/// <summary>
		/// Get the list of Return Fields for a particular report
		/// </summary>
		/// <param name="reportName">Report Name</param>
		/// <param name="returnFields">Return Fields</param>
		public async Task<List<FieldInfo>> GetReportFieldsAsync(string reportName, List<string> returnFields)
		{
			try
			{
				// An empty report name is rejected before any network or URI work happens.
				if (string.IsNullOrEmpty(reportName))
				{
					throw new ArgumentException("Please enter all required parameters");
				}
				setUrlIfNeeded();

				using (var scope = new FlowingOperationContextScope(reportingApi.InnerChannel))
				{
					var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
					httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
					httpRequestProperty.Headers.Add("clientId", _clientId);
					OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;

					this.reportingApi.InnerChannel.OperationTimeout = this._operationTimeout;
					// An empty or null list is sent as null rather than as an empty array, so both
					// mean the same thing to the service.
					string[] fields = null;
					if (returnFields != null && returnFields.Count > 0)
					{
						fields = returnFields.ToArray();
					}
					ReportingApiService.FieldInfo[] fieldInfos = await TaskExt.ContinueOnScope(this.reportingApi.GetReportFieldsAsync(credentials, reportName, fields), scope);
					if (fieldInfos == null || fieldInfos.Length == 0)
					{
						return new List<FieldInfo>();
					}

					return fieldInfos.Select(r => mappingHelper.GetLocalFieldInfo(r)).ToList();
				}
			}
			catch (Exception ex)
			{
				throw GetAccurateException(ex);
			}
		}

		/// <summary>
		/// Get the list of Reports that are configured as portal reports
		/// </summary>
		public async Task<List<Report>> GetPortalReportsAsync()
		{
			try
			{
				setUrlIfNeeded();

				using (var scope = new FlowingOperationContextScope(reportingApi.InnerChannel))
				{
					var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
					httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
					httpRequestProperty.Headers.Add("clientId", _clientId);
					OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;

					this.reportingApi.InnerChannel.OperationTimeout = this._operationTimeout;
					ReportingApiService.Report[] reports = await TaskExt.ContinueOnScope(reportingApi.GetPortalReportsAsync(credentials), scope);

					if (reports == null || reports.Length == 0)
					{
						return new List<Report>();
					}

					return reports.Select(r => mappingHelper.GetLocalReport(r)).ToList();
				}
			}
			catch (Exception ex)
			{
				throw GetAccurateException(ex);
			}
		}

		/// <summary>
		/// Get the Report Query Results for a Portal Report
		/// </summary>
		/// <param name="reportName">Report Name</param>
		/// <param name="conditions">SQL WHERE statement not including 'WHERE' (e.g. resourcename contains 'CONT') (optional)</param>
		/// <param name="orderBy">SQL ORDER BY statement not including 'ORDER BY' (e.g. resourcename DESC) null is valid value (optional)</param>
		/// <param name="limit">Limit (optional)</param>
		/// <param name="skip">Skip (optional)</param>
		public async Task<List<ResultRow>> RunPortalReportAsync(string reportName, string conditions, string orderBy, int? limit, int? skip)
		{
			try
			{
				if (string.IsNullOrEmpty(reportName))
				{
					throw new ArgumentException("Please enter all required parameters");
				}
				setUrlIfNeeded();

				using (var scope = new FlowingOperationContextScope(reportingApi.InnerChannel))
				{
					var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
					httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
					httpRequestProperty.Headers.Add("clientId", _clientId);
					OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;

					this.reportingApi.InnerChannel.OperationTimeout = this._operationTimeout;
					// The awaitable form returns a response wrapper, and the rows are read from
					// its RunPortalReportResult. A null array inside the wrapper becomes an empty
					// list.
					RunPortalReportResponse response = await TaskExt.ContinueOnScope(this.reportingApi.RunPortalReportAsync(credentials, reportName, conditions, orderBy, limit, skip), scope);

					if (response.RunPortalReportResult == null || response.RunPortalReportResult.Length == 0)
					{
						return new List<ResultRow>();
					}

					return response.RunPortalReportResult.Select(r => mappingHelper.GetLocalResultRow(r)).ToList();
				}
			}
			catch (Exception ex)
			{
				throw GetAccurateException(ex);
			}
		}

		/// <summary>
		/// Query a report and get the Report Query Results
		/// </summary>
		/// <param name="reportName">Report Name</param>
		/// <param name="conditions">SQL WHERE statement not including 'WHERE' (e.g. resourcename contains 'CONT') (optional)</param>
		/// <param name="orderBy">SQL ORDER BY statement not including 'ORDER BY' (e.g. resourcename DESC) null is valid value (optional)</param>
		/// <param name="limit">Limit (optional)</param>
		/// <param name="skip">Skip (optional)</param>
		public async Task<List<ResultRow>> RunReportQueryAsync(string reportName, string conditions, string orderBy, int? limit, int? skip)
		{
			try
			{
				if (string.IsNullOrEmpty(reportName))
				{
					throw new ArgumentException("Please enter all required parameters");
				}
				setUrlIfNeeded();

				using (var scope = new FlowingOperationContextScope(reportingApi.InnerChannel))
				{
					var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
					httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
					httpRequestProperty.Headers.Add("clientId", _clientId);
					OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;

					this.reportingApi.InnerChannel.OperationTimeout = this._operationTimeout;
					// The rows are in RunReportQueryResult. A null or empty array gives an empty
					// list.
					RunReportQueryResponse response = await TaskExt.ContinueOnScope(this.reportingApi.RunReportQueryAsync(credentials, reportName, conditions, orderBy, limit, skip), scope);

					if (response.RunReportQueryResult == null || response.RunReportQueryResult.Length == 0)
					{
						return new List<ResultRow>();
					}

					return response.RunReportQueryResult.Select(r => mappingHelper.GetLocalResultRow(r)).ToList();
				}
			}
			catch (Exception ex)
			{
				throw GetAccurateException(ex);
			}
		}

		/// <summary>
		/// Query a report and get the Report Query Results with returnFields
		/// </summary>
		/// <param name="reportName">Report Name</param>
		/// <param name="conditions">SQL WHERE statement not including 'WHERE' (e.g. resourcename contains 'CONT') (optional)</param>
		/// <param name="orderBy">SQL ORDER BY statement not including 'ORDER BY' (e.g. resourcename DESC) null is valid value (optional)</param>
		/// <param name="limit">Limit (optional)</param>
		/// <param name="skip">Skip (optional)</param>
		/// <param name="returnFields">Return Fields (optional)</param>
		/// <param name="queryTimeoutInSeconds">Query Timeout in Seconds (optional)</param>
		public async Task<List<ResultRow>> RunReportQueryWithFiltersAsync(string reportName, string conditions, string orderBy, List<string> returnFields, int? limit, int? skip, int? queryTimeoutInSeconds)
		{
			try
			{
				if (string.IsNullOrEmpty(reportName))
				{
					throw new ArgumentException("Please enter all required parameters");
				}
				setUrlIfNeeded();

				using (var scope = new FlowingOperationContextScope(reportingApi.InnerChannel))
				{
					var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
					httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
					httpRequestProperty.Headers.Add("clientId", _clientId);
					OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;

					this.reportingApi.InnerChannel.OperationTimeout = this._operationTimeout;
					// As with GetReportFieldsAsync, no return fields are sent as null.
					// queryTimeoutInSeconds goes to the service as given and is separate from the
					// channel OperationTimeout.
					string[] fields = null;
					if (returnFields != null && returnFields.Count > 0)
					{
						fields = returnFields.ToArray();
					}
					// The rows are read from RunReportQueryWithFiltersResult on the response
					// wrapper.
					var response = await TaskExt.ContinueOnScope(this.reportingApi.RunReportQueryWithFiltersAsync(credentials, reportName, conditions, orderBy, fields, limit, skip, queryTimeoutInSeconds), scope);

					if (response.RunReportQueryWithFiltersResult == null || response.RunReportQueryWithFiltersResult.Length == 0)
					{
						return new List<ResultRow>();
					}

					return response.RunReportQueryWithFiltersResult.Select(r => mappingHelper.GetLocalResultRow(r)).ToList();
				}
			}
			catch (Exception ex)
			{
				throw GetAccurateException(ex);
			}
		}

		/// <summary>
		/// Query a report and get the Report Query Results with queryTimeoutInSeconds
		/// </summary>
		/// <param name="reportName">Report Name</param>
		/// <param name="conditions">SQL WHERE statement not including 'WHERE' (e.g. resourcename contains 'CONT') (optional)</param>
		/// <param name="orderBy">SQL ORDER BY statement not including 'ORDER BY' (e.g. resourcename DESC) null is valid value (optional)</param>
		/// <param name="limit">Limit (optional)</param>
		/// <param name="skip">Skip (optional)</param>
		/// <param name="queryTimeoutInSeconds">Query Timeout in Seconds (optional)</param>
		public async Task<List<ResultRow>> RunReportQueryWithTimeoutAsync(string reportName, string conditions, string orderBy, int? limit, int? skip, int? queryTimeoutInSeconds)
		{
			try
			{
				if (string.IsNullOrEmpty(reportName))
				{
					throw new ArgumentException("Please enter all required parameters");
				}
				setUrlIfNeeded();

				using (var scope = new FlowingOperationContextScope(reportingApi.InnerChannel))
				{
					var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
					httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
					httpRequestProperty.Headers.Add("clientId", _clientId);
					OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;

					this.reportingApi.InnerChannel.OperationTimeout = this._operationTimeout;

					// queryTimeoutInSeconds is passed through to the service and does not change
					// the channel timeout set just above.
					var response = await TaskExt.ContinueOnScope(this.reportingApi.RunReportQueryWithTimeoutAsync(credentials, reportName, conditions, orderBy, limit, skip, queryTimeoutInSeconds), scope);

					if (response.RunReportQueryWithTimeoutResult == null || response.RunReportQueryWithTimeoutResult.Length == 0)
					{
						return new List<ResultRow>();
					}

					return response.RunReportQueryWithTimeoutResult.Select(r => mappingHelper.GetLocalResultRow(r)).ToList();
				}
			}
			catch (Exception ex)
			{
				throw GetAccurateException(ex);
			}
		}

		/// <summary>
		/// Retrieve the report query count
		/// </summary>
		/// <param name="reportName">Report Name</param>
		/// <param name="conditions">SQL WHERE statement not including 'WHERE' (e.g. resourcename contains 'CONT') (optional)</param>
		public async Task<int> RunReportCountAsync(string reportName, string conditions)
		{
			try
			{
				if (string.IsNullOrEmpty(reportName))
				{
					throw new ArgumentException("Please enter all required parameters");
				}
				setUrlIfNeeded();

				using (var scope = new FlowingOperationContextScope(reportingApi.InnerChannel))
				{
					var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
					httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
					httpRequestProperty.Headers.Add("clientId", _clientId);
					OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;

					this.reportingApi.InnerChannel.OperationTimeout = this._operationTimeout;
					// The count comes back as a plain int, so there is no empty-result handling
					// here.
					return await TaskExt.ContinueOnScope(this.reportingApi.RunReportCountAsync(credentials, reportName, conditions), scope);
				}
			}
			catch (Exception ex)
			{
				throw GetAccurateException(ex);
			}
		}

		#region Synchronous Operations

		/// <summary>
		/// Get the list of Reports - Synchronously
		/// </summary>		
		public List<Report> GetReports(bool includeFields)
		{
			try
			{
				setUrlIfNeeded();

				// The blocking forms use a plain OperationContextScope because there is no await.
				// The whole call runs on the thread that set the headers.
				using (new OperationContextScope(reportingApi.InnerChannel))
				{
					var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
					httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
					httpRequestProperty.Headers.Add("clientId", _clientId);
					OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;

					// This reads the public property, which returns the same value as
					// _operationTimeout.
					reportingApi.InnerChannel.OperationTimeout = OperationTimeout;

					ReportingApiService.Report[] reports = reportingApi.GetReports(credentials, includeFields);

					if (reports == null || reports.Length == 0)
					{
						return new List<Report>();
					}

					return reports.Select(r => mappingHelper.GetLocalReport(r)).ToList();
				}

			}
			catch (Exception ex)
			{
				throw GetAccurateException(ex);
			}
		}

		/// <summary>
		/// Get the list of Return Fields for a particular report	- Synchronously
		/// </summary>
		/// <param name="reportName">Report Name</param>
		/// <param name="returnFields">Return Fields</param>
		public List<FieldInfo> GetReportFields(string reportName, List<string> returnFields)
		{
			try
			{
				if (string.IsNullOrEmpty(reportName))
				{
					throw new ArgumentException("Please enter all required parameters");
				}
				setUrlIfNeeded();

				using (new OperationContextScope(reportingApi.InnerChannel))
				{
					var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
					httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
					httpRequestProperty.Headers.Add("clientId", _clientId);
					OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;

					reportingApi.InnerChannel.OperationTimeout = OperationTimeout;
					// Null or empty return fields are sent as null, the same as in the awaitable
					// form.
					string[] fields = null;
					if (returnFields != null && returnFields.Count > 0)
					{
						fields = returnFields.ToArray();
					}
					ReportingApiService.FieldInfo[] fieldInfos = reportingApi.GetReportFields(credentials, reportName, fields);
					if (fieldInfos == null || fieldInfos.Length == 0)
					{
						return new List<FieldInfo>();
					}

					return fieldInfos.Select(r => mappingHelper.GetLocalFieldInfo(r)).ToList();
				}
			}
			catch (Exception ex)
			{
				throw GetAccurateException(ex);
			}
		}

		/// <summary>
		/// Get the list of Reports that are configured as portal reports - Synchronously
		/// </summary>
		public List<Report> GetPortalReports()
		{
			try
			{
				setUrlIfNeeded();

				using (new OperationContextScope(reportingApi.InnerChannel))
				{
					var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
					httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
					httpRequestProperty.Headers.Add("clientId", _clientId);
					OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;

					reportingApi.InnerChannel.OperationTimeout = OperationTimeout;
					ReportingApiService.Report[] reports = reportingApi.GetPortalReports(credentials);

					if (reports == null || reports.Length == 0)
					{
						return new List<Report>();
					}

					return reports.Select(r => mappingHelper.GetLocalReport(r)).ToList();
				}
			}
			catch (Exception ex)
			{
				throw GetAccurateException(ex);
			}
		}

		/// <summary>
		/// Get the Report Query Results for a Portal Report - Synchronously
		/// </summary>
		/// <param name="reportName">Report Name</param>
		/// <param name="conditions">SQL WHERE statement not including 'WHERE' (e.g. resourcename contains 'CONT') (optional)</param>
		/// <param name="orderBy">SQL ORDER BY statement not including 'ORDER BY' (e.g. resourcename DESC) (optional)</param>
		/// <param name="limit">Limit (optional)</param>
		/// <param name="skip">Skip (optional)</param>
		public List<ResultRow> RunPortalReport(string reportName, string conditions, string orderBy, int? limit, int? skip)
		{
			try
			{
				if (string.IsNullOrEmpty(reportName))
				{
					throw new ArgumentException("Please enter all required parameters");
				}
				setUrlIfNeeded();

				using (new OperationContextScope(reportingApi.InnerChannel))
				{
					var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
					httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
					httpRequestProperty.Headers.Add("clientId", _clientId);
					OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;

					reportingApi.InnerChannel.OperationTimeout = OperationTimeout;
					// The blocking proxy returns the row array directly, with no response wrapper.
					// Null or empty gives an empty list.
					ReportingApiService.ResultRow[] resultRows = reportingApi.RunPortalReport(credentials, reportName, conditions, orderBy, limit, skip);

					if (resultRows == null || resultRows.Length == 0)
					{
						return new List<ResultRow>();
					}
					return resultRows.Select(r => mappingHelper.GetLocalResultRow(r)).ToList();
				}
			}
			catch (Exception ex)
			{
				throw GetAccurateException(ex);
			}
		}

		/// <summary>
		/// Query a report and get the Report Query Results - Synchronously
		/// </summary>
		/// <param name="reportName">Report Name</param>
		/// <param name="conditions">SQL WHERE statement not including 'WHERE' (e.g. resourcename contains 'CONT') (optional)</param>
		/// <param name="orderBy">SQL ORDER BY statement not including 'ORDER BY' (e.g. resourcename DESC) (optional)</param>
		/// <param name="limit">Limit (optional)</param>
		/// <param name="skip">Skip (optional)</param>
		public List<ResultRow> RunReportQuery(string reportName, string conditions, string orderBy, int? limit, int? skip)
		{
			try
			{
				if (string.IsNullOrEmpty(reportName))
				{
					throw new ArgumentException("Please enter all required parameters");
				}
				setUrlIfNeeded();

				using (new OperationContextScope(reportingApi.InnerChannel))
				{
					var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
					httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
					httpRequestProperty.Headers.Add("clientId", _clientId);
					OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;

					reportingApi.InnerChannel.OperationTimeout = OperationTimeout;
					ReportingApiService.ResultRow[] resultRows = reportingApi.RunReportQuery(credentials, reportName, conditions, orderBy, limit, skip);

					if (resultRows == null || resultRows.Length == 0)
					{
						return new List<ResultRow>();
					}

					return resultRows.Select(r => mappingHelper.GetLocalResultRow(r)).ToList();
				}
			}
			catch (Exception ex)
			{
				throw GetAccurateException(ex);
			}
		}

		/// <summary>
		/// Query a report and get the Report Query Results with returnFields - Synchronously
		/// </summary>
		/// <param name="reportName">Report Name</param>
		/// <param name="conditions">SQL WHERE statement not including 'WHERE' (e.g. resourcename contains 'CONT') (optional)</param>
		/// <param name="orderBy">SQL ORDER BY statement not including 'ORDER BY' (e.g. resourcename DESC) (optional)</param>
		/// <param name="limit">Limit (optional)</param>
		/// <param name="skip">Skip (optional)</param>
		/// <param name="returnFields">Return Fields (optional)</param>
		/// <param name="queryTimeoutInSeconds">Query Timeout in Seconds (optional)</param>
		public List<ResultRow> RunReportQueryWithFilters(string reportName, string conditions, string orderBy, List<string> returnFields, int? limit, int? skip, int? queryTimeoutInSeconds)
		{
			try
			{
				if (string.IsNullOrEmpty(reportName))
				{
					throw new ArgumentException("Please enter all required parameters");
				}
				setUrlIfNeeded();

				using (new OperationContextScope(reportingApi.InnerChannel))
				{
					var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
					httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
					httpRequestProperty.Headers.Add("clientId", _clientId);
					OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;

					reportingApi.InnerChannel.OperationTimeout = OperationTimeout;

					string[] fields = null;
					if (returnFields != null && returnFields.Count > 0)
					{
						fields = returnFields.ToArray();
					}
					// queryTimeoutInSeconds is handed to the service and is separate from the
					// channel timeout above.
					ReportingApiService.ResultRow[] resultRows = reportingApi.RunReportQueryWithFilters(credentials, reportName, conditions, orderBy, fields, limit, skip, queryTimeoutInSeconds);

					if (resultRows == null || resultRows.Length == 0)
					{
						return new List<ResultRow>();
					}

					return resultRows.Select(r => mappingHelper.GetLocalResultRow(r)).ToList();
				}
			}
			catch (Exception ex)
			{
				throw GetAccurateException(ex);
			}
		}

		/// <summary>
		/// Query a report and get the Report Query Results with queryTimeoutInSeconds - Synchronously
		/// </summary>
		/// <param name="reportName">Report Name</param>
		/// <param name="conditions">SQL WHERE statement not including 'WHERE' (e.g. resourcename contains 'CONT') (optional)</param>
		/// <param name="orderBy">SQL ORDER BY statement not including 'ORDER BY' (e.g. resourcename DESC) null is valid value (optional)</param>
		/// <param name="limit">Limit (optional)</param>
		/// <param name="skip">Skip (optional)</param>
		/// <param name="queryTimeoutInSeconds">Query Timeout in Seconds (optional)</param>
		public List<ResultRow> RunReportQueryWithTimeout(string reportName, string conditions, string orderBy, int? limit, int? skip, int? queryTimeoutInSeconds)
		{
			try
			{
				if (string.IsNullOrEmpty(reportName))
				{
					throw new ArgumentException("Please enter all required parameters");
				}
				setUrlIfNeeded();

				using (new OperationContextScope(reportingApi.InnerChannel))
				{
					var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
					httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
					httpRequestProperty.Headers.Add("clientId", _clientId);
					OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;

					reportingApi.InnerChannel.OperationTimeout = OperationTimeout;
					ReportingApiService.ResultRow[] resultRows = reportingApi.RunReportQueryWithTimeout(credentials, reportName, conditions, orderBy, limit, skip, queryTimeoutInSeconds);

					if (resultRows == null || resultRows.Length == 0)
					{
						return new List<ResultRow>();
					}

					return resultRows.Select(r => mappingHelper.GetLocalResultRow(r)).ToList();
				}
			}
			catch (Exception ex)
			{
				throw GetAccurateException(ex);
			}
		}

		/// <summary>
		/// Gets a Count of the number of rows returned by a report given conditions
		/// </summary>
		/// <param name="reportName">Report Name</param>
		/// <param name="conditions">SQL WHERE statement not including 'WHERE' (e.g. resourcename contains 'CONT') (optional)</param>
		public int RunReportCount(string reportName, string conditions)
		{
			try
			{
				if (string.IsNullOrEmpty(reportName))
				{
					throw new ArgumentException("Please enter all required parameters");
				}

				setUrlIfNeeded();

				using (new OperationContextScope(reportingApi.InnerChannel))
				{
					var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
					httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
					httpRequestProperty.Headers.Add("clientId", _clientId);
					OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;

					reportingApi.InnerChannel.OperationTimeout = OperationTimeout;
					// The service's count is returned unchanged.
					int res = reportingApi.RunReportCount(credentials, reportName, conditions);
					return res;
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
