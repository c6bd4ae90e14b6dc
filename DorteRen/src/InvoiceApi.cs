/*
 * Wraps a generated SOAP client for an invoice web service so that callers get argument checks,
 * per-call HTTP headers and conversion between the service's types and local model types. The
 * constructor only stores settings and credentials. The endpoint URI and the SOAP client are built
 * on the first call through setUrlIfNeeded, or straight away when MaxReceivedMessageSize is
 * assigned. Every public method, async or synchronous, takes the same path: check arguments, make
 * sure the client exists, open an operation context scope on its channel, add the Cookie and
 * clientId headers, apply the timeout, call the service with the stored credentials, and map the
 * result through MappingHelper. Any exception raised along the way, including those from the
 * argument checks, is passed to GetAccurateException, and what that returns is thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DorteRen
{
    /// <summary>
    /// Takes RemoveProtocolIfPassed, GetCodeBase and GetAccurateException from VelriRenApiBase. One
    /// instance holds one set of credentials, one cookie and one endpoint, and all its calls share
    /// them.
    /// </summary>
    public class InvoiceApi : VelriRenApiBase
    {
        #region Private Variables
        /// <summary>
        /// The generated SOAP client. It stays null until setUrlIfNeeded or the
        /// MaxReceivedMessageSize setter creates it, and each run of that setter replaces it with a
        /// new object.
        /// </summary>
        private DorteRen.InvoiceApiService.InvoiceApiSoapClient invoiceApi;
        /// <summary>
        /// Service-side credentials, built once in the constructor from the company and the
        /// integrator login. They are passed as the first argument of every service operation.
        /// </summary>
        private readonly DorteRen.InvoiceApiService.ApiCredentials credentials;
        /// <summary>
        /// Endpoint address. setUri computes it, and it is not recomputed once _wasUriSet is true.
        /// </summary>
        private Uri uri;
        /// <summary>
        /// Company id. It is also copied into credentials and is handed to GetCodeBase together
        /// with the site when the code base is looked up.
        /// </summary>
        private readonly string _company = null;
        private readonly string _site = null;
        /// <summary>
        /// Sent on every request inside the Cookie header, prefixed with cw-app-id=.
        /// </summary>
        private readonly string _cookie = null;
        /// <summary>
        /// Sent as given in the clientId header. It is the only constructor argument that is not
        /// checked for null or empty.
        /// </summary>
        private readonly string _clientId = null;
        /// <summary>
        /// Set to true only at the end of a successful setUri. Both setUrlIfNeeded and
        /// resetSoapClient test it, so the URI is built once and then reused.
        /// </summary>
        bool _wasUriSet;
        /// <summary>
        /// Path segment returned by GetCodeBase, cached so that a repeated setUri skips the lookup.
        /// setUri joins it directly to "apis/2.0/..." with no slash in between, so any separator
        /// has to come from this value.
        /// </summary>
        string _codebase;
        /// <summary>
        /// Used by every method to turn local objects into service objects and back.
        /// </summary>
        private readonly MappingHelper mappingHelper;
        /// <summary>
        /// Largest incoming message, in bytes, that the binding accepts. It defaults to
        /// int.MaxValue (2147483647) and is read when a client is created.
        /// </summary>
        long _maxReceivedMessageSize;
        /// <summary>
        /// Per-call timeout. It is copied onto the channel before each request and defaults to one
        /// minute.
        /// </summary>
        private TimeSpan _operationTimeout;

        /// <summary>
        /// The time-out interval (as a TimeSpan) for waiting for service responses. 
        /// This property specifies the interval that an application waits for a service to 
        /// execute a method and return a response. This time-out applies only to request-response 
        /// message exchange pattern (MEP) operations. It does not apply to one-way or duplex operations.
        /// </summary>
        public TimeSpan OperationTimeout
        {
            get { return _operationTimeout; }
            set
            {
                // Only stores the value. It takes effect on the next request, because each method
                // copies it onto InnerChannel.OperationTimeout just before calling the service.
                _operationTimeout = value;
            }
        }

        /// <summary>
        ///  This is the maximum allowable incoming message size (in bytes) on a channel or a channel factory 
        ///  that is produced by the binding's BuildChannelFactory<TChannel> method. This value is contained 
        ///  in and obtained from the channel's binding parameters. 
        ///  http://msdn.microsoft.com/en-us/library/aa347840(v=vs.110).aspx
        /// </summary>
        public long MaxReceivedMessageSize
        {
            get
            { return _maxReceivedMessageSize; }
            set
            {
                // Stored before the rebuild so the field matches the size of the client that
                // resetSoapClient creates from value.
                _maxReceivedMessageSize = value;
                // Builds a new client at once and drops the previous one. If the URI has not been
                // resolved yet, this also runs setUri, so assigning this property can call
                // GetCodeBase.
                resetSoapClient(value);
            }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Throws ArgumentException when site, company, the integrator username, the integrator
        /// password or cookie is null or empty. clientId may be null or empty. No service call
        /// happens here; the URI and client wait for the first operation or for the
        /// MaxReceivedMessageSize setter.
        /// </summary>
        public InvoiceApi(string site, string company, string integratorLoginUserName, string integratorLoginPassword, string cookie, string clientId)
        {
            if (string.IsNullOrEmpty(site)
                || string.IsNullOrEmpty(company)
                || string.IsNullOrEmpty(integratorLoginUserName)
                || string.IsNullOrEmpty(integratorLoginPassword)
                || string.IsNullOrEmpty(cookie))
            {
                throw new ArgumentException("All fields are required");
            }

            // Created before any request, since every method maps its input or output through it.
            mappingHelper = new MappingHelper();

            //Set Default MaxReceivedMessageSize
            _maxReceivedMessageSize = int.MaxValue;

            // Default one-minute timeout, applied per request until OperationTimeout is changed.
            _operationTimeout = TimeSpan.FromMinutes(1d);

            _company = company;
            _site = RemoveProtocolIfPassed(site);
            _cookie = cookie;
            _clientId = clientId;
            // Leaves URI resolution to the first call, so constructing an instance needs no
            // network access.
            _wasUriSet = false;

            // The integrator login and password are kept only inside this service credentials
            // object and reach the server with each operation.
            credentials = new DorteRen.InvoiceApiService.ApiCredentials
            {
                CompanyId = company,
                IntegratorLoginId = integratorLoginUserName,
                IntegratorPassword = integratorLoginPassword
            };
        }

        /// <summary>
        /// Unpacks a Credentials object and delegates to the six-argument constructor, so the same
        /// required-field checks apply. A null argument fails with NullReferenceException on the
        /// first property access, before those checks run.
        /// </summary>
        public InvoiceApi(Credentials credentials)
            : this(credentials.Site,
                credentials.Company,
                credentials.IntegratorLoginUsername,
                credentials.IntegratorLoginPassword,
                credentials.Cookie,
                credentials.ClientID) { }
        #endregion

        #region Soap Client Helpers
        /// <summary>
        /// Replaces invoiceApi with a new HTTPS client whose binding allows maxReceive bytes,
        /// resolving the URI first if needed. The binding sets only the message size; the per-call
        /// timeout is applied to the channel later by each method.
        /// </summary>
        private void resetSoapClient(long maxReceive)
        {

            if (!_wasUriSet)
            {
                setUri();
            }

            // The old client object is not closed here; the field simply points to the new one
            // afterwards.
            invoiceApi = new DorteRen.InvoiceApiService.InvoiceApiSoapClient(new System.ServiceModel.BasicHttpsBinding
            {
                MaxReceivedMessageSize = maxReceive
            },
                new System.ServiceModel.EndpointAddress(uri));
        }

        private void setUri()
        {
            // Asks GetCodeBase only when nothing is cached, so a second setUri reuses the earlier
            // answer.
            if (string.IsNullOrEmpty(_codebase))
            {
                _codebase = GetCodeBase(_site, _company);
            }

            uri = new Uri("https://" + _site + "/" + _codebase + "apis/2.0/InvoiceApi.asmx");

            // Set last, so if GetCodeBase or the Uri constructor throws, the flag stays false and
            // the next call tries again.
            _wasUriSet = true;
        }

        /// <summary>
        /// Called at the start of every public method. It resolves the URI once, then creates the
        /// client with the current _maxReceivedMessageSize only if none exists. After it returns,
        /// invoiceApi is non-null, which the scope created next on invoiceApi.InnerChannel depends
        /// on.
        /// </summary>
        private void setUrlIfNeeded()
        {
            if (!_wasUriSet)
            {
                setUri();
            }

            // A client built earlier, including one made by the MaxReceivedMessageSize setter, is
            // kept. A later size change therefore reaches the binding only through that setter.
            if (invoiceApi == null)
            {
                invoiceApi = new DorteRen.InvoiceApiService.InvoiceApiSoapClient(new System.ServiceModel.BasicHttpsBinding
                    {
                        MaxReceivedMessageSize = _maxReceivedMessageSize
                    },
                    new System.ServiceModel.EndpointAddress(uri));
            }
        }
        #endregion

        #region Async Methods
        /// <summary>
        /// Gets an Invoice object by id async.
        /// </summary>
        public async Task<Invoice> GetInvoiceAsync(int id)
        {
            // The argument check sits inside the try, so its ArgumentException also goes through
            // GetAccurateException instead of reaching the caller directly.
            try
            {
                // Zero is accepted and only negative ids are rejected. For example, -1 throws
                // before any URI or client work, and 0 goes to the service.
                if (id < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }

                // Must run before the scope is opened, because the scope reads
                // invoiceApi.InnerChannel.
                setUrlIfNeeded();

                // The async methods open a FlowingOperationContextScope and await through
                // ContinueOnScope(scope) on that same scope. The synchronous methods use the plain
                // OperationContextScope instead.
                using (FlowingOperationContextScope scope
                        = new FlowingOperationContextScope(invoiceApi.InnerChannel))
                {
                    // A fresh header property is built for each call, so headers never carry over
                    // from an earlier request.
                    System.ServiceModel.Channels.HttpRequestMessageProperty httpRequestProperty
                    = new System.ServiceModel.Channels.HttpRequestMessageProperty();

                    // The Cookie header value is cw-app-id= followed by the stored cookie; a
                    // cookie of xyz is sent as cw-app-id=xyz.
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    // Read right after the scope is created, so it relies on that scope having
                    // made its context current. The property is stored under
                    // HttpRequestMessageProperty.Name, the key WCF's HTTP transport reads outgoing
                    // headers from.
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name]
                        = httpRequestProperty;

                    // Set on every call, so a change to OperationTimeout between calls applies to
                    // the next request.
                    invoiceApi.InnerChannel.OperationTimeout = _operationTimeout;

                    // The async client returns a response wrapper, and the actual result sits
                    // under Body.
                    DorteRen.InvoiceApiService.GetInvoiceResponse r
                        = await invoiceApi.GetInvoiceAsync(credentials, id).ContinueOnScope(scope);

                    // The service invoice is converted to the local Invoice model before it is
                    // returned.
                    return mappingHelper.GetLocalInvoice(r.Body.GetInvoiceResult);
                }
            }
            catch (Exception ex)
            {
                // Any failure, whether from the check, the channel or the service, is replaced by
                // the exception GetAccurateException returns.
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Gets an Invoice object based on the invoice number async.
        /// </summary>
        public async Task<Invoice> GetInvoiceByInvoiceNumberAsync(string invoiceNumber)
        {
            try
            {
                // Null and empty invoice numbers are rejected. A string of spaces passes and is
                // sent to the service as it is.
                if (string.IsNullOrEmpty(invoiceNumber))
                {
                    throw new ArgumentException("Please enter all required parameters");
                }

                // Creates the URI and client on first use, before the scope needs the channel.
                setUrlIfNeeded();
                using (FlowingOperationContextScope scope
                        = new FlowingOperationContextScope(invoiceApi.InnerChannel))
                {
                    System.ServiceModel.Channels.HttpRequestMessageProperty httpRequestProperty
                    = new System.ServiceModel.Channels.HttpRequestMessageProperty();

                    // These are the same two headers every operation in this class sends.
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name]
                        = httpRequestProperty;
                    invoiceApi.InnerChannel.OperationTimeout = _operationTimeout;

                    // The invoice number goes to the service unchanged, without trimming or
                    // formatting.
                    DorteRen.InvoiceApiService.GetInvoiceByInvoiceNumberResponse r
                                     = await invoiceApi.GetInvoiceByInvoiceNumberAsync(credentials, invoiceNumber).ContinueOnScope(scope);

                    // The result is mapped with the same GetLocalInvoice used by the lookup by id,
                    // so both lookups return the same local shape.
                    return mappingHelper.GetLocalInvoice(r.Body.GetInvoiceByInvoiceNumberResult);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are translated exactly as in the other methods.
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Returns a list of Invoice objects based on query parameters async.
        /// </summary>
        public async Task<List<InvoiceFindResult>> FindInvoicesAsync(string conditions, string orderBy, int? limit, int? skip, bool? isOpen, List<string> returnFields)
        {
            // No argument is validated here. conditions, orderBy, limit, skip and isOpen reach the
            // service unchanged, including nulls.
            try
            {
                setUrlIfNeeded();

                using (FlowingOperationContextScope scope
                        = new FlowingOperationContextScope(invoiceApi.InnerChannel))
                {
                    System.ServiceModel.Channels.HttpRequestMessageProperty httpRequestProperty
                    = new System.ServiceModel.Channels.HttpRequestMessageProperty();

                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name]
                        = httpRequestProperty;
                    invoiceApi.InnerChannel.OperationTimeout = _operationTimeout;

                    // The service always receives an ArrayOfString, never null. It stays empty
                    // when returnFields is null or has no items.
                    DorteRen.InvoiceApiService.ArrayOfString returnFieldsArrayOfString = new DorteRen.InvoiceApiService.ArrayOfString();
                    if (returnFields != null && returnFields.Count > 0)
                    {
                        // Fields are copied in list order, and duplicates are kept.
                        foreach (string returnfield in returnFields)
                        {

                            returnFieldsArrayOfString.Add(returnfield);
                        }
                    }

                    DorteRen.InvoiceApiService.FindInvoicesResponse r
                         = await invoiceApi.FindInvoicesAsync(credentials, conditions, orderBy, limit, skip, isOpen, returnFieldsArrayOfString).ContinueOnScope(scope);
                    // A null result and an empty result both become a new empty list, so callers
                    // never receive null.
                    if (r.Body.FindInvoicesResult == null || r.Body.FindInvoicesResult.Count <= 0)
                    {
                        return new List<InvoiceFindResult>();
                    }
                    // Each service row is mapped to an InvoiceFindResult, in the order the service
                    // returned them.
                    return r.Body.FindInvoicesResult.Select(i => mappingHelper.GetLocalInvoiceFindResult(i)).ToList();
                }
            }
            catch (Exception ex)
            {
                // Translated like every other failure in this class.
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Returns a count of Invoice objects based on query parameters async.
        /// </summary>
        public async Task<int> FindInvoiceCountAsync(string conditions, bool? isOpen)
        {
            // As with FindInvoicesAsync, conditions and isOpen are not checked and may be null.
            try
            {
                setUrlIfNeeded();

                using (FlowingOperationContextScope scope
                        = new FlowingOperationContextScope(invoiceApi.InnerChannel))
                {
                    System.ServiceModel.Channels.HttpRequestMessageProperty httpRequestProperty
                    = new System.ServiceModel.Channels.HttpRequestMessageProperty();

                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name]
                        = httpRequestProperty;
                    invoiceApi.InnerChannel.OperationTimeout = _operationTimeout;

                    // Only the filter and the open flag are sent; paging and ordering do not apply
                    // to a count.
                    var r = await invoiceApi.FindInvoiceCountAsync(credentials, conditions, isOpen).ContinueOnScope(scope);
                    // The count is returned as the service reports it, with no mapping step.
                    return r.Body.FindInvoiceCountResult;
                }
            }
            catch (Exception ex)
            {
                // Translated through GetAccurateException.
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Gets an invoice pdf by invoice number async.
        /// </summary>
        public async Task<byte[]> GetInvoicePdfAsync(string invoiceNumber)
        {
            try
            {
                // Null or empty invoice numbers are refused before any client is created.
                if (string.IsNullOrEmpty(invoiceNumber))
                {
                    throw new ArgumentException("Please enter all required parameters");
                }

                setUrlIfNeeded();

                using (FlowingOperationContextScope scope
                        = new FlowingOperationContextScope(invoiceApi.InnerChannel))
                {
                    System.ServiceModel.Channels.HttpRequestMessageProperty httpRequestProperty
                    = new System.ServiceModel.Channels.HttpRequestMessageProperty();

                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name]
                        = httpRequestProperty;
                    invoiceApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // The service returns the PDF as a byte array.
                    var r = await invoiceApi.GetInvoicePdfAsync(credentials, invoiceNumber).ContinueOnScope(scope);
                    // Returned unchanged, with no mapping and no check for null or zero length.
                    return r.Body.GetInvoicePdfResult;
                }
            }
            catch (Exception ex)
            {
                // Translated through GetAccurateException.
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Gets a SpecialInvoice object by id async.
        /// </summary>
        public async Task<SpecialInvoice> GetSpecialInvoiceAsync(int id)
        {
            try
            {
                // Same rule as the invoice lookup by id: 0 passes and negatives throw.
                if (id < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }

                setUrlIfNeeded();

                using (FlowingOperationContextScope scope
                        = new FlowingOperationContextScope(invoiceApi.InnerChannel))
                {
                    System.ServiceModel.Channels.HttpRequestMessageProperty httpRequestProperty
                    = new System.ServiceModel.Channels.HttpRequestMessageProperty();

                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name]
                        = httpRequestProperty;
                    invoiceApi.InnerChannel.OperationTimeout = _operationTimeout;
                    DorteRen.InvoiceApiService.GetSpecialInvoiceResponse r
                         = await invoiceApi.GetSpecialInvoiceAsync(credentials, id).ContinueOnScope(scope);

                    // Mapped with GetLocalSpecialInvoice, the same converter the add-or-update and
                    // lookup-by-number methods use.
                    return mappingHelper.GetLocalSpecialInvoice(r.Body.GetSpecialInvoiceResult);
                }
            }
            catch (Exception ex)
            {
                // Translated through GetAccurateException.
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Gets a SpecialInvoice object based on the invoice number async.
        /// </summary>
        public async Task<SpecialInvoice> GetSpecialInvoiceByInvoiceNumberAsync(string invoiceNumber)
        {
            try
            {
                // Null or empty numbers are rejected; any other string is sent as given.
                if (string.IsNullOrEmpty(invoiceNumber))
                {
                    throw new ArgumentException("Please enter all required parameters");
                }

                setUrlIfNeeded();
                using (FlowingOperationContextScope scope
                        = new FlowingOperationContextScope(invoiceApi.InnerChannel))
                {
                    System.ServiceModel.Channels.HttpRequestMessageProperty httpRequestProperty
                    = new System.ServiceModel.Channels.HttpRequestMessageProperty();

                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name]
                        = httpRequestProperty;
                    invoiceApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // The number is passed to the service as it is.
                    DorteRen.InvoiceApiService.GetSpecialInvoiceByInvoiceNumberResponse r
                         = await invoiceApi.GetSpecialInvoiceByInvoiceNumberAsync(credentials, invoiceNumber).ContinueOnScope(scope);

                    // The special-invoice result is converted to the local SpecialInvoice model.
                    return mappingHelper.GetLocalSpecialInvoice(r.Body.GetSpecialInvoiceByInvoiceNumberResult);
                }
            }
            catch (Exception ex)
            {
                // Translated through GetAccurateException.
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Returns a SpecialInvoice that has been added or updated async.
        /// </summary>
        public async Task<SpecialInvoice> AddOrUpdateSpecialInvoiceAsync(SpecialInvoice specialInvoice)
        {
            try
            {
                // Only a null object is refused; its field values are not checked here.
                if (specialInvoice == null)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }

                setUrlIfNeeded();

                using (FlowingOperationContextScope scope
                        = new FlowingOperationContextScope(invoiceApi.InnerChannel))
                {
                    System.ServiceModel.Channels.HttpRequestMessageProperty httpRequestProperty
                    = new System.ServiceModel.Channels.HttpRequestMessageProperty();

                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name]
                        = httpRequestProperty;
                    invoiceApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // Copies the local object onto a new, empty service object, so each request
                    // starts from a blank service instance.
                    var apiSpecialInvoice = mappingHelper.GetApiSpecialInvoice(specialInvoice, new DorteRen.InvoiceApiService.SpecialInvoice());
                    // The service decides whether this is an add or an update; the method sends
                    // the same request either way.
                    var r = await invoiceApi.AddOrUpdateSpecialInvoiceAsync(credentials, apiSpecialInvoice).ContinueOnScope(scope);
                    // The service's returned copy is mapped back, not the argument. Values the
                    // service fills in therefore appear in the result, and the caller's object is
                    // left as it was.
                    return mappingHelper.GetLocalSpecialInvoice(r.Body.AddOrUpdateSpecialInvoiceResult);
                }
            }
            catch (Exception ex)
            {
                // Translated through GetAccurateException.
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Deletes a SpecialInvoice by id async.
        /// </summary>
        public async Task DeleteSpecialInvoiceAsync(int id)
        {
            try
            {
                // Negative ids throw, and 0 is passed to the service.
                if (id < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }

                setUrlIfNeeded();

                using (FlowingOperationContextScope scope
                        = new FlowingOperationContextScope(invoiceApi.InnerChannel))
                {
                    System.ServiceModel.Channels.HttpRequestMessageProperty httpRequestProperty
                    = new System.ServiceModel.Channels.HttpRequestMessageProperty();

                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name]
                        = httpRequestProperty;
                    invoiceApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // Nothing is returned. The task completes when the service call completes, or
                    // faults with the translated exception.
                    await invoiceApi.DeleteSpecialInvoiceAsync(credentials, id).ContinueOnScope(scope);
                }
            }
            catch (Exception ex)
            {
                // Translated through GetAccurateException.
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Deletes a SpecialInvoice by invoice number async.
        /// </summary>
        public async Task DeleteSpecialInvoiceByInvoiceNumberAsync(string invoiceNumber)
        {
            try
            {
                // Null or empty numbers are refused before any network work.
                if (string.IsNullOrEmpty(invoiceNumber))
                {
                    throw new ArgumentException("Please enter all required parameters");
                }

                setUrlIfNeeded();

                using (FlowingOperationContextScope scope
                        = new FlowingOperationContextScope(invoiceApi.InnerChannel))
                {
                    System.ServiceModel.Channels.HttpRequestMessageProperty httpRequestProperty
                    = new System.ServiceModel.Channels.HttpRequestMessageProperty();

                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name]
                        = httpRequestProperty;
                    invoiceApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // Like the delete by id, this has no result; only success or a translated
                    // exception.
                    await invoiceApi.DeleteSpecialInvoiceByInvoiceNumberAsync(credentials, invoiceNumber).ContinueOnScope(scope);
                }
            }
            catch (Exception ex)
            {
                // Translated through GetAccurateException.
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Returns a list of ApplyTo objects async.
        /// </summary>
        public async Task<List<ApplyTo>> GetApplyToForCompanyByTypeAsync(int companyId, ApplyToType type)
        {
            try
            {
                // Only negative company ids are rejected; the ApplyToType value is not checked.
                if (companyId < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }

                setUrlIfNeeded();

                using (FlowingOperationContextScope scope
                        = new FlowingOperationContextScope(invoiceApi.InnerChannel))
                {
                    System.ServiceModel.Channels.HttpRequestMessageProperty httpRequestProperty
                    = new System.ServiceModel.Channels.HttpRequestMessageProperty();

                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name]
                        = httpRequestProperty;
                    invoiceApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // The local enum is converted by name: type.ToString() is handed to
                    // GetEnumValue for the service's ApplyToType. A local member with no matching
                    // service name cannot map.
                    var _type = mappingHelper.GetEnumValue<DorteRen.InvoiceApiService.ApplyToType>(type.ToString());
                    var r = await invoiceApi.GetApplyToForCompanyByTypeAsync(credentials, companyId, _type).ContinueOnScope(scope);
                    // A null result and an empty result both give a new empty list.
                    if (r.Body.GetApplyToForCompanyByTypeResult == null || r.Body.GetApplyToForCompanyByTypeResult.Count <= 0)
                    {
                        return new List<ApplyTo>();
                    }
                    // Each service entry is mapped to a local ApplyTo, keeping the service's
                    // order.
                    return r.Body.GetApplyToForCompanyByTypeResult.Select(i => mappingHelper.GetLocalApplyTo(i)).ToList();
                }
            }
            catch (Exception ex)
            {
                // Translated through GetAccurateException.
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Returns a list of SpecialInvoice objects based on query parameters async.
        /// </summary>
        public async Task<List<SpecialInvoiceFindResult>> FindSpecialInvoicesAsync(string conditions, string orderBy, int? limit, int? skip, List<string> returnFields)
        {
            try
            {
                // Unlike FindInvoicesAsync, there is no isOpen filter here. The other query
                // arguments go to the service without checks.
                setUrlIfNeeded();

                using (FlowingOperationContextScope scope
                        = new FlowingOperationContextScope(invoiceApi.InnerChannel))
                {
                    System.ServiceModel.Channels.HttpRequestMessageProperty httpRequestProperty
                    = new System.ServiceModel.Channels.HttpRequestMessageProperty();

                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name]
                        = httpRequestProperty;
                    invoiceApi.InnerChannel.OperationTimeout = _operationTimeout;

                    // As in FindInvoicesAsync, the service always gets a non-null list, which
                    // stays empty when no fields are requested.
                    DorteRen.InvoiceApiService.ArrayOfString returnFieldsArrayOfString = new DorteRen.InvoiceApiService.ArrayOfString();
                    if (returnFields != null && returnFields.Count > 0)
                    {
                        // Copied one by one in caller order, duplicates included.
                        foreach (string retunfield in returnFields)
                        {

                            returnFieldsArrayOfString.Add(retunfield);
                        }
                    }

                    var r = await invoiceApi.FindSpecialInvoicesAsync(credentials, conditions, orderBy, limit, skip, returnFieldsArrayOfString).ContinueOnScope(scope);
                    // Null or empty results become a new empty list rather than null.
                    if (r.Body.FindSpecialInvoicesResult == null || r.Body.FindSpecialInvoicesResult.Count <= 0)
                    {
                        return new List<SpecialInvoiceFindResult>();
                    }
                    // Each row is mapped to a SpecialInvoiceFindResult in service order.
                    return r.Body.FindSpecialInvoicesResult.Select(i => mappingHelper.GetLocalSpecialInvoiceFindResult(i)).ToList();
                }
            }
            catch (Exception ex)
            {
                // Translated through GetAccurateException.
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Returns a SpecialInvoiceProduct that has been added or updated async.
        /// </summary>
        public async Task<SpecialInvoiceProduct> AddOrUpdateSpecialInvoiceProductAsync(SpecialInvoiceProduct specialInvoiceProduct)
        {
            try
            {
                // Only a null product is refused.
                if (specialInvoiceProduct == null)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }

                setUrlIfNeeded();

                using (FlowingOperationContextScope scope
                        = new FlowingOperationContextScope(invoiceApi.InnerChannel))
                {
                    System.ServiceModel.Channels.HttpRequestMessageProperty httpRequestProperty
                    = new System.ServiceModel.Channels.HttpRequestMessageProperty();

                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name]
                        = httpRequestProperty;
                    invoiceApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // The local product is copied onto a newly created service product before
                    // sending.
                    var apiSpecialInvoiceProduct = mappingHelper.GetApiSpecialInvoiceProduct(specialInvoiceProduct, new DorteRen.InvoiceApiService.SpecialInvoiceProduct());
                    var r = await invoiceApi.AddOrUpdateSpecialInvoiceProductAsync(credentials, apiSpecialInvoiceProduct).ContinueOnScope(scope);
                    // The service's returned product is mapped back, so values it assigns are
                    // visible to the caller.
                    return mappingHelper.GetLocalSpecialInvoiceProduct(r.Body.AddOrUpdateSpecialInvoiceProductResult);
                }
            }
            catch (Exception ex)
            {
                // Translated through GetAccurateException.
                throw GetAccurateException(ex);
            }
        }


        /// <summary>
        /// Deletes a SpecialInvoiceProduct by id async.
        /// </summary>
        public async Task DeleteSpecialInvoiceProductAsync(int id)
        {
            try
            {
                // Negative ids throw; zero is forwarded.
                if (id < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }

                setUrlIfNeeded();

                using (FlowingOperationContextScope scope
                        = new FlowingOperationContextScope(invoiceApi.InnerChannel))
                {
                    System.ServiceModel.Channels.HttpRequestMessageProperty httpRequestProperty
                    = new System.ServiceModel.Channels.HttpRequestMessageProperty();

                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name]
                        = httpRequestProperty;
                    invoiceApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // The task completes with no value once the delete returns.
                    await invoiceApi.DeleteSpecialInvoiceProductAsync(credentials, id).ContinueOnScope(scope);
                }
            }
            catch (Exception ex)
            {
                // Translated through GetAccurateException.
                throw GetAccurateException(ex);
            }
        }
        #endregion

        #region Synchronous Methods
        /// <summary>
        /// Gets an Invoice object by id.
        /// </summary>
        public Invoice GetInvoice(int id)
        {
            // Runs the same steps as GetInvoiceAsync but blocks the calling thread for the service
            // round trip.
            try
            {
                if (id < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }

                setUrlIfNeeded();

                // WCF's OperationContextScope makes its context current on this thread until it is
                // disposed. Because the call below runs on the same thread, the headers placed on
                // OperationContext.Current go with it.
                using (System.ServiceModel.OperationContextScope scope
                       = new System.ServiceModel.OperationContextScope(invoiceApi.InnerChannel))
                {
                    System.ServiceModel.Channels.HttpRequestMessageProperty httpRequestProperty
                    = new System.ServiceModel.Channels.HttpRequestMessageProperty();

                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name]
                        = httpRequestProperty;

                    // Reads the property rather than the field, but both return the same stored
                    // value.
                    invoiceApi.InnerChannel.OperationTimeout = OperationTimeout;

                    // The synchronous client returns the service object directly, without a
                    // response wrapper or Body.
                    DorteRen.InvoiceApiService.Invoice r
                        = invoiceApi.GetInvoice(credentials, id);

                    // Mapped to the local Invoice exactly as in the async version.
                    return mappingHelper.GetLocalInvoice(r);
                }
            }
            catch (Exception ex)
            {
                // Translated through GetAccurateException.
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Gets an Invoice object based on the invoice number.
        /// </summary>
        public Invoice GetInvoiceByInvoiceNumber(string invoiceNumber)
        {
            try
            {
                // Null or empty numbers are refused; other strings are not altered.
                if (string.IsNullOrEmpty(invoiceNumber))
                {
                    throw new ArgumentException("Please enter all required parameters");
                }

                setUrlIfNeeded();

                using (System.ServiceModel.OperationContextScope scope
                       = new System.ServiceModel.OperationContextScope(invoiceApi.InnerChannel))
                {
                    System.ServiceModel.Channels.HttpRequestMessageProperty httpRequestProperty
                    = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name]
                        = httpRequestProperty;
                    invoiceApi.InnerChannel.OperationTimeout = OperationTimeout;

                    // The number is sent unchanged.
                    DorteRen.InvoiceApiService.Invoice r
                                     = invoiceApi.GetInvoiceByInvoiceNumber(credentials, invoiceNumber);

                    // Converted by GetLocalInvoice like the lookup by id.
                    return mappingHelper.GetLocalInvoice(r);
                }
            }
            catch (Exception ex)
            {
                // Translated through GetAccurateException.
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Returns a list of Invoice objects based on query parameters.
        /// </summary>
        public List<InvoiceFindResult> FindInvoices(string conditions, string orderBy, int? limit, int? skip, bool? isOpen, List<string> returnFields)
        {
            try
            {
                // Query arguments are forwarded unchecked, as in FindInvoicesAsync.
                setUrlIfNeeded();

                using (System.ServiceModel.OperationContextScope scope
                    = new System.ServiceModel.OperationContextScope(invoiceApi.InnerChannel))
                {
                    System.ServiceModel.Channels.HttpRequestMessageProperty httpRequestProperty
                    = new System.ServiceModel.Channels.HttpRequestMessageProperty();

                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name]
                        = httpRequestProperty;
                    invoiceApi.InnerChannel.OperationTimeout = OperationTimeout;

                    // Always sent non-null and empty when the caller passes no fields.
                    DorteRen.InvoiceApiService.ArrayOfString returnFieldsArrayOfString = new DorteRen.InvoiceApiService.ArrayOfString();
                    if (returnFields != null && returnFields.Count > 0)
                    {
                        foreach (string returnfield in returnFields)
                        {

                            returnFieldsArrayOfString.Add(returnfield);
                        }
                    }

                    // The synchronous client returns the list itself, so the null check below
                    // applies to it directly.
                    var r = invoiceApi.FindInvoices(credentials, conditions, orderBy, limit, skip, isOpen, returnFieldsArrayOfString);
                    // A null or empty list becomes a new empty list.
                    if (r == null || r.Count <= 0)
                    {
                        return new List<InvoiceFindResult>();
                    }
                    // Each row is mapped to InvoiceFindResult in order.
                    return r.Select(i => mappingHelper.GetLocalInvoiceFindResult(i)).ToList();
                }
            }
            catch (Exception ex)
            {
                // Translated through GetAccurateException.
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Returns a count of Invoice objects based on query parameters.
        /// </summary>
        public int FindInvoiceCount(string conditions, bool? isOpen)
        {
            try
            {
                // conditions and isOpen are not validated.
                setUrlIfNeeded();

                using (System.ServiceModel.OperationContextScope scope
                    = new System.ServiceModel.OperationContextScope(invoiceApi.InnerChannel))
                {
                    System.ServiceModel.Channels.HttpRequestMessageProperty httpRequestProperty
                    = new System.ServiceModel.Channels.HttpRequestMessageProperty();

                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name]
                        = httpRequestProperty;
                    invoiceApi.InnerChannel.OperationTimeout = OperationTimeout;


                    // The count goes straight back from the client, without a wrapper or mapping.
                    return invoiceApi.FindInvoiceCount(credentials, conditions, isOpen);
                }
            }
            catch (Exception ex)
            {
                // Translated through GetAccurateException.
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Gets an invoice pdf by invoice number.
        /// </summary>
        public byte[] GetInvoicePdf(string invoiceNumber)
        {
            try
            {
                // Null or empty numbers are refused.
                if (string.IsNullOrEmpty(invoiceNumber))
                {
                    throw new ArgumentException("Please enter all required parameters");
                }

                setUrlIfNeeded();

                using (System.ServiceModel.OperationContextScope scope
                    = new System.ServiceModel.OperationContextScope(invoiceApi.InnerChannel))
                {
                    System.ServiceModel.Channels.HttpRequestMessageProperty httpRequestProperty
                    = new System.ServiceModel.Channels.HttpRequestMessageProperty();

                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name]
                        = httpRequestProperty;
                    invoiceApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // PDF bytes are returned exactly as the client gives them.
                    return invoiceApi.GetInvoicePdf(credentials, invoiceNumber);
                }
            }
            catch (Exception ex)
            {
                // Translated through GetAccurateException.
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Gets a SpecialInvoice object by id.
        /// </summary>
        public SpecialInvoice GetSpecialInvoice(int id)
        {
            try
            {
                // Negative ids throw; 0 is allowed.
                if (id < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }

                setUrlIfNeeded();

                using (System.ServiceModel.OperationContextScope scope
                   = new System.ServiceModel.OperationContextScope(invoiceApi.InnerChannel))
                {
                    System.ServiceModel.Channels.HttpRequestMessageProperty httpRequestProperty
                    = new System.ServiceModel.Channels.HttpRequestMessageProperty();

                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name]
                        = httpRequestProperty;
                    invoiceApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // The synchronous client hands back the service SpecialInvoice directly.
                    var r = invoiceApi.GetSpecialInvoice(credentials, id);
                    // Converted to the local model with GetLocalSpecialInvoice.
                    return mappingHelper.GetLocalSpecialInvoice(r);
                }
            }
            catch (Exception ex)
            {
                // Translated through GetAccurateException.
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Gets a SpecialInvoice object based on the invoice number.
        /// </summary>
        public SpecialInvoice GetSpecialInvoiceByInvoiceNumber(string invoiceNumber)
        {
            try
            {
                // Null or empty numbers are refused before the client is touched.
                if (string.IsNullOrEmpty(invoiceNumber))
                {
                    throw new ArgumentException("Please enter all required parameters");
                }

                setUrlIfNeeded();

                using (System.ServiceModel.OperationContextScope scope
                   = new System.ServiceModel.OperationContextScope(invoiceApi.InnerChannel))
                {
                    System.ServiceModel.Channels.HttpRequestMessageProperty httpRequestProperty
                    = new System.ServiceModel.Channels.HttpRequestMessageProperty();

                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name]
                        = httpRequestProperty;
                    invoiceApi.InnerChannel.OperationTimeout = OperationTimeout;

                    // The number is forwarded as given.
                    DorteRen.InvoiceApiService.SpecialInvoice r
                        = invoiceApi.GetSpecialInvoiceByInvoiceNumber(credentials, invoiceNumber);

                    // Mapped the same way as the lookup by id.
                    return mappingHelper.GetLocalSpecialInvoice(r);
                }
            }
            catch (Exception ex)
            {
                // Translated through GetAccurateException.
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Returns a SpecialInvoice that has been added or updated.
        /// </summary>
        public SpecialInvoice AddOrUpdateSpecialInvoice(SpecialInvoice specialInvoice)
        {
            try
            {
                // Only null is rejected here.
                if (specialInvoice == null)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }

                setUrlIfNeeded();

                using (System.ServiceModel.OperationContextScope scope
                    = new System.ServiceModel.OperationContextScope(invoiceApi.InnerChannel))
                {
                    System.ServiceModel.Channels.HttpRequestMessageProperty httpRequestProperty
                    = new System.ServiceModel.Channels.HttpRequestMessageProperty();

                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name]
                        = httpRequestProperty;
                    invoiceApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // The local object is copied onto a blank service object.
                    var apiSpecialInvoice = mappingHelper.GetApiSpecialInvoice(specialInvoice, new DorteRen.InvoiceApiService.SpecialInvoice());
                    // The returned service object, not the argument, is what gets mapped and
                    // returned.
                    var r = invoiceApi.AddOrUpdateSpecialInvoice(credentials, apiSpecialInvoice);
                    return mappingHelper.GetLocalSpecialInvoice(r);
                }
            }
            catch (Exception ex)
            {
                // Translated through GetAccurateException.
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Deletes a SpecialInvoice by id.
        /// </summary>
        public void DeleteSpecialInvoice(int id)
        {
            try
            {
                // Negative ids throw; 0 reaches the service.
                if (id < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }

                setUrlIfNeeded();

                using (System.ServiceModel.OperationContextScope scope
                    = new System.ServiceModel.OperationContextScope(invoiceApi.InnerChannel))
                {
                    System.ServiceModel.Channels.HttpRequestMessageProperty httpRequestProperty
                     = new System.ServiceModel.Channels.HttpRequestMessageProperty();

                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name]
                        = httpRequestProperty;
                    invoiceApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // No result is returned; success is simply the absence of an exception.
                    invoiceApi.DeleteSpecialInvoice(credentials, id);
                }
            }
            catch (Exception ex)
            {
                // Translated through GetAccurateException.
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Deletes a SpecialInvoice by invoice number.
        /// </summary>
        public void DeleteSpecialInvoiceByInvoiceNumber(string invoiceNumber)
        {
            try
            {
                // Null or empty numbers are refused.
                if (string.IsNullOrEmpty(invoiceNumber))
                {
                    throw new ArgumentException("Please enter all required parameters");
                }

                setUrlIfNeeded();

                using (System.ServiceModel.OperationContextScope scope
                    = new System.ServiceModel.OperationContextScope(invoiceApi.InnerChannel))
                {
                    System.ServiceModel.Channels.HttpRequestMessageProperty httpRequestProperty
                     = new System.ServiceModel.Channels.HttpRequestMessageProperty();

                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name]
                        = httpRequestProperty;
                    invoiceApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // The delete returns nothing; failures surface only through the catch below.
                    invoiceApi.DeleteSpecialInvoiceByInvoiceNumber(credentials, invoiceNumber);
                }
            }
            catch (Exception ex)
            {
                // Translated through GetAccurateException.
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Returns a list of ApplyTo objects.
        /// </summary>
        public List<ApplyTo> GetApplyToForCompanyByType(int companyId, ApplyToType type)
        {
            try
            {
                // Only negative company ids are rejected.
                if (companyId < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }

                setUrlIfNeeded();

                using (System.ServiceModel.OperationContextScope scope
                    = new System.ServiceModel.OperationContextScope(invoiceApi.InnerChannel))
                {
                    System.ServiceModel.Channels.HttpRequestMessageProperty httpRequestProperty
                    = new System.ServiceModel.Channels.HttpRequestMessageProperty();

                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name]
                        = httpRequestProperty;
                    invoiceApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // Converts the local enum to the service enum by member name, as in the async
                    // version.
                    var _type = mappingHelper.GetEnumValue<DorteRen.InvoiceApiService.ApplyToType>(type.ToString());
                    var r = invoiceApi.GetApplyToForCompanyByType(credentials, companyId, _type);
                    // A null or empty list becomes a new empty list.
                    if (r == null || r.Count <= 0)
                    {
                        return new List<ApplyTo>();
                    }
                    // Entries are mapped to local ApplyTo objects in service order.
                    return r.Select(i => mappingHelper.GetLocalApplyTo(i)).ToList();
                }
            }
            catch (Exception ex)
            {
                // Translated through GetAccurateException.
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Returns a list of SpecialInvoice objects based on query parameters.
        /// </summary>
        public List<SpecialInvoiceFindResult> FindSpecialInvoices(string conditions, string orderBy, int? limit, int? skip, List<string> returnFields)
        {
            try
            {
                // There is no isOpen parameter here, and the remaining query arguments are not
                // checked.
                setUrlIfNeeded();

                using (System.ServiceModel.OperationContextScope scope
                    = new System.ServiceModel.OperationContextScope(invoiceApi.InnerChannel))
                {
                    System.ServiceModel.Channels.HttpRequestMessageProperty httpRequestProperty
                    = new System.ServiceModel.Channels.HttpRequestMessageProperty();

                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name]
                        = httpRequestProperty;
                    invoiceApi.InnerChannel.OperationTimeout = OperationTimeout;

                    // Sent non-null and left empty when returnFields is null or has no items.
                    DorteRen.InvoiceApiService.ArrayOfString returnFieldsArrayOfString = new DorteRen.InvoiceApiService.ArrayOfString();
                    if (returnFields != null && returnFields.Count > 0)
                    {
                        foreach (string retunfield in returnFields)
                        {

                            returnFieldsArrayOfString.Add(retunfield);
                        }
                    }

                    // The synchronous client returns the list directly, so it is checked for null
                    // below.
                    var r = invoiceApi.FindSpecialInvoices(credentials, conditions, orderBy, limit, skip, returnFieldsArrayOfString);
                    // Null and empty results both become a new empty list.
                    if (r == null || r.Count <= 0)
                    {
                        return new List<SpecialInvoiceFindResult>();
                    }
                    // Each row becomes a SpecialInvoiceFindResult, keeping the order.
                    return r.Select(i => mappingHelper.GetLocalSpecialInvoiceFindResult(i)).ToList();
                }
            }
            catch (Exception ex)
            {
                // Translated through GetAccurateException.
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Returns a SpecialInvoiceProduct that has been added or updated.
        /// </summary>
        public SpecialInvoiceProduct AddOrUpdateSpecialInvoiceProduct(SpecialInvoiceProduct specialInvoiceProduct)
        {
            try
            {
                // A null product is refused; its contents are not checked.
                if (specialInvoiceProduct == null)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }

                setUrlIfNeeded();

                using (System.ServiceModel.OperationContextScope scope
                    = new System.ServiceModel.OperationContextScope(invoiceApi.InnerChannel))
                {
                    System.ServiceModel.Channels.HttpRequestMessageProperty httpRequestProperty
                    = new System.ServiceModel.Channels.HttpRequestMessageProperty();

                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name]
                        = httpRequestProperty;
                    invoiceApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // Copied onto a fresh service product before the request.
                    var apiSpecialInvoiceProduct = mappingHelper.GetApiSpecialInvoiceProduct(specialInvoiceProduct, new DorteRen.InvoiceApiService.SpecialInvoiceProduct());
                    var r = invoiceApi.AddOrUpdateSpecialInvoiceProduct(credentials, apiSpecialInvoiceProduct);
                    // The service's returned product is mapped back for the caller.
                    return mappingHelper.GetLocalSpecialInvoiceProduct(r);
                }
            }
            catch (Exception ex)
            {
                // Translated through GetAccurateException.
                throw GetAccurateException(ex);
            }
        }

        /// <summary>
        /// Deletes a SpecialInvoiceProduct by id.
        /// </summary>
        public void DeleteSpecialInvoiceProduct(int id)
        {
            try
            {
                if (id < 0)
                {
                    // Negative ids throw; zero and positive ids are forwarded.
                    throw new ArgumentException("Please enter all required parameters");
                }

                setUrlIfNeeded();

                using (System.ServiceModel.OperationContextScope scope
                    = new System.ServiceModel.OperationContextScope(invoiceApi.InnerChannel))
                {
                    System.ServiceModel.Channels.HttpRequestMessageProperty httpRequestProperty
                     = new System.ServiceModel.Channels.HttpRequestMessageProperty();

                    httpRequestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    httpRequestProperty.Headers.Add("clientId", _clientId);
                    System.ServiceModel.OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name]
                        = httpRequestProperty;
                    invoiceApi.InnerChannel.OperationTimeout = OperationTimeout;
                    // Nothing is returned; completion without an exception means the call
                    // succeeded.
                    invoiceApi.DeleteSpecialInvoiceProduct(credentials, id);
                }
            }
            catch (Exception ex)
            {
                // Translated through GetAccurateException, like every other method in this class.
                throw GetAccurateException(ex);
            }
        }
        #endregion
    }
}
