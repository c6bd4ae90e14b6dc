using DorteRen.ContactApiService;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace DorteRen
{
    /// <summary>
    /// This class provides access to the VelriRen Contact Api
    /// </summary>
    public class ContactApi : VelriRenApiBase
    {
        private ContactApiSoapClient contactApi;
        private readonly ApiCredentials credentials;
        private Uri uri;
        private readonly string _company;
        private readonly string _site;
        private readonly string _cookie;
        private readonly string _clientId;
        private bool _wasUriSet;
        private string _codebase;
        private readonly MappingHelper mappingHelper;

        /// <summary>
        /// The timeout of each call.
        /// </summary>
        public TimeSpan OperationTimeout { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="site">The site of the instance</param>
        /// <param name="company">The company being logged into at the site</param>
        /// <param name="integratorLoginUserName">The integrator login</param>
        /// <param name="integratorLoginPassword">The integrator login's password</param>
        /// <param name="cookie">The application cookie value</param>
        /// <param name="clientId">The clientId header value</param>
        public ContactApi(string site, string company, string integratorLoginUserName, string integratorLoginPassword, string cookie, string clientId)
        {
            if (string.IsNullOrEmpty(site) || string.IsNullOrEmpty(company) || string.IsNullOrEmpty(integratorLoginUserName) || string.IsNullOrEmpty(integratorLoginPassword) || string.IsNullOrEmpty(cookie))
            {
                throw new ArgumentException("All fields are required");
            }
            mappingHelper = new MappingHelper();
            OperationTimeout = TimeSpan.FromMinutes(1);
            _company = company;
            _site = RemoveProtocolIfPassed(site);
            _cookie = cookie;
            _clientId = clientId;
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
        public ContactApi(Credentials credentials) : this(credentials.Site, credentials.Company, credentials.IntegratorLoginUsername, credentials.IntegratorLoginPassword, credentials.Cookie, credentials.ClientID)
        {
        }

        private void setUrlIfNeeded()
        {
            if (!_wasUriSet)
            {
                if (string.IsNullOrEmpty(_codebase))
                {
                    _codebase = GetCodeBase(_site, _company);
                }
                uri = new Uri("https://" + _site + "/" + _codebase + "apis/2.0/ContactApi.asmx");
                _wasUriSet = true;
            }
            if (contactApi == null)
            {
                contactApi = new ContactApiSoapClient(new BasicHttpsBinding { MaxReceivedMessageSize = int.MaxValue }, new EndpointAddress(uri));
            }
        }

        /// <summary>
        /// Runs a call with the application cookie and client id headers and the operation timeout,
        /// turning a failure into the matching typed exception.
        /// </summary>
        private T Call<T>(Func<T> call)
        {
            try
            {
                setUrlIfNeeded();
                using (new OperationContextScope(contactApi.InnerChannel))
                {
                    var requestProperty = new HttpRequestMessageProperty();
                    requestProperty.Headers.Add("Cookie", "cw-app-id=" + _cookie);
                    requestProperty.Headers.Add("clientId", _clientId);
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestProperty;
                    contactApi.InnerChannel.OperationTimeout = OperationTimeout;
                    return call();
                }
            }
            catch (Exception e)
            {
                throw GetAccurateException(e);
            }
        }

        /// <summary>
        /// Gets a Contact by ID
        /// </summary>
        /// <param name="id">The Contact ID</param>
        public Contact GetContact(int id)
        {
            if (id < 0)
            {
                throw new ArgumentException("Please enter all required parameters");
            }
            return Call(() => mappingHelper.GetLocalContact(contactApi.GetContact(credentials, id)));
        }

        /// <summary>
        /// Adds a new contact or updates the contact with the ID passed in.
        /// </summary>
        public Contact AddOrUpdateContact(Contact contact)
        {
            if (contact == null)
            {
                throw new ArgumentException("Please enter all required parameters");
            }
            return Call(() => mappingHelper.GetLocalContact(contactApi.AddOrUpdateContact(credentials, mappingHelper.GetApiContact(contact))));
        }

        /// <summary>
        /// Finds contacts by the find conditions given.
        /// </summary>
        public List<ContactFindResult> FindContacts(string conditions, string orderBy, int? limit, int? skip, string marketingGroupFilter, List<string> returnFields)
        {
            var fields = new ArrayOfString();
            if (returnFields != null)
            {
                fields.AddRange(returnFields);
            }
            return Call(() => (contactApi.FindContacts(credentials, conditions, orderBy, limit, skip, marketingGroupFilter, fields) ?? new List<ContactApiService.ContactFindResult>())
                .Select(r => mappingHelper.GetLocalContactFindResult(r)).ToList());
        }

        /// <summary>
        /// Gets the phone numbers, e-mail addresses and fax numbers of a contact.
        /// </summary>
        public List<ContactCommunicationItem> GetAllContactCommunicationItems(int contactId)
        {
            return Call(() => (contactApi.GetAllContactCommunicationItems(credentials, contactId) ?? new List<ContactApiService.ContactCommunicationItem>())
                .Select(i => mappingHelper.GetLocalContactCommunicationItem(i)).ToList());
        }

        /// <summary>
        /// Adds a communication item to a contact or updates the one with the ID given.
        /// </summary>
        public ContactCommunicationItem AddOrUpdateContactCommunicationItem(int contactId, ContactCommunicationItem communicationItem)
        {
            if (communicationItem == null)
            {
                throw new ArgumentException("Please enter all required parameters");
            }
            return Call(() => mappingHelper.GetLocalContactCommunicationItem(contactApi.AddOrUpdateContactCommunicationItem(credentials, contactId, mappingHelper.GetApiContactCommunicationItem(communicationItem))));
        }
    }
}
