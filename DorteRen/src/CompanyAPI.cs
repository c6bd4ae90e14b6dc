using DorteRen.CompanyApiService;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading.Tasks;

namespace DorteRen
{
    /// <summary>
    /// This class provides access to the VelriRen Company Api
    /// </summary>
    public class CompanyApi : VelriRenApiBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="site">The site of the instance</param>
        /// <param name="company">The company being logged into at the site</param>
        /// <param name="integratorLoginUserName">The public key provided by VelriRen</param>
        /// <param name="integratorLoginPassword">The private key provided by VelriRen</param>
        /// <param name="cookie">The application cookie value eg. a1b2c3d4e5f666</param>
        /// <param name="clientId">The clientId header value; use your public key</param>
        public CompanyApi(string site, string company, string integratorLoginUserName, string integratorLoginPassword, string cookie, string clientId)
        {
            
            // Only these five values are required. clientId is sent as a header on every call but
            // is not part of this check.
            if (string.IsNullOrEmpty(site) || string.IsNullOrEmpty(company) || string.IsNullOrEmpty(integratorLoginUserName) || string.IsNullOrEmpty(integratorLoginPassword) || string.IsNullOrEmpty(cookie))
            {
                throw new ArgumentException("All fields are required");
            }
            // One mapping helper per instance handles every conversion, both into service objects
            // and back into local ones.
            mappingHelper = new MappingHelper();
            // The default receive limit is the largest value an int holds, widened to long to
            // match the binding property.
            _maxReceivedMessageSize = int.MaxValue;
            // The default per-call timeout is one minute, copied onto the channel before each
            // request.
            _operationTimeout = TimeSpan.FromMinutes(1);
            _company = company;
            _site = RemoveProtocolIfPassed(site);
            _cookie = cookie;
            _clientId = clientId;
            // Construction creates no endpoint and no client. The first call, or setting
            // MaxReceivedMessageSize, resolves the URI and creates the SOAP client.
            _wasUriSet = false;

            // This object is passed as the first argument of every service call. The field is
            // readonly, so all calls on this instance use this same object.
            credentials = new ApiCredentials
            {
                CompanyId = company,
                IntegratorLoginId = integratorLoginUserName,
                IntegratorPassword = integratorLoginPassword
            };
        }

        /// <summary>
        /// Constructor taking a credentials object.
        /// </summary>
        /// <param name="credentials">Includes all the standard API endpoint credentials.</param>
        public CompanyApi(Credentials credentials) : this(credentials.Site, credentials.Company, credentials.IntegratorLoginUsername, credentials.IntegratorLoginPassword, credentials.Cookie, credentials.ClientID)
        {
        }

        /// <summary>
        /// Rebuilds the client with a new receive limit. The URI is resolved first if needed,
        /// because the new client is bound to it.
        /// </summary>
        private void resetSoapClient(long maxReceive)
        {
            if (!_wasUriSet)
            {
                this.setUri();
            }
            // Replaces whatever client existed; later calls use this one.
            companyApi = new CompanyApiSoapClient(new BasicHttpsBinding { MaxReceivedMessageSize = maxReceive },
                    new EndpointAddress(this.uri));
        }

        private void setUri()
        {
            // The codebase is fetched only when none is cached yet, so a successful lookup is
            // reused for the life of the instance.
            if (string.IsNullOrEmpty(_codebase))
            {
                _codebase = GetCodeBase(_site, _company);
            }
            uri = new Uri("https://" + _site + "/" + _codebase + "apis/2.0/CompanyApi.asmx");
            // The flag is set only after the URI is built. If GetCodeBase throws, the flag stays
            // false and the next call tries the lookup again.
            _wasUriSet = true;
        }

        /// <summary>
        /// Runs at the start of every operation so that both the URI and the client exist. Each is
        /// created only on first use, and later calls reuse the same client.
        /// </summary>
        private void setUrlIfNeeded()
        {
            if (!_wasUriSet)
            {
                this.setUri();
            }

            if(companyApi == null)
            {
                // A client created here takes the current MaxReceivedMessageSize, so a limit set
                // before the first call is honoured.
                companyApi = new CompanyApiSoapClient(new BasicHttpsBinding { MaxReceivedMessageSize = _maxReceivedMessageSize },
                        new EndpointAddress(this.uri));
            }
            
        }

        #region Async Function Wrappers

        /// <summary>
        /// Gets a Company by ID
        /// </summary>
        /// <param name="id">The Company ID</param>
        /// <returns>A Company Object representing the company retrieved</returns>
        public async Task<Company> GetCompanyAsync(int id)
        {
            // The argument checks sit inside the try. Their ArgumentException therefore also
            // passes through GetAccurateException before it reaches the caller.
            try
            {
                // Only negative IDs are rejected here; zero passes through to the service.
                if (id < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }
                this.setUrlIfNeeded();
                // A plain OperationContextScope has to be disposed on the thread that created it,
                // and the await below may resume on another thread. That is why the async calls
                // use FlowingOperationContextScope and await through ContinueOnScope, keeping the
                // same scope across the await.
                using (var scope = new FlowingOperationContextScope(companyApi.InnerChannel))
                {
                    var requestProperty = new HttpRequestMessageProperty();
                    // With a cookie of abc, the request carries the header "Cookie:
                    // cw-app-id=abc". A fresh property is built on every call, so headers never
                    // pile up across calls.
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    // The headers apply to this request only because they are attached to
                    // OperationContext.Current while this scope is active. Moving this outside the
                    // using block would attach them to a different context, not to this call.
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    // The timeout is written onto the shared channel before every call. A new
                    // OperationTimeout value therefore takes effect from the next call without
                    // rebuilding the client.
                    companyApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // Awaiting inside the using keeps the scope, and with it the headers, in place
                    // until the reply arrives.
                    var result = await companyApi.GetCompanyAsync(credentials, id).ContinueOnScope(scope);
                    // The async proxy wraps the reply in a response message, so the payload is
                    // read from Body.
                    return mappingHelper.GetLocalCompany(result.Body.GetCompanyResult);
                }
            }
            catch (Exception e)
            {
                throw this.GetAccurateException(e);
            }
        }

        /// <summary>
        /// This function adds a new record or updates a record where the company ID matches what is passed in.
        /// </summary>
        /// <param name="company">A Company object representing the data being added or updated.</param>
        /// <returns>A Company Object representing the data added or updated.</returns>
        public async Task<Company> AddOrUpdateCompanyAsync(Company company)
        {
            try
            {
                if (company == null)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }
                this.setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(companyApi.InnerChannel))
                {
                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    companyApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // The caller's Company is only the source; its data is copied onto a new
                    // service object, which is what gets sent.
                    var apiCompany = mappingHelper.GetApiCompany(company, new CompanyApiService.Company());
                    var result = await companyApi.AddOrUpdateCompanyAsync(credentials, apiCompany).ContinueOnScope(scope);
                    return mappingHelper.GetLocalCompany(result.Body.AddOrUpdateCompanyResult);
                }
            }
            catch (Exception e)
            {
                throw this.GetAccurateException(e);
            }
        }

        /// <summary>
        /// Deletes a company.
        /// </summary>
        /// <param name="id">The ID of the company being deleted.</param>
        public async Task DeleteCompanyAsync(int id)
        {
            try
            {
                if (id < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }
                this.setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(companyApi.InnerChannel))
                {
                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    companyApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // No reply is read. Finishing without an exception is the only sign the delete
                    // went through.
                    await companyApi.DeleteCompanyAsync(credentials, id).ContinueOnScope(scope);
                }
            }
            catch (Exception e)
            {
                throw this.GetAccurateException(e);
            }
        }

        /// <summary>
        /// Finds Companies that match a set of passed in filters.
        /// </summary>
        /// <param name="conditions">Supports all VelriRen conditions. ex. SiteId = 30</param>
        /// <param name="orderBy">CSV list of patterns to sort results by.</param>
        /// <param name="limit">The number of records to return.</param>
        /// <param name="skip">Skip this number of records.</param>
        /// <param name="returnFields">List of patterns to match the summary fields to return.</param>
        /// <returns>A list of CompanyFindResult Objects</returns>
        public async Task<List<CompanyFindResult>> FindCompaniesAsync(string conditions, string orderBy, int? limit, int? skip, List<string> returnFields)
        {
            try
            {
                this.setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(companyApi.InnerChannel))
                {
                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    companyApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // The service always receives a field list, never null. It is empty when
                    // returnFields is null or empty.
                    ArrayOfString fields = new ArrayOfString();
                    if (returnFields != null && returnFields.Count > 0)
                    {
                        foreach (string item in returnFields)
                        {
                            fields.Add(item);
                        }
                    }
                    // conditions, orderBy, limit and skip are forwarded unchanged, nulls included;
                    // this method checks none of them.
                    var result = await companyApi.FindCompaniesAsync(credentials, conditions, orderBy, limit, skip, fields).ContinueOnScope(scope);
                    // A null or empty reply becomes an empty list, so callers never receive null
                    // from a search.
                    if (result.Body.FindCompaniesResult == null || result.Body.FindCompaniesResult.Count <= 0)
                    {
                        return new List<CompanyFindResult>();
                    }

                    // Select keeps the order of the reply, so any ordering the service applied
                    // survives the mapping.
                    return result.Body.FindCompaniesResult.Select(r => mappingHelper.GetLocalCompanyFindResult(r)).ToList();
                }
            }
            catch (Exception e)
            {
                throw this.GetAccurateException(e);
            }
        }

        /// <summary>
        /// Sets the default contacts for a company.
        /// </summary>
        /// <param name="companyId">The ID of the company being modified.</param>
        /// <param name="contactId">The ID of the contact being linked as a default.</param>
        public async Task SetCompanyDefaultContactAsync(int companyId, int contactId)
        {
            try
            {
                // Zero is accepted for either ID; only negative values are refused.
                if (companyId < 0 || contactId < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }
                this.setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(companyApi.InnerChannel))
                {
                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    companyApi.InnerChannel.OperationTimeout = _operationTimeout;
                    await companyApi.SetCompanyDefaultContactAsync(credentials, companyId, contactId).ContinueOnScope(scope);
                }
            }
            catch (Exception e)
            {
                throw this.GetAccurateException(e);
            }
        }

        /// <summary>
        /// Gets the company profile for a company.
        /// </summary>
        /// <param name="companyId">The ID of the company being retrieved.</param>
        /// <returns>A CompanyProfile object.</returns>
        public async Task<CompanyProfile> GetCompanyProfileAsync(int companyId)
        {
            try
            {
                if (companyId < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }
                this.setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(companyApi.InnerChannel))
                {
                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    companyApi.InnerChannel.OperationTimeout = _operationTimeout;
                    var result = await companyApi.GetCompanyProfileAsync(credentials, companyId).ContinueOnScope(scope);
                    return mappingHelper.GetLocalCompanyProfile(result.Body.GetCompanyProfileResult);
                }
            }
            catch (Exception e)
            {
                throw this.GetAccurateException(e);
            }
        }

        /// <summary>
        /// Updates the company profile for a company.
        /// </summary>
        /// <param name="companyId">The ID of the company being updated.</param>
        /// <param name="companyProfile">A CompanyProfile object containing the profile information being updated.</param>
        /// <returns>The updated company profile information.</returns>
        public async Task<CompanyProfile> UpdateCompanyProfileAsync(int companyId, CompanyProfile companyProfile)
        {
            try
            {
                // companyId is checked only for sign, and the profile only for null. Its contents
                // go to the service as mapped.
                if (companyId < 0 || companyProfile == null)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }
                this.setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(companyApi.InnerChannel))
                {
                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    companyApi.InnerChannel.OperationTimeout = _operationTimeout;
                    // The profile is sent as a fresh mapped copy, with companyId as a separate
                    // argument.
                    var apiProfile = mappingHelper.GetApiCompanyProfile(companyProfile, new CompanyApiService.CompanyProfile());
                    var result = await companyApi.UpdateCompanyProfileAsync(credentials, companyId, apiProfile).ContinueOnScope(scope);
                    return mappingHelper.GetLocalCompanyProfile(result.Body.UpdateCompanyProfileResult);
                }
            }
            catch (Exception e)
            {
                throw this.GetAccurateException(e);
            }
        }

        /// <summary>
        /// Gets all notes for a certain company.
        /// </summary>
        /// <param name="companyId">The ID of the company being retrieved.</param>
        /// <returns>A list of Note objects.</returns>
        public async Task<List<Note>> GetAllCompanyNotesAsync(int companyId)
        {
            try
            {
                if (companyId < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }
                this.setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(companyApi.InnerChannel))
                {
                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    companyApi.InnerChannel.OperationTimeout = _operationTimeout;
                    var result = await companyApi.GetAllCompanyNotesAsync(credentials, companyId).ContinueOnScope(scope);
                    // As with the search, a null or empty notes reply becomes an empty list rather
                    // than null.
                    if (result.Body.GetAllCompanyNotesResult == null || result.Body.GetAllCompanyNotesResult.Count <= 0)
                    {
                        return new List<Note>();
                    }

                    // Notes are mapped one by one in the order the service returned them.
                    return result.Body.GetAllCompanyNotesResult.Select(r => mappingHelper.GetLocalNote(r)).ToList();
                }
            }
            catch (Exception e)
            {
                throw this.GetAccurateException(e);
            }
        }

        /// <summary>
        /// Gets a company note matching a specified company ID and a note ID
        /// </summary>
        /// <param name="companyId">The ID of the company being retrieved</param>
        /// <param name="noteId">The ID of the company note being retrieved</param>
        /// <returns>Note Object representing the Note retrieved</returns>
        public async Task<Note> GetCompanyNoteAsync(int companyId, int noteId)
        {
            try
            {
                if (companyId < 0 || noteId < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }
                this.setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(companyApi.InnerChannel))
                {
                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    companyApi.InnerChannel.OperationTimeout = _operationTimeout;
                    var result = await companyApi.GetCompanyNoteAsync(credentials, companyId, noteId).ContinueOnScope(scope);
                    return mappingHelper.GetLocalNote(result.Body.GetCompanyNoteResult);
                }
            }
            catch (Exception e)
            {
                throw this.GetAccurateException(e);
            }
        }

        /// <summary>
        /// Adds or updates a company note matching a specified company ID and a note object (containing ID is update, zero ID is add)
        /// </summary>
        /// <param name="companyId">The ID of the company being retrieved</param>
        /// <param name="note">The company note being added / updated</param>
        /// <returns>Note Object representing the added / updated note</returns>
        public async Task<Note> AddOrUpdateCompanyNoteAsync(int companyId, Note note)
        {
            try
            {
                // Only companyId and the presence of note are checked here. The note's own ID
                // reaches the service as mapped.
                if (companyId < 0 || note == null)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }
                this.setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(companyApi.InnerChannel))
                {
                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    companyApi.InnerChannel.OperationTimeout = _operationTimeout;
                    var apiNote = mappingHelper.GetApiNote(note, new CompanyApiService.Note());
                    var result = await companyApi.AddOrUpdateCompanyNoteAsync(credentials, companyId, apiNote).ContinueOnScope(scope);
                    return mappingHelper.GetLocalNote(result.Body.AddOrUpdateCompanyNoteResult);
                }
            }
            catch (Exception e)
            {
                throw this.GetAccurateException(e);
            }
        }

        /// <summary>
        /// Deletes a company note matching a specified company ID and a note ID
        /// </summary>
        /// <param name="companyId">The ID of the company</param>
        /// <param name="noteId">The ID of the note being deleted</param>
        public async Task DeleteCompanyNoteAsync(int companyId, int noteId)
        {
            try
            {
                if (companyId < 0 || noteId < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }
                this.setUrlIfNeeded();
                using (var scope = new FlowingOperationContextScope(companyApi.InnerChannel))
                {
                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    companyApi.InnerChannel.OperationTimeout = _operationTimeout;
                    await companyApi.DeleteCompanyNoteAsync(credentials, companyId, noteId).ContinueOnScope(scope);
                }
            }
            catch (Exception e)
            {
                throw this.GetAccurateException(e);
            }
        }

        #endregion Async Function Wrappers
        #region Sync Function Wrappers

        /// <summary>
        /// Gets a Company by ID
        /// </summary>
        /// <param name="id">The Company ID</param>
        /// <returns>A Company Object representing the company retrieved</returns>
        public Company GetCompany(int id)
        {
            try
            {
                if (id < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }
                this.setUrlIfNeeded();
                // The synchronous calls never await, so the ordinary OperationContextScope is
                // disposed on the same thread that opened it.
                using (OperationContextScope scope = new OperationContextScope(companyApi.InnerChannel))
                {
                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    // Reads the same field through the property, so synchronous and asynchronous
                    // calls share one timeout.
                    companyApi.InnerChannel.OperationTimeout = this.OperationTimeout;
                    CompanyApiService.Company result = companyApi.GetCompany(credentials, id);
                    return mappingHelper.GetLocalCompany(result);
                }
            }
            catch (Exception e)
            {
                throw this.GetAccurateException(e);
            }
        }

        /// <summary>
        /// This function adds a new record or updates a record where the company ID matches what is passed in.
        /// </summary>
        /// <param name="company">A Company object representing the data being added or updated.</param>
        /// <returns>A Company Object representing the data added or updated.</returns>
        public Company AddOrUpdateCompany(Company company)
        {
            try
            {
                if (company == null)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }
                this.setUrlIfNeeded();
                using (OperationContextScope scope = new OperationContextScope(companyApi.InnerChannel))
                {
                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    companyApi.InnerChannel.OperationTimeout = this.OperationTimeout;
                    var apiCompany = mappingHelper.GetApiCompany(company, new CompanyApiService.Company());
                    var result = companyApi.AddOrUpdateCompany(credentials, apiCompany);
                    return mappingHelper.GetLocalCompany(result);
                }
            }
            catch (Exception e)
            {
                throw this.GetAccurateException(e);
            }
        }

        /// <summary>
        /// Deletes a company.
        /// </summary>
        /// <param name="id">The ID of the company being deleted.</param>
        public void DeleteCompany(int id)
        {
            try
            {
                if (id < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }
                this.setUrlIfNeeded();
                using (OperationContextScope scope = new OperationContextScope(companyApi.InnerChannel))
                {
                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    companyApi.InnerChannel.OperationTimeout = this.OperationTimeout;
                    companyApi.DeleteCompany(credentials, id);
                }
            }
            catch (Exception e)
            {
                throw this.GetAccurateException(e);
            }
        }

        /// <summary>
        /// Finds Companies that match a set of passed in filters.
        /// </summary>
        /// <param name="conditions">Supports all VelriRen conditions. ex. SiteId = 30</param>
        /// <param name="orderBy">CSV list of patterns to sort results by.</param>
        /// <param name="limit">The number of records to return.</param>
        /// <param name="skip">Skip this number of records.</param>
        /// <param name="returnFields">List of patterns to match the summary fields to return.</param>
        /// <returns>A list of CompanyFindResult Objects</returns>
        public List<CompanyFindResult> FindCompanies(string conditions, string orderBy, int? limit, int? skip, List<string> returnFields)
        {
            try
            {
                this.setUrlIfNeeded();
                using (OperationContextScope scope = new OperationContextScope(companyApi.InnerChannel))
                {
                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    companyApi.InnerChannel.OperationTimeout = this.OperationTimeout;
                    ArrayOfString fields = new ArrayOfString();
                    if (returnFields != null && returnFields.Count > 0)
                    {
                        foreach (string item in returnFields)
                        {
                            fields.Add(item);
                        }
                    }

                    // The synchronous proxy returns the list itself, without the Body wrapper the
                    // async calls unpack.
                    List<CompanyApiService.CompanyFindResult> result = companyApi.FindCompanies(credentials, conditions, orderBy, limit, skip, fields);

                    // A null or empty reply becomes an empty list, matching FindCompaniesAsync.
                    if (result == null || result.Count <= 0)
                    {
                        return new List<CompanyFindResult>();
                    }

                    return result.Select(r => mappingHelper.GetLocalCompanyFindResult(r)).ToList();
                }
            }
            catch (Exception e)
            {
                throw this.GetAccurateException(e);
            }
        }

        /// <summary>
        /// Sets the default contacts for a company.
        /// </summary>
        /// <param name="companyId">The ID of the company being modified.</param>
        /// <param name="contactId">The ID of the contact being linked as a default.</param>
        public void SetCompanyDefaultContact(int companyId, int contactId)
        {
            try
            {
                if (companyId < 0 || contactId < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }
                this.setUrlIfNeeded();
                using (OperationContextScope scope = new OperationContextScope(companyApi.InnerChannel))
                {
                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    companyApi.InnerChannel.OperationTimeout = this.OperationTimeout;
                    companyApi.SetCompanyDefaultContact(credentials, companyId, contactId);
                }
            }
            catch (Exception e)
            {
                throw this.GetAccurateException(e);
            }
        }

        /// <summary>
        /// Gets the company profile for a company.
        /// </summary>
        /// <param name="companyId">The ID of the company being retrieved.</param>
        /// <returns>A CompanyProfile object.</returns>
        public CompanyProfile GetCompanyProfile(int companyId)
        {
            try
            {
                if (companyId < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }
                this.setUrlIfNeeded();
                using (OperationContextScope scope = new OperationContextScope(companyApi.InnerChannel))
                {
                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    companyApi.InnerChannel.OperationTimeout = this.OperationTimeout;
                    CompanyApiService.CompanyProfile result = companyApi.GetCompanyProfile(credentials, companyId);
                    return mappingHelper.GetLocalCompanyProfile(result);
                }
            }
            catch (Exception e)
            {
                throw this.GetAccurateException(e);
            }
        }

        /// <summary>
        /// Updates the company profile for a company.
        /// </summary>
        /// <param name="companyId">The ID of the company being updated.</param>
        /// <param name="companyProfile">A CompanyProfile object containing the profile information being updated.</param>
        /// <returns>The updated company profile information.</returns>
        public CompanyProfile UpdateCompanyProfile(int companyId, CompanyProfile companyProfile)
        {
            try
            {
                if (companyId < 0 || companyProfile == null)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }
                this.setUrlIfNeeded();
                using (OperationContextScope scope = new OperationContextScope(companyApi.InnerChannel))
                {
                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    companyApi.InnerChannel.OperationTimeout = this.OperationTimeout;
                    var apiProfile = mappingHelper.GetApiCompanyProfile(companyProfile, new CompanyApiService.CompanyProfile());
                    CompanyApiService.CompanyProfile result = companyApi.UpdateCompanyProfile(credentials, companyId, apiProfile);
                    return mappingHelper.GetLocalCompanyProfile(result);
                }
            }
            catch (Exception e)
            {
                throw this.GetAccurateException(e);
            }
        }

        /// <summary>
        /// Gets all notes for a certain company.
        /// </summary>
        /// <param name="companyId">The ID of the company being retrieved.</param>
        /// <returns>A list of Note objects.</returns>
        public List<Note> GetAllCompanyNotes(int companyId)
        {
            try
            {
                if (companyId < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }
                this.setUrlIfNeeded();
                using (OperationContextScope scope = new OperationContextScope(companyApi.InnerChannel))
                {
                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    companyApi.InnerChannel.OperationTimeout = this.OperationTimeout;
                    List<CompanyApiService.Note> result = companyApi.GetAllCompanyNotes(credentials, companyId);
                    // A null or empty reply becomes an empty list, matching
                    // GetAllCompanyNotesAsync.
                    if (result == null || result.Count <= 0)
                    {
                        return new List<Note>();
                    }

                    return result.Select(r => mappingHelper.GetLocalNote(r)).ToList();
                }
            }
            catch (Exception e)
            {
                throw this.GetAccurateException(e);
            }
        }

        /// <summary>
        /// Gets a company note matching a specified company ID and a note ID
        /// </summary>
        /// <param name="companyId">The ID of the company being retrieved</param>
        /// <param name="noteId">The ID of the company note being retrieved</param>
        /// <returns>Note Object representing the Note retrieved</returns>
        public Note GetCompanyNote(int companyId, int noteId)
        {
            try
            {
                if (companyId < 0 || noteId < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }
                this.setUrlIfNeeded();
                using (OperationContextScope scope = new OperationContextScope(companyApi.InnerChannel))
                {
                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    companyApi.InnerChannel.OperationTimeout = this.OperationTimeout;
                    var result = companyApi.GetCompanyNote(credentials, companyId, noteId);
                    return mappingHelper.GetLocalNote(result);
                }
            }
            catch (Exception e)
            {
                throw this.GetAccurateException(e);
            }
        }

        /// <summary>
        /// Adds or updates a company note matching a specified company ID and a note object (containing ID is update, zero ID is add)
        /// </summary>
        /// <param name="companyId">The ID of the company being retrieved</param>
        /// <param name="note">The company note being added / updated</param>
        /// <returns>Note Object representing the added / updated note</returns>
        public Note AddOrUpdateCompanyNote(int companyId, Note note)
        {
            try
            {
                if (companyId < 0 || note == null)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }
                this.setUrlIfNeeded();
                using (OperationContextScope scope = new OperationContextScope(companyApi.InnerChannel))
                {
                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    companyApi.InnerChannel.OperationTimeout = this.OperationTimeout;
                    var apiNote = mappingHelper.GetApiNote(note, new CompanyApiService.Note());
                    var result = companyApi.AddOrUpdateCompanyNote(credentials, companyId, apiNote);
                    return mappingHelper.GetLocalNote(result);
                }
            }
            catch (Exception e)
            {
                throw this.GetAccurateException(e);
            }
        }

        /// <summary>
        /// Deletes a company note matching a specified company ID and a note ID
        /// </summary>
        /// <param name="companyId">The ID of the company</param>
        /// <param name="noteId">The ID of the note being deleted</param>
        public void DeleteCompanyNote(int companyId, int noteId)
        {
            try
            {
                if (companyId < 0 || noteId < 0)
                {
                    throw new ArgumentException("Please enter all required parameters");
                }
                this.setUrlIfNeeded();
                using (OperationContextScope scope = new OperationContextScope(companyApi.InnerChannel))
                {
                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    companyApi.InnerChannel.OperationTimeout = this.OperationTimeout;
                    companyApi.DeleteCompanyNote(credentials, companyId, noteId);
                }
            }
            catch (Exception e)
            {
                throw this.GetAccurateException(e);
            }
        }

        #endregion Sync Function Wrappers
        /// <summary>
        /// The per-call timeout for every request made through this instance, in both the sync and
        /// async methods.
        /// </summary>
        public TimeSpan OperationTimeout
        {
            get
            {
                return _operationTimeout;
            }
            set
            {
                // Unlike MaxReceivedMessageSize, this setter leaves the client alone. Each call
                // copies the value onto the channel just before sending.
                _operationTimeout = value;
            }
        }
        /// <summary>
        /// The receive limit for replies; changing it rebuilds the client, as the setter below
        /// shows.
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
                // The binding's receive limit is fixed when the client is created, so this setter
                // discards the current client and builds a new one at once. That also resolves the
                // endpoint URI now if no call has done so yet, and it happens even when the value
                // is unchanged.
                resetSoapClient(value);
            }
        }



        /// <summary>
        /// Null until the first call or until MaxReceivedMessageSize is set. After that, one client
        /// is shared by every call on this instance until the setter replaces it.
        /// </summary>
        private CompanyApiSoapClient companyApi;
        private readonly ApiCredentials credentials;
        private Uri uri;
        private readonly string _company;
        private readonly string _site;
        private readonly string _cookie;
        private readonly string _clientId;
        /// <summary>
        /// Stays false until setUri has built the URI. Once true, the URI is never rebuilt for this
        /// instance.
        /// </summary>
        private bool _wasUriSet;
        /// <summary>
        /// The cached result of GetCodeBase, empty until the first URI build.
        /// </summary>
        private string _codebase;
        private readonly MappingHelper mappingHelper;
        private long _maxReceivedMessageSize;
        private TimeSpan _operationTimeout;
    }
}
