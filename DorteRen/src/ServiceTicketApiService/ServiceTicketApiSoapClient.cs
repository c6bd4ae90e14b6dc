namespace DorteRen.ServiceTicketApiService {

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ServiceTicketApiSoapClient : System.ServiceModel.ClientBase<DorteRen.ServiceTicketApiService.ServiceTicketApiSoap>, DorteRen.ServiceTicketApiService.ServiceTicketApiSoap {

        public ServiceTicketApiSoapClient() {
        }

        public ServiceTicketApiSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }

        public ServiceTicketApiSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public ServiceTicketApiSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public ServiceTicketApiSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorteRen.ServiceTicketApiService.GetServiceTicketResponse DorteRen.ServiceTicketApiService.ServiceTicketApiSoap.GetServiceTicket(DorteRen.ServiceTicketApiService.GetServiceTicketRequest request) {
            return base.Channel.GetServiceTicket(request);
        }

        public DorteRen.ServiceTicketApiService.ServiceTicket GetServiceTicket(DorteRen.ServiceTicketApiService.ApiCredentials credentials, int ticketId) {
            DorteRen.ServiceTicketApiService.GetServiceTicketRequest inValue = new DorteRen.ServiceTicketApiService.GetServiceTicketRequest();
            inValue.Body = new DorteRen.ServiceTicketApiService.GetServiceTicketRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.ticketId = ticketId;
            DorteRen.ServiceTicketApiService.GetServiceTicketResponse retVal = ((DorteRen.ServiceTicketApiService.ServiceTicketApiSoap)(this)).GetServiceTicket(inValue);
            return retVal.Body.GetServiceTicketResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DorteRen.ServiceTicketApiService.GetServiceTicketResponse> DorteRen.ServiceTicketApiService.ServiceTicketApiSoap.GetServiceTicketAsync(DorteRen.ServiceTicketApiService.GetServiceTicketRequest request) {
            return base.Channel.GetServiceTicketAsync(request);
        }

        public System.Threading.Tasks.Task<DorteRen.ServiceTicketApiService.GetServiceTicketResponse> GetServiceTicketAsync(DorteRen.ServiceTicketApiService.ApiCredentials credentials, int ticketId) {
            DorteRen.ServiceTicketApiService.GetServiceTicketRequest inValue = new DorteRen.ServiceTicketApiService.GetServiceTicketRequest();
            inValue.Body = new DorteRen.ServiceTicketApiService.GetServiceTicketRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.ticketId = ticketId;
            return ((DorteRen.ServiceTicketApiService.ServiceTicketApiSoap)(this)).GetServiceTicketAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorteRen.ServiceTicketApiService.LoadServiceTicketResponse DorteRen.ServiceTicketApiService.ServiceTicketApiSoap.LoadServiceTicket(DorteRen.ServiceTicketApiService.LoadServiceTicketRequest request) {
            return base.Channel.LoadServiceTicket(request);
        }

        public DorteRen.ServiceTicketApiService.ServiceTicket LoadServiceTicket(DorteRen.ServiceTicketApiService.ApiCredentials credentials, int ticketId) {
            DorteRen.ServiceTicketApiService.LoadServiceTicketRequest inValue = new DorteRen.ServiceTicketApiService.LoadServiceTicketRequest();
            inValue.Body = new DorteRen.ServiceTicketApiService.LoadServiceTicketRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.ticketId = ticketId;
            DorteRen.ServiceTicketApiService.LoadServiceTicketResponse retVal = ((DorteRen.ServiceTicketApiService.ServiceTicketApiSoap)(this)).LoadServiceTicket(inValue);
            return retVal.Body.LoadServiceTicketResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DorteRen.ServiceTicketApiService.LoadServiceTicketResponse> DorteRen.ServiceTicketApiService.ServiceTicketApiSoap.LoadServiceTicketAsync(DorteRen.ServiceTicketApiService.LoadServiceTicketRequest request) {
            return base.Channel.LoadServiceTicketAsync(request);
        }

        public System.Threading.Tasks.Task<DorteRen.ServiceTicketApiService.LoadServiceTicketResponse> LoadServiceTicketAsync(DorteRen.ServiceTicketApiService.ApiCredentials credentials, int ticketId) {
            DorteRen.ServiceTicketApiService.LoadServiceTicketRequest inValue = new DorteRen.ServiceTicketApiService.LoadServiceTicketRequest();
            inValue.Body = new DorteRen.ServiceTicketApiService.LoadServiceTicketRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.ticketId = ticketId;
            return ((DorteRen.ServiceTicketApiService.ServiceTicketApiSoap)(this)).LoadServiceTicketAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorteRen.ServiceTicketApiService.AddServiceTicketViaManagedIdentifierResponse DorteRen.ServiceTicketApiService.ServiceTicketApiSoap.AddServiceTicketViaManagedIdentifier(DorteRen.ServiceTicketApiService.AddServiceTicketViaManagedIdentifierRequest request) {
            return base.Channel.AddServiceTicketViaManagedIdentifier(request);
        }

        public DorteRen.ServiceTicketApiService.ServiceTicket AddServiceTicketViaManagedIdentifier(DorteRen.ServiceTicketApiService.ApiCredentials credentials, string managedIdentifier, DorteRen.ServiceTicketApiService.ServiceTicket serviceTicket) {
            DorteRen.ServiceTicketApiService.AddServiceTicketViaManagedIdentifierRequest inValue = new DorteRen.ServiceTicketApiService.AddServiceTicketViaManagedIdentifierRequest();
            inValue.Body = new DorteRen.ServiceTicketApiService.AddServiceTicketViaManagedIdentifierRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.managedIdentifier = managedIdentifier;
            inValue.Body.serviceTicket = serviceTicket;
            DorteRen.ServiceTicketApiService.AddServiceTicketViaManagedIdentifierResponse retVal = ((DorteRen.ServiceTicketApiService.ServiceTicketApiSoap)(this)).AddServiceTicketViaManagedIdentifier(inValue);
            return retVal.Body.AddServiceTicketViaManagedIdentifierResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DorteRen.ServiceTicketApiService.AddServiceTicketViaManagedIdentifierResponse> DorteRen.ServiceTicketApiService.ServiceTicketApiSoap.AddServiceTicketViaManagedIdentifierAsync(DorteRen.ServiceTicketApiService.AddServiceTicketViaManagedIdentifierRequest request) {
            return base.Channel.AddServiceTicketViaManagedIdentifierAsync(request);
        }

        public System.Threading.Tasks.Task<DorteRen.ServiceTicketApiService.AddServiceTicketViaManagedIdentifierResponse> AddServiceTicketViaManagedIdentifierAsync(DorteRen.ServiceTicketApiService.ApiCredentials credentials, string managedIdentifier, DorteRen.ServiceTicketApiService.ServiceTicket serviceTicket) {
            DorteRen.ServiceTicketApiService.AddServiceTicketViaManagedIdentifierRequest inValue = new DorteRen.ServiceTicketApiService.AddServiceTicketViaManagedIdentifierRequest();
            inValue.Body = new DorteRen.ServiceTicketApiService.AddServiceTicketViaManagedIdentifierRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.managedIdentifier = managedIdentifier;
            inValue.Body.serviceTicket = serviceTicket;
            return ((DorteRen.ServiceTicketApiService.ServiceTicketApiSoap)(this)).AddServiceTicketViaManagedIdentifierAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorteRen.ServiceTicketApiService.UpdateServiceTicketViaManagedIdentifierResponse DorteRen.ServiceTicketApiService.ServiceTicketApiSoap.UpdateServiceTicketViaManagedIdentifier(DorteRen.ServiceTicketApiService.UpdateServiceTicketViaManagedIdentifierRequest request) {
            return base.Channel.UpdateServiceTicketViaManagedIdentifier(request);
        }

        public DorteRen.ServiceTicketApiService.ServiceTicket UpdateServiceTicketViaManagedIdentifier(DorteRen.ServiceTicketApiService.ApiCredentials credentials, string managedIdentifier, DorteRen.ServiceTicketApiService.ServiceTicket serviceTicket) {
            DorteRen.ServiceTicketApiService.UpdateServiceTicketViaManagedIdentifierRequest inValue = new DorteRen.ServiceTicketApiService.UpdateServiceTicketViaManagedIdentifierRequest();
            inValue.Body = new DorteRen.ServiceTicketApiService.UpdateServiceTicketViaManagedIdentifierRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.managedIdentifier = managedIdentifier;
            inValue.Body.serviceTicket = serviceTicket;
            DorteRen.ServiceTicketApiService.UpdateServiceTicketViaManagedIdentifierResponse retVal = ((DorteRen.ServiceTicketApiService.ServiceTicketApiSoap)(this)).UpdateServiceTicketViaManagedIdentifier(inValue);
            return retVal.Body.UpdateServiceTicketViaManagedIdentifierResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DorteRen.ServiceTicketApiService.UpdateServiceTicketViaManagedIdentifierResponse> DorteRen.ServiceTicketApiService.ServiceTicketApiSoap.UpdateServiceTicketViaManagedIdentifierAsync(DorteRen.ServiceTicketApiService.UpdateServiceTicketViaManagedIdentifierRequest request) {
            return base.Channel.UpdateServiceTicketViaManagedIdentifierAsync(request);
        }

        public System.Threading.Tasks.Task<DorteRen.ServiceTicketApiService.UpdateServiceTicketViaManagedIdentifierResponse> UpdateServiceTicketViaManagedIdentifierAsync(DorteRen.ServiceTicketApiService.ApiCredentials credentials, string managedIdentifier, DorteRen.ServiceTicketApiService.ServiceTicket serviceTicket) {
            DorteRen.ServiceTicketApiService.UpdateServiceTicketViaManagedIdentifierRequest inValue = new DorteRen.ServiceTicketApiService.UpdateServiceTicketViaManagedIdentifierRequest();
            inValue.Body = new DorteRen.ServiceTicketApiService.UpdateServiceTicketViaManagedIdentifierRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.managedIdentifier = managedIdentifier;
            inValue.Body.serviceTicket = serviceTicket;
            return ((DorteRen.ServiceTicketApiService.ServiceTicketApiSoap)(this)).UpdateServiceTicketViaManagedIdentifierAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorteRen.ServiceTicketApiService.AddOrUpdateServiceTicketViaManagedIdentifierResponse DorteRen.ServiceTicketApiService.ServiceTicketApiSoap.AddOrUpdateServiceTicketViaManagedIdentifier(DorteRen.ServiceTicketApiService.AddOrUpdateServiceTicketViaManagedIdentifierRequest request) {
            return base.Channel.AddOrUpdateServiceTicketViaManagedIdentifier(request);
        }

        public DorteRen.ServiceTicketApiService.ServiceTicket AddOrUpdateServiceTicketViaManagedIdentifier(DorteRen.ServiceTicketApiService.ApiCredentials credentials, string managedIdentifier, DorteRen.ServiceTicketApiService.ServiceTicket serviceTicket) {
            DorteRen.ServiceTicketApiService.AddOrUpdateServiceTicketViaManagedIdentifierRequest inValue = new DorteRen.ServiceTicketApiService.AddOrUpdateServiceTicketViaManagedIdentifierRequest();
            inValue.Body = new DorteRen.ServiceTicketApiService.AddOrUpdateServiceTicketViaManagedIdentifierRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.managedIdentifier = managedIdentifier;
            inValue.Body.serviceTicket = serviceTicket;
            DorteRen.ServiceTicketApiService.AddOrUpdateServiceTicketViaManagedIdentifierResponse retVal = ((DorteRen.ServiceTicketApiService.ServiceTicketApiSoap)(this)).AddOrUpdateServiceTicketViaManagedIdentifier(inValue);
            return retVal.Body.AddOrUpdateServiceTicketViaManagedIdentifierResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DorteRen.ServiceTicketApiService.AddOrUpdateServiceTicketViaManagedIdentifierResponse> DorteRen.ServiceTicketApiService.ServiceTicketApiSoap.AddOrUpdateServiceTicketViaManagedIdentifierAsync(DorteRen.ServiceTicketApiService.AddOrUpdateServiceTicketViaManagedIdentifierRequest request) {
            return base.Channel.AddOrUpdateServiceTicketViaManagedIdentifierAsync(request);
        }

        public System.Threading.Tasks.Task<DorteRen.ServiceTicketApiService.AddOrUpdateServiceTicketViaManagedIdentifierResponse> AddOrUpdateServiceTicketViaManagedIdentifierAsync(DorteRen.ServiceTicketApiService.ApiCredentials credentials, string managedIdentifier, DorteRen.ServiceTicketApiService.ServiceTicket serviceTicket) {
            DorteRen.ServiceTicketApiService.AddOrUpdateServiceTicketViaManagedIdentifierRequest inValue = new DorteRen.ServiceTicketApiService.AddOrUpdateServiceTicketViaManagedIdentifierRequest();
            inValue.Body = new DorteRen.ServiceTicketApiService.AddOrUpdateServiceTicketViaManagedIdentifierRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.managedIdentifier = managedIdentifier;
            inValue.Body.serviceTicket = serviceTicket;
            return ((DorteRen.ServiceTicketApiService.ServiceTicketApiSoap)(this)).AddOrUpdateServiceTicketViaManagedIdentifierAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorteRen.ServiceTicketApiService.AddServiceTicketViaCompanyIdentifierResponse DorteRen.ServiceTicketApiService.ServiceTicketApiSoap.AddServiceTicketViaCompanyIdentifier(DorteRen.ServiceTicketApiService.AddServiceTicketViaCompanyIdentifierRequest request) {
            return base.Channel.AddServiceTicketViaCompanyIdentifier(request);
        }

        public DorteRen.ServiceTicketApiService.ServiceTicket AddServiceTicketViaCompanyIdentifier(DorteRen.ServiceTicketApiService.ApiCredentials credentials, string companyIdentifier, DorteRen.ServiceTicketApiService.ServiceTicket serviceTicket) {
            DorteRen.ServiceTicketApiService.AddServiceTicketViaCompanyIdentifierRequest inValue = new DorteRen.ServiceTicketApiService.AddServiceTicketViaCompanyIdentifierRequest();
            inValue.Body = new DorteRen.ServiceTicketApiService.AddServiceTicketViaCompanyIdentifierRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.companyIdentifier = companyIdentifier;
            inValue.Body.serviceTicket = serviceTicket;
            DorteRen.ServiceTicketApiService.AddServiceTicketViaCompanyIdentifierResponse retVal = ((DorteRen.ServiceTicketApiService.ServiceTicketApiSoap)(this)).AddServiceTicketViaCompanyIdentifier(inValue);
            return retVal.Body.AddServiceTicketViaCompanyIdentifierResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DorteRen.ServiceTicketApiService.AddServiceTicketViaCompanyIdentifierResponse> DorteRen.ServiceTicketApiService.ServiceTicketApiSoap.AddServiceTicketViaCompanyIdentifierAsync(DorteRen.ServiceTicketApiService.AddServiceTicketViaCompanyIdentifierRequest request) {
            return base.Channel.AddServiceTicketViaCompanyIdentifierAsync(request);
        }

        public System.Threading.Tasks.Task<DorteRen.ServiceTicketApiService.AddServiceTicketViaCompanyIdentifierResponse> AddServiceTicketViaCompanyIdentifierAsync(DorteRen.ServiceTicketApiService.ApiCredentials credentials, string companyIdentifier, DorteRen.ServiceTicketApiService.ServiceTicket serviceTicket) {
            DorteRen.ServiceTicketApiService.AddServiceTicketViaCompanyIdentifierRequest inValue = new DorteRen.ServiceTicketApiService.AddServiceTicketViaCompanyIdentifierRequest();
            inValue.Body = new DorteRen.ServiceTicketApiService.AddServiceTicketViaCompanyIdentifierRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.companyIdentifier = companyIdentifier;
            inValue.Body.serviceTicket = serviceTicket;
            return ((DorteRen.ServiceTicketApiService.ServiceTicketApiSoap)(this)).AddServiceTicketViaCompanyIdentifierAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorteRen.ServiceTicketApiService.UpdateServiceTicketViaCompanyIdentifierResponse DorteRen.ServiceTicketApiService.ServiceTicketApiSoap.UpdateServiceTicketViaCompanyIdentifier(DorteRen.ServiceTicketApiService.UpdateServiceTicketViaCompanyIdentifierRequest request) {
            return base.Channel.UpdateServiceTicketViaCompanyIdentifier(request);
        }

        public DorteRen.ServiceTicketApiService.ServiceTicket UpdateServiceTicketViaCompanyIdentifier(DorteRen.ServiceTicketApiService.ApiCredentials credentials, string companyIdentifier, DorteRen.ServiceTicketApiService.ServiceTicket serviceTicket) {
            DorteRen.ServiceTicketApiService.UpdateServiceTicketViaCompanyIdentifierRequest inValue = new DorteRen.ServiceTicketApiService.UpdateServiceTicketViaCompanyIdentifierRequest();
            inValue.Body = new DorteRen.ServiceTicketApiService.UpdateServiceTicketViaCompanyIdentifierRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.companyIdentifier = companyIdentifier;
            inValue.Body.serviceTicket = serviceTicket;
            DorteRen.ServiceTicketApiService.UpdateServiceTicketViaCompanyIdentifierResponse retVal = ((DorteRen.ServiceTicketApiService.ServiceTicketApiSoap)(this)).UpdateServiceTicketViaCompanyIdentifier(inValue);
            return retVal.Body.UpdateServiceTicketViaCompanyIdentifierResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DorteRen.ServiceTicketApiService.UpdateServiceTicketViaCompanyIdentifierResponse> DorteRen.ServiceTicketApiService.ServiceTicketApiSoap.UpdateServiceTicketViaCompanyIdentifierAsync(DorteRen.ServiceTicketApiService.UpdateServiceTicketViaCompanyIdentifierRequest request) {
            return base.Channel.UpdateServiceTicketViaCompanyIdentifierAsync(request);
        }

        public System.Threading.Tasks.Task<DorteRen.ServiceTicketApiService.UpdateServiceTicketViaCompanyIdentifierResponse> UpdateServiceTicketViaCompanyIdentifierAsync(DorteRen.ServiceTicketApiService.ApiCredentials credentials, string companyIdentifier, DorteRen.ServiceTicketApiService.ServiceTicket serviceTicket) {
            DorteRen.ServiceTicketApiService.UpdateServiceTicketViaCompanyIdentifierRequest inValue = new DorteRen.ServiceTicketApiService.UpdateServiceTicketViaCompanyIdentifierRequest();
            inValue.Body = new DorteRen.ServiceTicketApiService.UpdateServiceTicketViaCompanyIdentifierRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.companyIdentifier = companyIdentifier;
            inValue.Body.serviceTicket = serviceTicket;
            return ((DorteRen.ServiceTicketApiService.ServiceTicketApiSoap)(this)).UpdateServiceTicketViaCompanyIdentifierAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorteRen.ServiceTicketApiService.AddOrUpdateServiceTicketViaCompanyIdentifierResponse DorteRen.ServiceTicketApiService.ServiceTicketApiSoap.AddOrUpdateServiceTicketViaCompanyIdentifier(DorteRen.ServiceTicketApiService.AddOrUpdateServiceTicketViaCompanyIdentifierRequest request) {
            return base.Channel.AddOrUpdateServiceTicketViaCompanyIdentifier(request);
        }

        public DorteRen.ServiceTicketApiService.ServiceTicket AddOrUpdateServiceTicketViaCompanyIdentifier(DorteRen.ServiceTicketApiService.ApiCredentials credentials, string companyIdentifier, DorteRen.ServiceTicketApiService.ServiceTicket serviceTicket) {
            DorteRen.ServiceTicketApiService.AddOrUpdateServiceTicketViaCompanyIdentifierRequest inValue = new DorteRen.ServiceTicketApiService.AddOrUpdateServiceTicketViaCompanyIdentifierRequest();
            inValue.Body = new DorteRen.ServiceTicketApiService.AddOrUpdateServiceTicketViaCompanyIdentifierRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.companyIdentifier = companyIdentifier;
            inValue.Body.serviceTicket = serviceTicket;
            DorteRen.ServiceTicketApiService.AddOrUpdateServiceTicketViaCompanyIdentifierResponse retVal = ((DorteRen.ServiceTicketApiService.ServiceTicketApiSoap)(this)).AddOrUpdateServiceTicketViaCompanyIdentifier(inValue);
            return retVal.Body.AddOrUpdateServiceTicketViaCompanyIdentifierResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DorteRen.ServiceTicketApiService.AddOrUpdateServiceTicketViaCompanyIdentifierResponse> DorteRen.ServiceTicketApiService.ServiceTicketApiSoap.AddOrUpdateServiceTicketViaCompanyIdentifierAsync(DorteRen.ServiceTicketApiService.AddOrUpdateServiceTicketViaCompanyIdentifierRequest request) {
            return base.Channel.AddOrUpdateServiceTicketViaCompanyIdentifierAsync(request);
        }

        public System.Threading.Tasks.Task<DorteRen.ServiceTicketApiService.AddOrUpdateServiceTicketViaCompanyIdentifierResponse> AddOrUpdateServiceTicketViaCompanyIdentifierAsync(DorteRen.ServiceTicketApiService.ApiCredentials credentials, string companyIdentifier, DorteRen.ServiceTicketApiService.ServiceTicket serviceTicket) {
            DorteRen.ServiceTicketApiService.AddOrUpdateServiceTicketViaCompanyIdentifierRequest inValue = new DorteRen.ServiceTicketApiService.AddOrUpdateServiceTicketViaCompanyIdentifierRequest();
            inValue.Body = new DorteRen.ServiceTicketApiService.AddOrUpdateServiceTicketViaCompanyIdentifierRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.companyIdentifier = companyIdentifier;
            inValue.Body.serviceTicket = serviceTicket;
            return ((DorteRen.ServiceTicketApiService.ServiceTicketApiSoap)(this)).AddOrUpdateServiceTicketViaCompanyIdentifierAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorteRen.ServiceTicketApiService.DeleteServiceTicketResponse DorteRen.ServiceTicketApiService.ServiceTicketApiSoap.DeleteServiceTicket(DorteRen.ServiceTicketApiService.DeleteServiceTicketRequest request) {
            return base.Channel.DeleteServiceTicket(request);
        }

        public void DeleteServiceTicket(DorteRen.ServiceTicketApiService.ApiCredentials credentials, int ticketId) {
            DorteRen.ServiceTicketApiService.DeleteServiceTicketRequest inValue = new DorteRen.ServiceTicketApiService.DeleteServiceTicketRequest();
            inValue.Body = new DorteRen.ServiceTicketApiService.DeleteServiceTicketRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.ticketId = ticketId;
            ((DorteRen.ServiceTicketApiService.ServiceTicketApiSoap)(this)).DeleteServiceTicket(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DorteRen.ServiceTicketApiService.DeleteServiceTicketResponse> DorteRen.ServiceTicketApiService.ServiceTicketApiSoap.DeleteServiceTicketAsync(DorteRen.ServiceTicketApiService.DeleteServiceTicketRequest request) {
            return base.Channel.DeleteServiceTicketAsync(request);
        }

        public System.Threading.Tasks.Task<DorteRen.ServiceTicketApiService.DeleteServiceTicketResponse> DeleteServiceTicketAsync(DorteRen.ServiceTicketApiService.ApiCredentials credentials, int ticketId) {
            DorteRen.ServiceTicketApiService.DeleteServiceTicketRequest inValue = new DorteRen.ServiceTicketApiService.DeleteServiceTicketRequest();
            inValue.Body = new DorteRen.ServiceTicketApiService.DeleteServiceTicketRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.ticketId = ticketId;
            return ((DorteRen.ServiceTicketApiService.ServiceTicketApiSoap)(this)).DeleteServiceTicketAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorteRen.ServiceTicketApiService.FindServiceTicketsResponse DorteRen.ServiceTicketApiService.ServiceTicketApiSoap.FindServiceTickets(DorteRen.ServiceTicketApiService.FindServiceTicketsRequest request) {
            return base.Channel.FindServiceTickets(request);
        }

        public System.Collections.Generic.List<DorteRen.ServiceTicketApiService.TicketFindResult> FindServiceTickets(DorteRen.ServiceTicketApiService.ApiCredentials credentials, string conditions, string orderBy, System.Nullable<int> limit, System.Nullable<int> skip, System.Nullable<bool> isOpen, DorteRen.ServiceTicketApiService.ArrayOfString returnFields) {
            DorteRen.ServiceTicketApiService.FindServiceTicketsRequest inValue = new DorteRen.ServiceTicketApiService.FindServiceTicketsRequest();
            inValue.Body = new DorteRen.ServiceTicketApiService.FindServiceTicketsRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.conditions = conditions;
            inValue.Body.orderBy = orderBy;
            inValue.Body.limit = limit;
            inValue.Body.skip = skip;
            inValue.Body.isOpen = isOpen;
            inValue.Body.returnFields = returnFields;
            DorteRen.ServiceTicketApiService.FindServiceTicketsResponse retVal = ((DorteRen.ServiceTicketApiService.ServiceTicketApiSoap)(this)).FindServiceTickets(inValue);
            return retVal.Body.FindServiceTicketsResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DorteRen.ServiceTicketApiService.FindServiceTicketsResponse> DorteRen.ServiceTicketApiService.ServiceTicketApiSoap.FindServiceTicketsAsync(DorteRen.ServiceTicketApiService.FindServiceTicketsRequest request) {
            return base.Channel.FindServiceTicketsAsync(request);
        }

        public System.Threading.Tasks.Task<DorteRen.ServiceTicketApiService.FindServiceTicketsResponse> FindServiceTicketsAsync(DorteRen.ServiceTicketApiService.ApiCredentials credentials, string conditions, string orderBy, System.Nullable<int> limit, System.Nullable<int> skip, System.Nullable<bool> isOpen, DorteRen.ServiceTicketApiService.ArrayOfString returnFields) {
            DorteRen.ServiceTicketApiService.FindServiceTicketsRequest inValue = new DorteRen.ServiceTicketApiService.FindServiceTicketsRequest();
            inValue.Body = new DorteRen.ServiceTicketApiService.FindServiceTicketsRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.conditions = conditions;
            inValue.Body.orderBy = orderBy;
            inValue.Body.limit = limit;
            inValue.Body.skip = skip;
            inValue.Body.isOpen = isOpen;
            inValue.Body.returnFields = returnFields;
            return ((DorteRen.ServiceTicketApiService.ServiceTicketApiSoap)(this)).FindServiceTicketsAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorteRen.ServiceTicketApiService.FindServiceTicketCountResponse DorteRen.ServiceTicketApiService.ServiceTicketApiSoap.FindServiceTicketCount(DorteRen.ServiceTicketApiService.FindServiceTicketCountRequest request) {
            return base.Channel.FindServiceTicketCount(request);
        }

        public int FindServiceTicketCount(DorteRen.ServiceTicketApiService.ApiCredentials credentials, string conditions, System.Nullable<bool> isOpen) {
            DorteRen.ServiceTicketApiService.FindServiceTicketCountRequest inValue = new DorteRen.ServiceTicketApiService.FindServiceTicketCountRequest();
            inValue.Body = new DorteRen.ServiceTicketApiService.FindServiceTicketCountRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.conditions = conditions;
            inValue.Body.isOpen = isOpen;
            DorteRen.ServiceTicketApiService.FindServiceTicketCountResponse retVal = ((DorteRen.ServiceTicketApiService.ServiceTicketApiSoap)(this)).FindServiceTicketCount(inValue);
            return retVal.Body.FindServiceTicketCountResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DorteRen.ServiceTicketApiService.FindServiceTicketCountResponse> DorteRen.ServiceTicketApiService.ServiceTicketApiSoap.FindServiceTicketCountAsync(DorteRen.ServiceTicketApiService.FindServiceTicketCountRequest request) {
            return base.Channel.FindServiceTicketCountAsync(request);
        }

        public System.Threading.Tasks.Task<DorteRen.ServiceTicketApiService.FindServiceTicketCountResponse> FindServiceTicketCountAsync(DorteRen.ServiceTicketApiService.ApiCredentials credentials, string conditions, System.Nullable<bool> isOpen) {
            DorteRen.ServiceTicketApiService.FindServiceTicketCountRequest inValue = new DorteRen.ServiceTicketApiService.FindServiceTicketCountRequest();
            inValue.Body = new DorteRen.ServiceTicketApiService.FindServiceTicketCountRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.conditions = conditions;
            inValue.Body.isOpen = isOpen;
            return ((DorteRen.ServiceTicketApiService.ServiceTicketApiSoap)(this)).FindServiceTicketCountAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorteRen.ServiceTicketApiService.GetServiceStatusesResponse DorteRen.ServiceTicketApiService.ServiceTicketApiSoap.GetServiceStatuses(DorteRen.ServiceTicketApiService.GetServiceStatusesRequest request) {
            return base.Channel.GetServiceStatuses(request);
        }

        public DorteRen.ServiceTicketApiService.ArrayOfString GetServiceStatuses(DorteRen.ServiceTicketApiService.ApiCredentials credentials, int ticketId) {
            DorteRen.ServiceTicketApiService.GetServiceStatusesRequest inValue = new DorteRen.ServiceTicketApiService.GetServiceStatusesRequest();
            inValue.Body = new DorteRen.ServiceTicketApiService.GetServiceStatusesRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.ticketId = ticketId;
            DorteRen.ServiceTicketApiService.GetServiceStatusesResponse retVal = ((DorteRen.ServiceTicketApiService.ServiceTicketApiSoap)(this)).GetServiceStatuses(inValue);
            return retVal.Body.GetServiceStatusesResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DorteRen.ServiceTicketApiService.GetServiceStatusesResponse> DorteRen.ServiceTicketApiService.ServiceTicketApiSoap.GetServiceStatusesAsync(DorteRen.ServiceTicketApiService.GetServiceStatusesRequest request) {
            return base.Channel.GetServiceStatusesAsync(request);
        }

        public System.Threading.Tasks.Task<DorteRen.ServiceTicketApiService.GetServiceStatusesResponse> GetServiceStatusesAsync(DorteRen.ServiceTicketApiService.ApiCredentials credentials, int ticketId) {
            DorteRen.ServiceTicketApiService.GetServiceStatusesRequest inValue = new DorteRen.ServiceTicketApiService.GetServiceStatusesRequest();
            inValue.Body = new DorteRen.ServiceTicketApiService.GetServiceStatusesRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.ticketId = ticketId;
            return ((DorteRen.ServiceTicketApiService.ServiceTicketApiSoap)(this)).GetServiceStatusesAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorteRen.ServiceTicketApiService.SearchKnowledgebaseResponse DorteRen.ServiceTicketApiService.ServiceTicketApiSoap.SearchKnowledgebase(DorteRen.ServiceTicketApiService.SearchKnowledgebaseRequest request) {
            return base.Channel.SearchKnowledgebase(request);
        }

        public System.Collections.Generic.List<DorteRen.ServiceTicketApiService.KnowledgeBaseResult> SearchKnowledgebase(DorteRen.ServiceTicketApiService.ApiCredentials credentials, string searchTerms, DorteRen.ServiceTicketApiService.KbSearchType searchType, System.Nullable<System.DateTime> searchStart, System.Nullable<int> companyId, System.Nullable<int> limit, System.Nullable<int> skip) {
            DorteRen.ServiceTicketApiService.SearchKnowledgebaseRequest inValue = new DorteRen.ServiceTicketApiService.SearchKnowledgebaseRequest();
            inValue.Body = new DorteRen.ServiceTicketApiService.SearchKnowledgebaseRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.searchTerms = searchTerms;
            inValue.Body.searchType = searchType;
            inValue.Body.searchStart = searchStart;
            inValue.Body.companyId = companyId;
            inValue.Body.limit = limit;
            inValue.Body.skip = skip;
            DorteRen.ServiceTicketApiService.SearchKnowledgebaseResponse retVal = ((DorteRen.ServiceTicketApiService.ServiceTicketApiSoap)(this)).SearchKnowledgebase(inValue);
            return retVal.Body.SearchKnowledgebaseResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DorteRen.ServiceTicketApiService.SearchKnowledgebaseResponse> DorteRen.ServiceTicketApiService.ServiceTicketApiSoap.SearchKnowledgebaseAsync(DorteRen.ServiceTicketApiService.SearchKnowledgebaseRequest request) {
            return base.Channel.SearchKnowledgebaseAsync(request);
        }

        public System.Threading.Tasks.Task<DorteRen.ServiceTicketApiService.SearchKnowledgebaseResponse> SearchKnowledgebaseAsync(DorteRen.ServiceTicketApiService.ApiCredentials credentials, string searchTerms, DorteRen.ServiceTicketApiService.KbSearchType searchType, System.Nullable<System.DateTime> searchStart, System.Nullable<int> companyId, System.Nullable<int> limit, System.Nullable<int> skip) {
            DorteRen.ServiceTicketApiService.SearchKnowledgebaseRequest inValue = new DorteRen.ServiceTicketApiService.SearchKnowledgebaseRequest();
            inValue.Body = new DorteRen.ServiceTicketApiService.SearchKnowledgebaseRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.searchTerms = searchTerms;
            inValue.Body.searchType = searchType;
            inValue.Body.searchStart = searchStart;
            inValue.Body.companyId = companyId;
            inValue.Body.limit = limit;
            inValue.Body.skip = skip;
            return ((DorteRen.ServiceTicketApiService.ServiceTicketApiSoap)(this)).SearchKnowledgebaseAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorteRen.ServiceTicketApiService.SearchKnowledgebaseCountResponse DorteRen.ServiceTicketApiService.ServiceTicketApiSoap.SearchKnowledgebaseCount(DorteRen.ServiceTicketApiService.SearchKnowledgebaseCountRequest request) {
            return base.Channel.SearchKnowledgebaseCount(request);
        }

        public int SearchKnowledgebaseCount(DorteRen.ServiceTicketApiService.ApiCredentials credentials, string searchTerms, DorteRen.ServiceTicketApiService.KbSearchType searchType, System.Nullable<System.DateTime> searchStart, System.Nullable<int> companyId) {
            DorteRen.ServiceTicketApiService.SearchKnowledgebaseCountRequest inValue = new DorteRen.ServiceTicketApiService.SearchKnowledgebaseCountRequest();
            inValue.Body = new DorteRen.ServiceTicketApiService.SearchKnowledgebaseCountRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.searchTerms = searchTerms;
            inValue.Body.searchType = searchType;
            inValue.Body.searchStart = searchStart;
            inValue.Body.companyId = companyId;
            DorteRen.ServiceTicketApiService.SearchKnowledgebaseCountResponse retVal = ((DorteRen.ServiceTicketApiService.ServiceTicketApiSoap)(this)).SearchKnowledgebaseCount(inValue);
            return retVal.Body.SearchKnowledgebaseCountResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DorteRen.ServiceTicketApiService.SearchKnowledgebaseCountResponse> DorteRen.ServiceTicketApiService.ServiceTicketApiSoap.SearchKnowledgebaseCountAsync(DorteRen.ServiceTicketApiService.SearchKnowledgebaseCountRequest request) {
            return base.Channel.SearchKnowledgebaseCountAsync(request);
        }

        public System.Threading.Tasks.Task<DorteRen.ServiceTicketApiService.SearchKnowledgebaseCountResponse> SearchKnowledgebaseCountAsync(DorteRen.ServiceTicketApiService.ApiCredentials credentials, string searchTerms, DorteRen.ServiceTicketApiService.KbSearchType searchType, System.Nullable<System.DateTime> searchStart, System.Nullable<int> companyId) {
            DorteRen.ServiceTicketApiService.SearchKnowledgebaseCountRequest inValue = new DorteRen.ServiceTicketApiService.SearchKnowledgebaseCountRequest();
            inValue.Body = new DorteRen.ServiceTicketApiService.SearchKnowledgebaseCountRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.searchTerms = searchTerms;
            inValue.Body.searchType = searchType;
            inValue.Body.searchStart = searchStart;
            inValue.Body.companyId = companyId;
            return ((DorteRen.ServiceTicketApiService.ServiceTicketApiSoap)(this)).SearchKnowledgebaseCountAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorteRen.ServiceTicketApiService.DeleteTicketDocumentResponse DorteRen.ServiceTicketApiService.ServiceTicketApiSoap.DeleteTicketDocument(DorteRen.ServiceTicketApiService.DeleteTicketDocumentRequest request) {
            return base.Channel.DeleteTicketDocument(request);
        }

        public void DeleteTicketDocument(DorteRen.ServiceTicketApiService.ApiCredentials credentials, int id, int ticketId) {
            DorteRen.ServiceTicketApiService.DeleteTicketDocumentRequest inValue = new DorteRen.ServiceTicketApiService.DeleteTicketDocumentRequest();
            inValue.Body = new DorteRen.ServiceTicketApiService.DeleteTicketDocumentRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            inValue.Body.ticketId = ticketId;
            ((DorteRen.ServiceTicketApiService.ServiceTicketApiSoap)(this)).DeleteTicketDocument(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DorteRen.ServiceTicketApiService.DeleteTicketDocumentResponse> DorteRen.ServiceTicketApiService.ServiceTicketApiSoap.DeleteTicketDocumentAsync(DorteRen.ServiceTicketApiService.DeleteTicketDocumentRequest request) {
            return base.Channel.DeleteTicketDocumentAsync(request);
        }

        public System.Threading.Tasks.Task<DorteRen.ServiceTicketApiService.DeleteTicketDocumentResponse> DeleteTicketDocumentAsync(DorteRen.ServiceTicketApiService.ApiCredentials credentials, int id, int ticketId) {
            DorteRen.ServiceTicketApiService.DeleteTicketDocumentRequest inValue = new DorteRen.ServiceTicketApiService.DeleteTicketDocumentRequest();
            inValue.Body = new DorteRen.ServiceTicketApiService.DeleteTicketDocumentRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            inValue.Body.ticketId = ticketId;
            return ((DorteRen.ServiceTicketApiService.ServiceTicketApiSoap)(this)).DeleteTicketDocumentAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorteRen.ServiceTicketApiService.GetTicketProductListResponse DorteRen.ServiceTicketApiService.ServiceTicketApiSoap.GetTicketProductList(DorteRen.ServiceTicketApiService.GetTicketProductListRequest request) {
            return base.Channel.GetTicketProductList(request);
        }

        public System.Collections.Generic.List<DorteRen.ServiceTicketApiService.TicketProduct> GetTicketProductList(DorteRen.ServiceTicketApiService.ApiCredentials credentials, int ticketId) {
            DorteRen.ServiceTicketApiService.GetTicketProductListRequest inValue = new DorteRen.ServiceTicketApiService.GetTicketProductListRequest();
            inValue.Body = new DorteRen.ServiceTicketApiService.GetTicketProductListRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.ticketId = ticketId;
            DorteRen.ServiceTicketApiService.GetTicketProductListResponse retVal = ((DorteRen.ServiceTicketApiService.ServiceTicketApiSoap)(this)).GetTicketProductList(inValue);
            return retVal.Body.GetTicketProductListResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DorteRen.ServiceTicketApiService.GetTicketProductListResponse> DorteRen.ServiceTicketApiService.ServiceTicketApiSoap.GetTicketProductListAsync(DorteRen.ServiceTicketApiService.GetTicketProductListRequest request) {
            return base.Channel.GetTicketProductListAsync(request);
        }

        public System.Threading.Tasks.Task<DorteRen.ServiceTicketApiService.GetTicketProductListResponse> GetTicketProductListAsync(DorteRen.ServiceTicketApiService.ApiCredentials credentials, int ticketId) {
            DorteRen.ServiceTicketApiService.GetTicketProductListRequest inValue = new DorteRen.ServiceTicketApiService.GetTicketProductListRequest();
            inValue.Body = new DorteRen.ServiceTicketApiService.GetTicketProductListRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.ticketId = ticketId;
            return ((DorteRen.ServiceTicketApiService.ServiceTicketApiSoap)(this)).GetTicketProductListAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorteRen.ServiceTicketApiService.AddTicketProductResponse DorteRen.ServiceTicketApiService.ServiceTicketApiSoap.AddTicketProduct(DorteRen.ServiceTicketApiService.AddTicketProductRequest request) {
            return base.Channel.AddTicketProduct(request);
        }

        public DorteRen.ServiceTicketApiService.TicketProduct AddTicketProduct(DorteRen.ServiceTicketApiService.ApiCredentials credentials, DorteRen.ServiceTicketApiService.TicketProduct ticketProduct) {
            DorteRen.ServiceTicketApiService.AddTicketProductRequest inValue = new DorteRen.ServiceTicketApiService.AddTicketProductRequest();
            inValue.Body = new DorteRen.ServiceTicketApiService.AddTicketProductRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.ticketProduct = ticketProduct;
            DorteRen.ServiceTicketApiService.AddTicketProductResponse retVal = ((DorteRen.ServiceTicketApiService.ServiceTicketApiSoap)(this)).AddTicketProduct(inValue);
            return retVal.Body.AddTicketProductResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DorteRen.ServiceTicketApiService.AddTicketProductResponse> DorteRen.ServiceTicketApiService.ServiceTicketApiSoap.AddTicketProductAsync(DorteRen.ServiceTicketApiService.AddTicketProductRequest request) {
            return base.Channel.AddTicketProductAsync(request);
        }

        public System.Threading.Tasks.Task<DorteRen.ServiceTicketApiService.AddTicketProductResponse> AddTicketProductAsync(DorteRen.ServiceTicketApiService.ApiCredentials credentials, DorteRen.ServiceTicketApiService.TicketProduct ticketProduct) {
            DorteRen.ServiceTicketApiService.AddTicketProductRequest inValue = new DorteRen.ServiceTicketApiService.AddTicketProductRequest();
            inValue.Body = new DorteRen.ServiceTicketApiService.AddTicketProductRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.ticketProduct = ticketProduct;
            return ((DorteRen.ServiceTicketApiService.ServiceTicketApiSoap)(this)).AddTicketProductAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorteRen.ServiceTicketApiService.UpdateTicketProductResponse DorteRen.ServiceTicketApiService.ServiceTicketApiSoap.UpdateTicketProduct(DorteRen.ServiceTicketApiService.UpdateTicketProductRequest request) {
            return base.Channel.UpdateTicketProduct(request);
        }

        public DorteRen.ServiceTicketApiService.TicketProduct UpdateTicketProduct(DorteRen.ServiceTicketApiService.ApiCredentials credentials, DorteRen.ServiceTicketApiService.TicketProduct ticketProduct) {
            DorteRen.ServiceTicketApiService.UpdateTicketProductRequest inValue = new DorteRen.ServiceTicketApiService.UpdateTicketProductRequest();
            inValue.Body = new DorteRen.ServiceTicketApiService.UpdateTicketProductRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.ticketProduct = ticketProduct;
            DorteRen.ServiceTicketApiService.UpdateTicketProductResponse retVal = ((DorteRen.ServiceTicketApiService.ServiceTicketApiSoap)(this)).UpdateTicketProduct(inValue);
            return retVal.Body.UpdateTicketProductResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DorteRen.ServiceTicketApiService.UpdateTicketProductResponse> DorteRen.ServiceTicketApiService.ServiceTicketApiSoap.UpdateTicketProductAsync(DorteRen.ServiceTicketApiService.UpdateTicketProductRequest request) {
            return base.Channel.UpdateTicketProductAsync(request);
        }

        public System.Threading.Tasks.Task<DorteRen.ServiceTicketApiService.UpdateTicketProductResponse> UpdateTicketProductAsync(DorteRen.ServiceTicketApiService.ApiCredentials credentials, DorteRen.ServiceTicketApiService.TicketProduct ticketProduct) {
            DorteRen.ServiceTicketApiService.UpdateTicketProductRequest inValue = new DorteRen.ServiceTicketApiService.UpdateTicketProductRequest();
            inValue.Body = new DorteRen.ServiceTicketApiService.UpdateTicketProductRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.ticketProduct = ticketProduct;
            return ((DorteRen.ServiceTicketApiService.ServiceTicketApiSoap)(this)).UpdateTicketProductAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorteRen.ServiceTicketApiService.AddOrUpdateTicketProductResponse DorteRen.ServiceTicketApiService.ServiceTicketApiSoap.AddOrUpdateTicketProduct(DorteRen.ServiceTicketApiService.AddOrUpdateTicketProductRequest request) {
            return base.Channel.AddOrUpdateTicketProduct(request);
        }

        public DorteRen.ServiceTicketApiService.TicketProduct AddOrUpdateTicketProduct(DorteRen.ServiceTicketApiService.ApiCredentials credentials, DorteRen.ServiceTicketApiService.TicketProduct ticketProduct) {
            DorteRen.ServiceTicketApiService.AddOrUpdateTicketProductRequest inValue = new DorteRen.ServiceTicketApiService.AddOrUpdateTicketProductRequest();
            inValue.Body = new DorteRen.ServiceTicketApiService.AddOrUpdateTicketProductRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.ticketProduct = ticketProduct;
            DorteRen.ServiceTicketApiService.AddOrUpdateTicketProductResponse retVal = ((DorteRen.ServiceTicketApiService.ServiceTicketApiSoap)(this)).AddOrUpdateTicketProduct(inValue);
            return retVal.Body.AddOrUpdateTicketProductResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DorteRen.ServiceTicketApiService.AddOrUpdateTicketProductResponse> DorteRen.ServiceTicketApiService.ServiceTicketApiSoap.AddOrUpdateTicketProductAsync(DorteRen.ServiceTicketApiService.AddOrUpdateTicketProductRequest request) {
            return base.Channel.AddOrUpdateTicketProductAsync(request);
        }

        public System.Threading.Tasks.Task<DorteRen.ServiceTicketApiService.AddOrUpdateTicketProductResponse> AddOrUpdateTicketProductAsync(DorteRen.ServiceTicketApiService.ApiCredentials credentials, DorteRen.ServiceTicketApiService.TicketProduct ticketProduct) {
            DorteRen.ServiceTicketApiService.AddOrUpdateTicketProductRequest inValue = new DorteRen.ServiceTicketApiService.AddOrUpdateTicketProductRequest();
            inValue.Body = new DorteRen.ServiceTicketApiService.AddOrUpdateTicketProductRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.ticketProduct = ticketProduct;
            return ((DorteRen.ServiceTicketApiService.ServiceTicketApiSoap)(this)).AddOrUpdateTicketProductAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorteRen.ServiceTicketApiService.DeleteTicketProductResponse DorteRen.ServiceTicketApiService.ServiceTicketApiSoap.DeleteTicketProduct(DorteRen.ServiceTicketApiService.DeleteTicketProductRequest request) {
            return base.Channel.DeleteTicketProduct(request);
        }

        public void DeleteTicketProduct(DorteRen.ServiceTicketApiService.ApiCredentials credentials, int id, int ticketId) {
            DorteRen.ServiceTicketApiService.DeleteTicketProductRequest inValue = new DorteRen.ServiceTicketApiService.DeleteTicketProductRequest();
            inValue.Body = new DorteRen.ServiceTicketApiService.DeleteTicketProductRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            inValue.Body.ticketId = ticketId;
            ((DorteRen.ServiceTicketApiService.ServiceTicketApiSoap)(this)).DeleteTicketProduct(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DorteRen.ServiceTicketApiService.DeleteTicketProductResponse> DorteRen.ServiceTicketApiService.ServiceTicketApiSoap.DeleteTicketProductAsync(DorteRen.ServiceTicketApiService.DeleteTicketProductRequest request) {
            return base.Channel.DeleteTicketProductAsync(request);
        }

        public System.Threading.Tasks.Task<DorteRen.ServiceTicketApiService.DeleteTicketProductResponse> DeleteTicketProductAsync(DorteRen.ServiceTicketApiService.ApiCredentials credentials, int id, int ticketId) {
            DorteRen.ServiceTicketApiService.DeleteTicketProductRequest inValue = new DorteRen.ServiceTicketApiService.DeleteTicketProductRequest();
            inValue.Body = new DorteRen.ServiceTicketApiService.DeleteTicketProductRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            inValue.Body.ticketId = ticketId;
            return ((DorteRen.ServiceTicketApiService.ServiceTicketApiSoap)(this)).DeleteTicketProductAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorteRen.ServiceTicketApiService.GetTicketDocumentsResponse DorteRen.ServiceTicketApiService.ServiceTicketApiSoap.GetTicketDocuments(DorteRen.ServiceTicketApiService.GetTicketDocumentsRequest request) {
            return base.Channel.GetTicketDocuments(request);
        }

        public System.Collections.Generic.List<DorteRen.ServiceTicketApiService.DocumentInfo> GetTicketDocuments(DorteRen.ServiceTicketApiService.ApiCredentials credentials, int ticketId) {
            DorteRen.ServiceTicketApiService.GetTicketDocumentsRequest inValue = new DorteRen.ServiceTicketApiService.GetTicketDocumentsRequest();
            inValue.Body = new DorteRen.ServiceTicketApiService.GetTicketDocumentsRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.ticketId = ticketId;
            DorteRen.ServiceTicketApiService.GetTicketDocumentsResponse retVal = ((DorteRen.ServiceTicketApiService.ServiceTicketApiSoap)(this)).GetTicketDocuments(inValue);
            return retVal.Body.GetTicketDocumentsResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DorteRen.ServiceTicketApiService.GetTicketDocumentsResponse> DorteRen.ServiceTicketApiService.ServiceTicketApiSoap.GetTicketDocumentsAsync(DorteRen.ServiceTicketApiService.GetTicketDocumentsRequest request) {
            return base.Channel.GetTicketDocumentsAsync(request);
        }

        public System.Threading.Tasks.Task<DorteRen.ServiceTicketApiService.GetTicketDocumentsResponse> GetTicketDocumentsAsync(DorteRen.ServiceTicketApiService.ApiCredentials credentials, int ticketId) {
            DorteRen.ServiceTicketApiService.GetTicketDocumentsRequest inValue = new DorteRen.ServiceTicketApiService.GetTicketDocumentsRequest();
            inValue.Body = new DorteRen.ServiceTicketApiService.GetTicketDocumentsRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.ticketId = ticketId;
            return ((DorteRen.ServiceTicketApiService.ServiceTicketApiSoap)(this)).GetTicketDocumentsAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorteRen.ServiceTicketApiService.GetDocumentResponse DorteRen.ServiceTicketApiService.ServiceTicketApiSoap.GetDocument(DorteRen.ServiceTicketApiService.GetDocumentRequest request) {
            return base.Channel.GetDocument(request);
        }

        public DorteRen.ServiceTicketApiService.DocumentInfo GetDocument(DorteRen.ServiceTicketApiService.ApiCredentials credentials, int documentId) {
            DorteRen.ServiceTicketApiService.GetDocumentRequest inValue = new DorteRen.ServiceTicketApiService.GetDocumentRequest();
            inValue.Body = new DorteRen.ServiceTicketApiService.GetDocumentRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.documentId = documentId;
            DorteRen.ServiceTicketApiService.GetDocumentResponse retVal = ((DorteRen.ServiceTicketApiService.ServiceTicketApiSoap)(this)).GetDocument(inValue);
            return retVal.Body.GetDocumentResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DorteRen.ServiceTicketApiService.GetDocumentResponse> DorteRen.ServiceTicketApiService.ServiceTicketApiSoap.GetDocumentAsync(DorteRen.ServiceTicketApiService.GetDocumentRequest request) {
            return base.Channel.GetDocumentAsync(request);
        }

        public System.Threading.Tasks.Task<DorteRen.ServiceTicketApiService.GetDocumentResponse> GetDocumentAsync(DorteRen.ServiceTicketApiService.ApiCredentials credentials, int documentId) {
            DorteRen.ServiceTicketApiService.GetDocumentRequest inValue = new DorteRen.ServiceTicketApiService.GetDocumentRequest();
            inValue.Body = new DorteRen.ServiceTicketApiService.GetDocumentRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.documentId = documentId;
            return ((DorteRen.ServiceTicketApiService.ServiceTicketApiSoap)(this)).GetDocumentAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorteRen.ServiceTicketApiService.AddOrUpdateTicketNoteResponse DorteRen.ServiceTicketApiService.ServiceTicketApiSoap.AddOrUpdateTicketNote(DorteRen.ServiceTicketApiService.AddOrUpdateTicketNoteRequest request) {
            return base.Channel.AddOrUpdateTicketNote(request);
        }

        public DorteRen.ServiceTicketApiService.TicketNote AddOrUpdateTicketNote(DorteRen.ServiceTicketApiService.ApiCredentials credentials, DorteRen.ServiceTicketApiService.TicketNote note, int ticketId) {
            DorteRen.ServiceTicketApiService.AddOrUpdateTicketNoteRequest inValue = new DorteRen.ServiceTicketApiService.AddOrUpdateTicketNoteRequest();
            inValue.Body = new DorteRen.ServiceTicketApiService.AddOrUpdateTicketNoteRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.note = note;
            inValue.Body.ticketId = ticketId;
            DorteRen.ServiceTicketApiService.AddOrUpdateTicketNoteResponse retVal = ((DorteRen.ServiceTicketApiService.ServiceTicketApiSoap)(this)).AddOrUpdateTicketNote(inValue);
            return retVal.Body.AddOrUpdateTicketNoteResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DorteRen.ServiceTicketApiService.AddOrUpdateTicketNoteResponse> DorteRen.ServiceTicketApiService.ServiceTicketApiSoap.AddOrUpdateTicketNoteAsync(DorteRen.ServiceTicketApiService.AddOrUpdateTicketNoteRequest request) {
            return base.Channel.AddOrUpdateTicketNoteAsync(request);
        }

        public System.Threading.Tasks.Task<DorteRen.ServiceTicketApiService.AddOrUpdateTicketNoteResponse> AddOrUpdateTicketNoteAsync(DorteRen.ServiceTicketApiService.ApiCredentials credentials, DorteRen.ServiceTicketApiService.TicketNote note, int ticketId) {
            DorteRen.ServiceTicketApiService.AddOrUpdateTicketNoteRequest inValue = new DorteRen.ServiceTicketApiService.AddOrUpdateTicketNoteRequest();
            inValue.Body = new DorteRen.ServiceTicketApiService.AddOrUpdateTicketNoteRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.note = note;
            inValue.Body.ticketId = ticketId;
            return ((DorteRen.ServiceTicketApiService.ServiceTicketApiSoap)(this)).AddOrUpdateTicketNoteAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorteRen.ServiceTicketApiService.AddTicketDocumentsResponse DorteRen.ServiceTicketApiService.ServiceTicketApiSoap.AddTicketDocuments(DorteRen.ServiceTicketApiService.AddTicketDocumentsRequest request) {
            return base.Channel.AddTicketDocuments(request);
        }

        public System.Collections.Generic.List<DorteRen.ServiceTicketApiService.DocumentInfo> AddTicketDocuments(DorteRen.ServiceTicketApiService.ApiCredentials credentials, int ticketId, System.Collections.Generic.List<DorteRen.ServiceTicketApiService.DocumentInfo> ticketDocumentsInfo) {
            DorteRen.ServiceTicketApiService.AddTicketDocumentsRequest inValue = new DorteRen.ServiceTicketApiService.AddTicketDocumentsRequest();
            inValue.Body = new DorteRen.ServiceTicketApiService.AddTicketDocumentsRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.ticketId = ticketId;
            inValue.Body.ticketDocumentsInfo = ticketDocumentsInfo;
            DorteRen.ServiceTicketApiService.AddTicketDocumentsResponse retVal = ((DorteRen.ServiceTicketApiService.ServiceTicketApiSoap)(this)).AddTicketDocuments(inValue);
            return retVal.Body.AddTicketDocumentsResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DorteRen.ServiceTicketApiService.AddTicketDocumentsResponse> DorteRen.ServiceTicketApiService.ServiceTicketApiSoap.AddTicketDocumentsAsync(DorteRen.ServiceTicketApiService.AddTicketDocumentsRequest request) {
            return base.Channel.AddTicketDocumentsAsync(request);
        }

        public System.Threading.Tasks.Task<DorteRen.ServiceTicketApiService.AddTicketDocumentsResponse> AddTicketDocumentsAsync(DorteRen.ServiceTicketApiService.ApiCredentials credentials, int ticketId, System.Collections.Generic.List<DorteRen.ServiceTicketApiService.DocumentInfo> ticketDocumentsInfo) {
            DorteRen.ServiceTicketApiService.AddTicketDocumentsRequest inValue = new DorteRen.ServiceTicketApiService.AddTicketDocumentsRequest();
            inValue.Body = new DorteRen.ServiceTicketApiService.AddTicketDocumentsRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.ticketId = ticketId;
            inValue.Body.ticketDocumentsInfo = ticketDocumentsInfo;
            return ((DorteRen.ServiceTicketApiService.ServiceTicketApiSoap)(this)).AddTicketDocumentsAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorteRen.ServiceTicketApiService.AddServiceTicketToKnowledgebaseResponse DorteRen.ServiceTicketApiService.ServiceTicketApiSoap.AddServiceTicketToKnowledgebase(DorteRen.ServiceTicketApiService.AddServiceTicketToKnowledgebaseRequest request) {
            return base.Channel.AddServiceTicketToKnowledgebase(request);
        }

        public void AddServiceTicketToKnowledgebase(DorteRen.ServiceTicketApiService.ApiCredentials credentials, int ticketId, System.Nullable<int> knowledgebaseCategoryId, System.Nullable<int> knowledgebaseSubCategoryId, System.Nullable<bool> allowPortalView) {
            DorteRen.ServiceTicketApiService.AddServiceTicketToKnowledgebaseRequest inValue = new DorteRen.ServiceTicketApiService.AddServiceTicketToKnowledgebaseRequest();
            inValue.Body = new DorteRen.ServiceTicketApiService.AddServiceTicketToKnowledgebaseRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.ticketId = ticketId;
            inValue.Body.knowledgebaseCategoryId = knowledgebaseCategoryId;
            inValue.Body.knowledgebaseSubCategoryId = knowledgebaseSubCategoryId;
            inValue.Body.allowPortalView = allowPortalView;
            ((DorteRen.ServiceTicketApiService.ServiceTicketApiSoap)(this)).AddServiceTicketToKnowledgebase(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DorteRen.ServiceTicketApiService.AddServiceTicketToKnowledgebaseResponse> DorteRen.ServiceTicketApiService.ServiceTicketApiSoap.AddServiceTicketToKnowledgebaseAsync(DorteRen.ServiceTicketApiService.AddServiceTicketToKnowledgebaseRequest request) {
            return base.Channel.AddServiceTicketToKnowledgebaseAsync(request);
        }

        public System.Threading.Tasks.Task<DorteRen.ServiceTicketApiService.AddServiceTicketToKnowledgebaseResponse> AddServiceTicketToKnowledgebaseAsync(DorteRen.ServiceTicketApiService.ApiCredentials credentials, int ticketId, System.Nullable<int> knowledgebaseCategoryId, System.Nullable<int> knowledgebaseSubCategoryId, System.Nullable<bool> allowPortalView) {
            DorteRen.ServiceTicketApiService.AddServiceTicketToKnowledgebaseRequest inValue = new DorteRen.ServiceTicketApiService.AddServiceTicketToKnowledgebaseRequest();
            inValue.Body = new DorteRen.ServiceTicketApiService.AddServiceTicketToKnowledgebaseRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.ticketId = ticketId;
            inValue.Body.knowledgebaseCategoryId = knowledgebaseCategoryId;
            inValue.Body.knowledgebaseSubCategoryId = knowledgebaseSubCategoryId;
            inValue.Body.allowPortalView = allowPortalView;
            return ((DorteRen.ServiceTicketApiService.ServiceTicketApiSoap)(this)).AddServiceTicketToKnowledgebaseAsync(inValue);
        }
    }
}
