using System;
using System.Diagnostics.CodeAnalysis;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Threading.Tasks;
using DorteRen.OpportunityConversionApiService;

namespace DorteRen
{
    /// <summary>
    /// Client for the opportunity conversion endpoint. Each conversion has an async and a blocking
    /// form, and both share one SOAP client. That client is created on first use and rebuilt
    /// whenever MaxReceivedMessageSize is set.
    /// </summary>
    public class OpportunityConversionApi : VelriRenApiBase
    {
        /// <summary>
        /// Null until the first call or until MaxReceivedMessageSize is set. Every method goes
        /// through setUrlIfNeeded before touching it.
        /// </summary>
        OpportunityConversionApiSoapClient opportunityConversionApi;
        private readonly ApiCredentials credentials;

        private Uri uri;
        private readonly string _company;
        private readonly string _site;
        private readonly string _cookie;
        private readonly string _clientId;
        /// <summary>
        /// Guards setUri, so the URI and the codebase lookup behind it are built once per instance.
        /// </summary>
        private bool _wasUriSet;
        private string _codebase;
        private readonly MappingHelper mappingHelper;
        private long _maxReceivedMessageSize;
        private TimeSpan _operationTimeout;


        /// <summary>
        /// Only stored here. The value is copied onto the channel at the start of each call, so a
        /// change applies from the next call and the client is not rebuilt.
        /// </summary>
        public TimeSpan OperationTimeout
        {
            get { return _operationTimeout; }
            set
            { _operationTimeout = value; }
        }

        public long MaxReceivedMessageSize
        {
            get { return _maxReceivedMessageSize; }
            // Setting this replaces the client at once and resolves the URI first if no call has
            // done so yet. The codebase lookup can therefore run inside this setter.
            set { _maxReceivedMessageSize = value; resetSoapClient(value); }
        }

        /// <summary>
        /// Creates a new instance of the OpportunityConversionApiSoapClient
        /// </summary>
        /// <param name="site"></param>
        /// <param name="company"></param>
        /// <param name="integratorLoginUserName"></param>
        /// <param name="integratorLoginPassword"></param>
        /// <param name="cookie"></param>
        /// <param name="clientId"></param>
        /// <exception cref="ArgumentException">Throws an exception if any of the arguments are null/empty</exception>
        public OpportunityConversionApi(string site, string company, string integratorLoginUserName,
            string integratorLoginPassword, string cookie, string clientId)
        {
            // clientId is the one argument left out of this check, so it may be null or empty when
            // it reaches the clientId header.
            if (String.IsNullOrEmpty(site) || String.IsNullOrEmpty(company) || String.IsNullOrEmpty(integratorLoginUserName)
                || String.IsNullOrEmpty(integratorLoginPassword) || String.IsNullOrEmpty(cookie))
            {
                throw new ArgumentException("All fields are required");
            }


            mappingHelper = new MappingHelper();
            // The defaults are a receive limit of Int32.MaxValue (2,147,483,647 bytes) and a
            // timeout of one minute per operation.
            _maxReceivedMessageSize = Int32.MaxValue;
            _operationTimeout = TimeSpan.FromMinutes(1);

            _company = company;
            _site = RemoveProtocolIfPassed(site);
            _cookie = cookie;
            _clientId = clientId;
            // No client or URI is built here. Both wait for the first call or for
            // MaxReceivedMessageSize to be set.
            _wasUriSet = false;

            // These credentials go with every request as the first argument. The cookie and
            // clientId travel as HTTP headers instead.
            credentials = new ApiCredentials
            {
                CompanyId = company,
                IntegratorLoginId = integratorLoginUserName,
                IntegratorPassword = integratorLoginPassword
            };
        }

		/// <summary>
        /// Creates a new instance of the OpportunityConversionApiSoapClient
        /// </summary>
        /// <param name="credentials">Wraps up all the credentiails into one parameter to simplify the constructor calls</param>
        public OpportunityConversionApi(Credentials credentials): this(credentials.Site, credentials.Company, credentials.IntegratorLoginUsername,
				credentials.IntegratorLoginPassword, credentials.Cookie, credentials.ClientID)
		{}

        /// <summary>
        /// Resets the soap client to account for a new max receive size.
        /// </summary>
        /// <param name="maxReceive">The maximum data stream that can be received.</param>
        private void resetSoapClient(long maxReceive)
        {
            // A reset can come before any call, from the MaxReceivedMessageSize setter, so the URI
            // may not exist yet.
            if (false == _wasUriSet)
            {
                setUri();
            }
            // The binding changes only the receive limit and keeps every other BasicHttpsBinding
            // default. Any earlier client is replaced by this one.
            opportunityConversionApi = new OpportunityConversionApiSoapClient(new BasicHttpsBinding { MaxReceivedMessageSize = maxReceive }, new EndpointAddress(uri));
        }

        /// <summary>
        /// Sets the is to the appropriate URI value.
        /// </summary>
        private void setUri()
        {
            if (String.IsNullOrEmpty(_codebase))
            {
                _codebase = GetCodeBase(_site, _company);
            }
            // No separator is added between _codebase and "apis", so the path depends on _codebase
            // ending in its own slash.
            uri = new Uri("https://" + _site + "/" + _codebase + "apis/2.0/OpportunityConversionApi.asmx");
            _wasUriSet = true;
        }

        /// <summary>
        /// Sets the Uri, if it has not been set.
        /// </summary>
        private void setUrlIfNeeded()
        {
            if (false == _wasUriSet)
            {
                setUri();
            }
            // This is checked apart from the URI flag because setUri alone never creates a client.
            if (null == opportunityConversionApi)
            {
                resetSoapClient(this.MaxReceivedMessageSize);
            }
        }

        /// <summary>
        /// Converts an opportunity to a service ticket.
        /// </summary>
        /// <param name="opportunityToTicket">Represents an opportunity conversion to service ticket object.</param>
        /// <returns>Returns a service ticket.</returns>
        /// <exception cref="ArgumentException">Throws an exception if the parameter is null.</exception>
        public async Task<OpportunityToTicketConversion> OpportunityToTicketConversionAsync(OpportunityToTicketConversion opportunityToTicket)
        {
            try
            {
                // The check is inside the try, so this ArgumentException also passes through
                // GetAccurateException. Because the method is async, it surfaces when the task is
                // awaited.
                if (opportunityToTicket == null)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }
                // This must run before the scope opens, because the scope is built on the client's
                // channel.
                setUrlIfNeeded();
                // A plain OperationContextScope is bound to the thread that opened it and cannot
                // span an await. This scope, together with ContinueOnScope below, keeps
                // OperationContext.Current valid after the await resumes.
                using (var scope = new FlowingOperationContextScope(opportunityConversionApi.InnerChannel))
                {
                    var requestMessage = new HttpRequestMessageProperty();
                    // The app id goes as a cookie named cw-app-id and the client id as a custom
                    // header on every request.
                    requestMessage.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestMessage.Headers.Add("clientId", _clientId);
                    // Outgoing properties belong to the current scope, so this has to happen
                    // inside the using block and before the service call.
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessage;
                    // Set on the shared channel each time, so the latest OperationTimeout value
                    // applies to this call.
                    opportunityConversionApi.InnerChannel.OperationTimeout = _operationTimeout;

                    // The mapper fills a new service-side object from the local one, and only that
                    // object is sent.
                    var apiParameter = mappingHelper.GetApiOpportunityToTicketConversion(opportunityToTicket,
                        new OpportunityConversionApiService.OpportunityToTicketConversion());
                    var result =
                        await opportunityConversionApi.OpportunityToTicketConversionAsync(credentials, apiParameter).ContinueOnScope(scope);
                    return mappingHelper.GetLocalOpportunityToTicketConversion(result);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Converts an opportunity to a sales order.
        /// </summary>
        /// <param name="opportunityToSalesOrder">Represents an opportunity conversion to sales order object.</param>
        /// <returns>Returns a sales order.</returns>
        /// <exception cref="ArgumentException">Throws an exception if the parameter is null.</exception>
        public async Task<OpportunityToSalesOrderConversion> OpportunityToSalesOrderConversionAsync(OpportunityToSalesOrderConversion opportunityToSalesOrder)
        {
            try
            {
                if (opportunityToSalesOrder == null)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }

                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(opportunityConversionApi.InnerChannel))
                {
                    var requestMessage = new HttpRequestMessageProperty();
                    requestMessage.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestMessage.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessage;
                    opportunityConversionApi.InnerChannel.OperationTimeout = _operationTimeout;

                    var apiParameter =
                        mappingHelper.GetApiOpportunityToSalesOrderConversion(
                            opportunityToSalesOrder, new OpportunityConversionApiService.OpportunityToSalesOrderConversion());

                    var result =
                        await opportunityConversionApi.OpportunityToSalesOrderConversionAsync(credentials, apiParameter).ContinueOnScope(scope);
                    return mappingHelper.GetLocalOpportunityToSalesOrderConversion(result);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Converts an opportunity to a project.
        /// </summary>
        /// <param name="opportunityToProject">Represents an opportunity conversion to project object.</param>
        /// <returns>Returns an identifier of a project.</returns>
        /// <exception cref="ArgumentException">Throws an exception if the parameter is null.</exception>
        public async Task<OpportunityToProjectConversion> OpportunityToProjectConversionAsync(OpportunityToProjectConversion opportunityToProject)
        {
            try
            {
                if (opportunityToProject == null)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }

                setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(opportunityConversionApi.InnerChannel))
                {
                    var requestMessage = new HttpRequestMessageProperty();
                    requestMessage.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestMessage.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessage;
                    opportunityConversionApi.InnerChannel.OperationTimeout = _operationTimeout;

                    var apiParameter =
                        mappingHelper.GetApiOpportunityToProjectConversion(
                            opportunityToProject, new OpportunityConversionApiService.OpportunityToProjectConversion());

                    var result =
                        await
                            opportunityConversionApi.OpportunityToProjectConversionAsync(credentials, apiParameter).ContinueOnScope(scope);
                    return mappingHelper.GetLocalOpportunityToProjectConversion(result);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Converts an opportunity to a service ticket.
        /// </summary>
        /// <param name="opportunityToTicket">The opportunity to service ticket object that is being added or updated.</param>
        /// <returns>Returns the service ticket that was created.</returns>
        /// <exception cref="ArgumentException">Throws an exception if the parameter is null.</exception>
        public OpportunityToTicketConversion OpportunityToTicketConversion(OpportunityToTicketConversion opportunityToTicket)
        {
            try
            {
                if (opportunityToTicket == null)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }
                setUrlIfNeeded();
                // No await follows, so a plain OperationContextScope on the calling thread is
                // enough.
                using (new OperationContextScope(opportunityConversionApi.InnerChannel))
                {
                    var requestMessage = new HttpRequestMessageProperty();
                    requestMessage.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestMessage.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessage;
                    // Same per-call timeout as the async form, read through the property.
                    opportunityConversionApi.InnerChannel.OperationTimeout = OperationTimeout;

                    var apiParameter = mappingHelper.GetApiOpportunityToTicketConversion(opportunityToTicket,
                        new OpportunityConversionApiService.OpportunityToTicketConversion());
                    var result =
                        opportunityConversionApi.OpportunityToTicketConversion(credentials, apiParameter);
                    return mappingHelper.GetLocalOpportunityToTicketConversion(result);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Converts an opportunity to a sales order.
        /// </summary>
        /// <param name="opportunityToSalesOrder">The opportunity to sales order object that is being added or updated.</param>
        /// <returns>Returns the sales order that was created.</returns>
        /// <exception cref="ArgumentException">Throws an exception if the parameter is null.</exception>
        public OpportunityToSalesOrderConversion OpportunityToSalesOrderConversion(OpportunityToSalesOrderConversion opportunityToSalesOrder)
        {
            try
            {
                if (opportunityToSalesOrder == null)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }

                setUrlIfNeeded();
                using (new OperationContextScope(opportunityConversionApi.InnerChannel))
                {
                    var requestMessage = new HttpRequestMessageProperty();
                    requestMessage.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestMessage.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessage;
                    opportunityConversionApi.InnerChannel.OperationTimeout = OperationTimeout;

                    var apiParameter =
                        mappingHelper.GetApiOpportunityToSalesOrderConversion(
                            opportunityToSalesOrder, new OpportunityConversionApiService.OpportunityToSalesOrderConversion());

                    var result =
                        opportunityConversionApi.OpportunityToSalesOrderConversion(credentials, apiParameter);
                    return mappingHelper.GetLocalOpportunityToSalesOrderConversion(result);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Converts an opportunity to a project.
        /// </summary>
        /// <param name="opportunityToProject">The opportunity to project object that is being added.</param>
        /// <returns>Returns an identifier of the project that was created.</returns>
        /// <exception cref="ArgumentException">Throws an exception if the parameter is null.</exception>
        public OpportunityToProjectConversion OpportunityToProjectConversion(OpportunityToProjectConversion opportunityToProject)
        {
            try
            {
                if (opportunityToProject == null)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }

                setUrlIfNeeded();
                using (new OperationContextScope(opportunityConversionApi.InnerChannel))
                {
                    var requestMessage = new HttpRequestMessageProperty();
                    requestMessage.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestMessage.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessage;
                    opportunityConversionApi.InnerChannel.OperationTimeout = OperationTimeout;

                    var apiParameter =
                        mappingHelper.GetApiOpportunityToProjectConversion(
                            opportunityToProject, new OpportunityConversionApiService.OpportunityToProjectConversion());

                    var result =
                        opportunityConversionApi.OpportunityToProjectConversion(credentials, apiParameter);
                    return mappingHelper.GetLocalOpportunityToProjectConversion(result);
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }
    }
}
