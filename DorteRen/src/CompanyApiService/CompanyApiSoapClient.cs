namespace DorteRen.CompanyApiService {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class CompanyApiSoapClient : System.ServiceModel.ClientBase<DorteRen.CompanyApiService.CompanyApiSoap>, DorteRen.CompanyApiService.CompanyApiSoap {
        
        public CompanyApiSoapClient() {
        }
        
        public CompanyApiSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public CompanyApiSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public CompanyApiSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public CompanyApiSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorteRen.CompanyApiService.GetCompanyResponse DorteRen.CompanyApiService.CompanyApiSoap.GetCompany(DorteRen.CompanyApiService.GetCompanyRequest request) {
            return base.Channel.GetCompany(request);
        }
        
        public DorteRen.CompanyApiService.Company GetCompany(DorteRen.CompanyApiService.ApiCredentials credentials, int id) {
            DorteRen.CompanyApiService.GetCompanyRequest inValue = new DorteRen.CompanyApiService.GetCompanyRequest();
            inValue.Body = new DorteRen.CompanyApiService.GetCompanyRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            DorteRen.CompanyApiService.GetCompanyResponse retVal = ((DorteRen.CompanyApiService.CompanyApiSoap)(this)).GetCompany(inValue);
            return retVal.Body.GetCompanyResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DorteRen.CompanyApiService.GetCompanyResponse> DorteRen.CompanyApiService.CompanyApiSoap.GetCompanyAsync(DorteRen.CompanyApiService.GetCompanyRequest request) {
            return base.Channel.GetCompanyAsync(request);
        }
        
        public System.Threading.Tasks.Task<DorteRen.CompanyApiService.GetCompanyResponse> GetCompanyAsync(DorteRen.CompanyApiService.ApiCredentials credentials, int id) {
            DorteRen.CompanyApiService.GetCompanyRequest inValue = new DorteRen.CompanyApiService.GetCompanyRequest();
            inValue.Body = new DorteRen.CompanyApiService.GetCompanyRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            return ((DorteRen.CompanyApiService.CompanyApiSoap)(this)).GetCompanyAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorteRen.CompanyApiService.LoadCompanyResponse DorteRen.CompanyApiService.CompanyApiSoap.LoadCompany(DorteRen.CompanyApiService.LoadCompanyRequest request) {
            return base.Channel.LoadCompany(request);
        }
        
        public DorteRen.CompanyApiService.Company LoadCompany(DorteRen.CompanyApiService.ApiCredentials credentials, int id) {
            DorteRen.CompanyApiService.LoadCompanyRequest inValue = new DorteRen.CompanyApiService.LoadCompanyRequest();
            inValue.Body = new DorteRen.CompanyApiService.LoadCompanyRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            DorteRen.CompanyApiService.LoadCompanyResponse retVal = ((DorteRen.CompanyApiService.CompanyApiSoap)(this)).LoadCompany(inValue);
            return retVal.Body.LoadCompanyResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DorteRen.CompanyApiService.LoadCompanyResponse> DorteRen.CompanyApiService.CompanyApiSoap.LoadCompanyAsync(DorteRen.CompanyApiService.LoadCompanyRequest request) {
            return base.Channel.LoadCompanyAsync(request);
        }
        
        public System.Threading.Tasks.Task<DorteRen.CompanyApiService.LoadCompanyResponse> LoadCompanyAsync(DorteRen.CompanyApiService.ApiCredentials credentials, int id) {
            DorteRen.CompanyApiService.LoadCompanyRequest inValue = new DorteRen.CompanyApiService.LoadCompanyRequest();
            inValue.Body = new DorteRen.CompanyApiService.LoadCompanyRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            return ((DorteRen.CompanyApiService.CompanyApiSoap)(this)).LoadCompanyAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorteRen.CompanyApiService.AddCompanyResponse DorteRen.CompanyApiService.CompanyApiSoap.AddCompany(DorteRen.CompanyApiService.AddCompanyRequest request) {
            return base.Channel.AddCompany(request);
        }
        
        public DorteRen.CompanyApiService.Company AddCompany(DorteRen.CompanyApiService.ApiCredentials credentials, DorteRen.CompanyApiService.Company company) {
            DorteRen.CompanyApiService.AddCompanyRequest inValue = new DorteRen.CompanyApiService.AddCompanyRequest();
            inValue.Body = new DorteRen.CompanyApiService.AddCompanyRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.company = company;
            DorteRen.CompanyApiService.AddCompanyResponse retVal = ((DorteRen.CompanyApiService.CompanyApiSoap)(this)).AddCompany(inValue);
            return retVal.Body.AddCompanyResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DorteRen.CompanyApiService.AddCompanyResponse> DorteRen.CompanyApiService.CompanyApiSoap.AddCompanyAsync(DorteRen.CompanyApiService.AddCompanyRequest request) {
            return base.Channel.AddCompanyAsync(request);
        }
        
        public System.Threading.Tasks.Task<DorteRen.CompanyApiService.AddCompanyResponse> AddCompanyAsync(DorteRen.CompanyApiService.ApiCredentials credentials, DorteRen.CompanyApiService.Company company) {
            DorteRen.CompanyApiService.AddCompanyRequest inValue = new DorteRen.CompanyApiService.AddCompanyRequest();
            inValue.Body = new DorteRen.CompanyApiService.AddCompanyRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.company = company;
            return ((DorteRen.CompanyApiService.CompanyApiSoap)(this)).AddCompanyAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorteRen.CompanyApiService.UpdateCompanyResponse DorteRen.CompanyApiService.CompanyApiSoap.UpdateCompany(DorteRen.CompanyApiService.UpdateCompanyRequest request) {
            return base.Channel.UpdateCompany(request);
        }
        
        public DorteRen.CompanyApiService.Company UpdateCompany(DorteRen.CompanyApiService.ApiCredentials credentials, DorteRen.CompanyApiService.Company company) {
            DorteRen.CompanyApiService.UpdateCompanyRequest inValue = new DorteRen.CompanyApiService.UpdateCompanyRequest();
            inValue.Body = new DorteRen.CompanyApiService.UpdateCompanyRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.company = company;
            DorteRen.CompanyApiService.UpdateCompanyResponse retVal = ((DorteRen.CompanyApiService.CompanyApiSoap)(this)).UpdateCompany(inValue);
            return retVal.Body.UpdateCompanyResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DorteRen.CompanyApiService.UpdateCompanyResponse> DorteRen.CompanyApiService.CompanyApiSoap.UpdateCompanyAsync(DorteRen.CompanyApiService.UpdateCompanyRequest request) {
            return base.Channel.UpdateCompanyAsync(request);
        }
        
        public System.Threading.Tasks.Task<DorteRen.CompanyApiService.UpdateCompanyResponse> UpdateCompanyAsync(DorteRen.CompanyApiService.ApiCredentials credentials, DorteRen.CompanyApiService.Company company) {
            DorteRen.CompanyApiService.UpdateCompanyRequest inValue = new DorteRen.CompanyApiService.UpdateCompanyRequest();
            inValue.Body = new DorteRen.CompanyApiService.UpdateCompanyRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.company = company;
            return ((DorteRen.CompanyApiService.CompanyApiSoap)(this)).UpdateCompanyAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorteRen.CompanyApiService.AddOrUpdateCompanyResponse DorteRen.CompanyApiService.CompanyApiSoap.AddOrUpdateCompany(DorteRen.CompanyApiService.AddOrUpdateCompanyRequest request) {
            return base.Channel.AddOrUpdateCompany(request);
        }
        
        public DorteRen.CompanyApiService.Company AddOrUpdateCompany(DorteRen.CompanyApiService.ApiCredentials credentials, DorteRen.CompanyApiService.Company company) {
            DorteRen.CompanyApiService.AddOrUpdateCompanyRequest inValue = new DorteRen.CompanyApiService.AddOrUpdateCompanyRequest();
            inValue.Body = new DorteRen.CompanyApiService.AddOrUpdateCompanyRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.company = company;
            DorteRen.CompanyApiService.AddOrUpdateCompanyResponse retVal = ((DorteRen.CompanyApiService.CompanyApiSoap)(this)).AddOrUpdateCompany(inValue);
            return retVal.Body.AddOrUpdateCompanyResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DorteRen.CompanyApiService.AddOrUpdateCompanyResponse> DorteRen.CompanyApiService.CompanyApiSoap.AddOrUpdateCompanyAsync(DorteRen.CompanyApiService.AddOrUpdateCompanyRequest request) {
            return base.Channel.AddOrUpdateCompanyAsync(request);
        }
        
        public System.Threading.Tasks.Task<DorteRen.CompanyApiService.AddOrUpdateCompanyResponse> AddOrUpdateCompanyAsync(DorteRen.CompanyApiService.ApiCredentials credentials, DorteRen.CompanyApiService.Company company) {
            DorteRen.CompanyApiService.AddOrUpdateCompanyRequest inValue = new DorteRen.CompanyApiService.AddOrUpdateCompanyRequest();
            inValue.Body = new DorteRen.CompanyApiService.AddOrUpdateCompanyRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.company = company;
            return ((DorteRen.CompanyApiService.CompanyApiSoap)(this)).AddOrUpdateCompanyAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorteRen.CompanyApiService.DeleteCompanyResponse DorteRen.CompanyApiService.CompanyApiSoap.DeleteCompany(DorteRen.CompanyApiService.DeleteCompanyRequest request) {
            return base.Channel.DeleteCompany(request);
        }
        
        public void DeleteCompany(DorteRen.CompanyApiService.ApiCredentials credentials, int id) {
            DorteRen.CompanyApiService.DeleteCompanyRequest inValue = new DorteRen.CompanyApiService.DeleteCompanyRequest();
            inValue.Body = new DorteRen.CompanyApiService.DeleteCompanyRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            ((DorteRen.CompanyApiService.CompanyApiSoap)(this)).DeleteCompany(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DorteRen.CompanyApiService.DeleteCompanyResponse> DorteRen.CompanyApiService.CompanyApiSoap.DeleteCompanyAsync(DorteRen.CompanyApiService.DeleteCompanyRequest request) {
            return base.Channel.DeleteCompanyAsync(request);
        }
        
        public System.Threading.Tasks.Task<DorteRen.CompanyApiService.DeleteCompanyResponse> DeleteCompanyAsync(DorteRen.CompanyApiService.ApiCredentials credentials, int id) {
            DorteRen.CompanyApiService.DeleteCompanyRequest inValue = new DorteRen.CompanyApiService.DeleteCompanyRequest();
            inValue.Body = new DorteRen.CompanyApiService.DeleteCompanyRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            return ((DorteRen.CompanyApiService.CompanyApiSoap)(this)).DeleteCompanyAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorteRen.CompanyApiService.FindCompaniesResponse DorteRen.CompanyApiService.CompanyApiSoap.FindCompanies(DorteRen.CompanyApiService.FindCompaniesRequest request) {
            return base.Channel.FindCompanies(request);
        }
        
        public System.Collections.Generic.List<DorteRen.CompanyApiService.CompanyFindResult> FindCompanies(DorteRen.CompanyApiService.ApiCredentials credentials, string conditions, string orderBy, System.Nullable<int> limit, System.Nullable<int> skip, DorteRen.CompanyApiService.ArrayOfString returnFields) {
            DorteRen.CompanyApiService.FindCompaniesRequest inValue = new DorteRen.CompanyApiService.FindCompaniesRequest();
            inValue.Body = new DorteRen.CompanyApiService.FindCompaniesRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.conditions = conditions;
            inValue.Body.orderBy = orderBy;
            inValue.Body.limit = limit;
            inValue.Body.skip = skip;
            inValue.Body.returnFields = returnFields;
            DorteRen.CompanyApiService.FindCompaniesResponse retVal = ((DorteRen.CompanyApiService.CompanyApiSoap)(this)).FindCompanies(inValue);
            return retVal.Body.FindCompaniesResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DorteRen.CompanyApiService.FindCompaniesResponse> DorteRen.CompanyApiService.CompanyApiSoap.FindCompaniesAsync(DorteRen.CompanyApiService.FindCompaniesRequest request) {
            return base.Channel.FindCompaniesAsync(request);
        }
        
        public System.Threading.Tasks.Task<DorteRen.CompanyApiService.FindCompaniesResponse> FindCompaniesAsync(DorteRen.CompanyApiService.ApiCredentials credentials, string conditions, string orderBy, System.Nullable<int> limit, System.Nullable<int> skip, DorteRen.CompanyApiService.ArrayOfString returnFields) {
            DorteRen.CompanyApiService.FindCompaniesRequest inValue = new DorteRen.CompanyApiService.FindCompaniesRequest();
            inValue.Body = new DorteRen.CompanyApiService.FindCompaniesRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.conditions = conditions;
            inValue.Body.orderBy = orderBy;
            inValue.Body.limit = limit;
            inValue.Body.skip = skip;
            inValue.Body.returnFields = returnFields;
            return ((DorteRen.CompanyApiService.CompanyApiSoap)(this)).FindCompaniesAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorteRen.CompanyApiService.SetCompanyDefaultContactResponse DorteRen.CompanyApiService.CompanyApiSoap.SetCompanyDefaultContact(DorteRen.CompanyApiService.SetCompanyDefaultContactRequest request) {
            return base.Channel.SetCompanyDefaultContact(request);
        }
        
        public void SetCompanyDefaultContact(DorteRen.CompanyApiService.ApiCredentials credentials, int companyId, int contactId) {
            DorteRen.CompanyApiService.SetCompanyDefaultContactRequest inValue = new DorteRen.CompanyApiService.SetCompanyDefaultContactRequest();
            inValue.Body = new DorteRen.CompanyApiService.SetCompanyDefaultContactRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.companyId = companyId;
            inValue.Body.contactId = contactId;
            ((DorteRen.CompanyApiService.CompanyApiSoap)(this)).SetCompanyDefaultContact(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DorteRen.CompanyApiService.SetCompanyDefaultContactResponse> DorteRen.CompanyApiService.CompanyApiSoap.SetCompanyDefaultContactAsync(DorteRen.CompanyApiService.SetCompanyDefaultContactRequest request) {
            return base.Channel.SetCompanyDefaultContactAsync(request);
        }
        
        public System.Threading.Tasks.Task<DorteRen.CompanyApiService.SetCompanyDefaultContactResponse> SetCompanyDefaultContactAsync(DorteRen.CompanyApiService.ApiCredentials credentials, int companyId, int contactId) {
            DorteRen.CompanyApiService.SetCompanyDefaultContactRequest inValue = new DorteRen.CompanyApiService.SetCompanyDefaultContactRequest();
            inValue.Body = new DorteRen.CompanyApiService.SetCompanyDefaultContactRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.companyId = companyId;
            inValue.Body.contactId = contactId;
            return ((DorteRen.CompanyApiService.CompanyApiSoap)(this)).SetCompanyDefaultContactAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorteRen.CompanyApiService.GetCompanyProfileResponse DorteRen.CompanyApiService.CompanyApiSoap.GetCompanyProfile(DorteRen.CompanyApiService.GetCompanyProfileRequest request) {
            return base.Channel.GetCompanyProfile(request);
        }
        
        public DorteRen.CompanyApiService.CompanyProfile GetCompanyProfile(DorteRen.CompanyApiService.ApiCredentials credentials, int companyId) {
            DorteRen.CompanyApiService.GetCompanyProfileRequest inValue = new DorteRen.CompanyApiService.GetCompanyProfileRequest();
            inValue.Body = new DorteRen.CompanyApiService.GetCompanyProfileRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.companyId = companyId;
            DorteRen.CompanyApiService.GetCompanyProfileResponse retVal = ((DorteRen.CompanyApiService.CompanyApiSoap)(this)).GetCompanyProfile(inValue);
            return retVal.Body.GetCompanyProfileResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DorteRen.CompanyApiService.GetCompanyProfileResponse> DorteRen.CompanyApiService.CompanyApiSoap.GetCompanyProfileAsync(DorteRen.CompanyApiService.GetCompanyProfileRequest request) {
            return base.Channel.GetCompanyProfileAsync(request);
        }
        
        public System.Threading.Tasks.Task<DorteRen.CompanyApiService.GetCompanyProfileResponse> GetCompanyProfileAsync(DorteRen.CompanyApiService.ApiCredentials credentials, int companyId) {
            DorteRen.CompanyApiService.GetCompanyProfileRequest inValue = new DorteRen.CompanyApiService.GetCompanyProfileRequest();
            inValue.Body = new DorteRen.CompanyApiService.GetCompanyProfileRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.companyId = companyId;
            return ((DorteRen.CompanyApiService.CompanyApiSoap)(this)).GetCompanyProfileAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorteRen.CompanyApiService.UpdateCompanyProfileResponse DorteRen.CompanyApiService.CompanyApiSoap.UpdateCompanyProfile(DorteRen.CompanyApiService.UpdateCompanyProfileRequest request) {
            return base.Channel.UpdateCompanyProfile(request);
        }
        
        public DorteRen.CompanyApiService.CompanyProfile UpdateCompanyProfile(DorteRen.CompanyApiService.ApiCredentials credentials, int companyId, DorteRen.CompanyApiService.CompanyProfile companyProfile) {
            DorteRen.CompanyApiService.UpdateCompanyProfileRequest inValue = new DorteRen.CompanyApiService.UpdateCompanyProfileRequest();
            inValue.Body = new DorteRen.CompanyApiService.UpdateCompanyProfileRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.companyId = companyId;
            inValue.Body.companyProfile = companyProfile;
            DorteRen.CompanyApiService.UpdateCompanyProfileResponse retVal = ((DorteRen.CompanyApiService.CompanyApiSoap)(this)).UpdateCompanyProfile(inValue);
            return retVal.Body.UpdateCompanyProfileResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DorteRen.CompanyApiService.UpdateCompanyProfileResponse> DorteRen.CompanyApiService.CompanyApiSoap.UpdateCompanyProfileAsync(DorteRen.CompanyApiService.UpdateCompanyProfileRequest request) {
            return base.Channel.UpdateCompanyProfileAsync(request);
        }
        
        public System.Threading.Tasks.Task<DorteRen.CompanyApiService.UpdateCompanyProfileResponse> UpdateCompanyProfileAsync(DorteRen.CompanyApiService.ApiCredentials credentials, int companyId, DorteRen.CompanyApiService.CompanyProfile companyProfile) {
            DorteRen.CompanyApiService.UpdateCompanyProfileRequest inValue = new DorteRen.CompanyApiService.UpdateCompanyProfileRequest();
            inValue.Body = new DorteRen.CompanyApiService.UpdateCompanyProfileRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.companyId = companyId;
            inValue.Body.companyProfile = companyProfile;
            return ((DorteRen.CompanyApiService.CompanyApiSoap)(this)).UpdateCompanyProfileAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorteRen.CompanyApiService.GetAllCompanyNotesResponse DorteRen.CompanyApiService.CompanyApiSoap.GetAllCompanyNotes(DorteRen.CompanyApiService.GetAllCompanyNotesRequest request) {
            return base.Channel.GetAllCompanyNotes(request);
        }
        
        public System.Collections.Generic.List<DorteRen.CompanyApiService.Note> GetAllCompanyNotes(DorteRen.CompanyApiService.ApiCredentials credentials, int companyId) {
            DorteRen.CompanyApiService.GetAllCompanyNotesRequest inValue = new DorteRen.CompanyApiService.GetAllCompanyNotesRequest();
            inValue.Body = new DorteRen.CompanyApiService.GetAllCompanyNotesRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.companyId = companyId;
            DorteRen.CompanyApiService.GetAllCompanyNotesResponse retVal = ((DorteRen.CompanyApiService.CompanyApiSoap)(this)).GetAllCompanyNotes(inValue);
            return retVal.Body.GetAllCompanyNotesResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DorteRen.CompanyApiService.GetAllCompanyNotesResponse> DorteRen.CompanyApiService.CompanyApiSoap.GetAllCompanyNotesAsync(DorteRen.CompanyApiService.GetAllCompanyNotesRequest request) {
            return base.Channel.GetAllCompanyNotesAsync(request);
        }
        
        public System.Threading.Tasks.Task<DorteRen.CompanyApiService.GetAllCompanyNotesResponse> GetAllCompanyNotesAsync(DorteRen.CompanyApiService.ApiCredentials credentials, int companyId) {
            DorteRen.CompanyApiService.GetAllCompanyNotesRequest inValue = new DorteRen.CompanyApiService.GetAllCompanyNotesRequest();
            inValue.Body = new DorteRen.CompanyApiService.GetAllCompanyNotesRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.companyId = companyId;
            return ((DorteRen.CompanyApiService.CompanyApiSoap)(this)).GetAllCompanyNotesAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorteRen.CompanyApiService.GetCompanyNoteResponse DorteRen.CompanyApiService.CompanyApiSoap.GetCompanyNote(DorteRen.CompanyApiService.GetCompanyNoteRequest request) {
            return base.Channel.GetCompanyNote(request);
        }
        
        public DorteRen.CompanyApiService.Note GetCompanyNote(DorteRen.CompanyApiService.ApiCredentials credentials, int companyId, int noteId) {
            DorteRen.CompanyApiService.GetCompanyNoteRequest inValue = new DorteRen.CompanyApiService.GetCompanyNoteRequest();
            inValue.Body = new DorteRen.CompanyApiService.GetCompanyNoteRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.companyId = companyId;
            inValue.Body.noteId = noteId;
            DorteRen.CompanyApiService.GetCompanyNoteResponse retVal = ((DorteRen.CompanyApiService.CompanyApiSoap)(this)).GetCompanyNote(inValue);
            return retVal.Body.GetCompanyNoteResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DorteRen.CompanyApiService.GetCompanyNoteResponse> DorteRen.CompanyApiService.CompanyApiSoap.GetCompanyNoteAsync(DorteRen.CompanyApiService.GetCompanyNoteRequest request) {
            return base.Channel.GetCompanyNoteAsync(request);
        }
        
        public System.Threading.Tasks.Task<DorteRen.CompanyApiService.GetCompanyNoteResponse> GetCompanyNoteAsync(DorteRen.CompanyApiService.ApiCredentials credentials, int companyId, int noteId) {
            DorteRen.CompanyApiService.GetCompanyNoteRequest inValue = new DorteRen.CompanyApiService.GetCompanyNoteRequest();
            inValue.Body = new DorteRen.CompanyApiService.GetCompanyNoteRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.companyId = companyId;
            inValue.Body.noteId = noteId;
            return ((DorteRen.CompanyApiService.CompanyApiSoap)(this)).GetCompanyNoteAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorteRen.CompanyApiService.AddOrUpdateCompanyNoteResponse DorteRen.CompanyApiService.CompanyApiSoap.AddOrUpdateCompanyNote(DorteRen.CompanyApiService.AddOrUpdateCompanyNoteRequest request) {
            return base.Channel.AddOrUpdateCompanyNote(request);
        }
        
        public DorteRen.CompanyApiService.Note AddOrUpdateCompanyNote(DorteRen.CompanyApiService.ApiCredentials credentials, int companyId, DorteRen.CompanyApiService.Note note) {
            DorteRen.CompanyApiService.AddOrUpdateCompanyNoteRequest inValue = new DorteRen.CompanyApiService.AddOrUpdateCompanyNoteRequest();
            inValue.Body = new DorteRen.CompanyApiService.AddOrUpdateCompanyNoteRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.companyId = companyId;
            inValue.Body.note = note;
            DorteRen.CompanyApiService.AddOrUpdateCompanyNoteResponse retVal = ((DorteRen.CompanyApiService.CompanyApiSoap)(this)).AddOrUpdateCompanyNote(inValue);
            return retVal.Body.AddOrUpdateCompanyNoteResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DorteRen.CompanyApiService.AddOrUpdateCompanyNoteResponse> DorteRen.CompanyApiService.CompanyApiSoap.AddOrUpdateCompanyNoteAsync(DorteRen.CompanyApiService.AddOrUpdateCompanyNoteRequest request) {
            return base.Channel.AddOrUpdateCompanyNoteAsync(request);
        }
        
        public System.Threading.Tasks.Task<DorteRen.CompanyApiService.AddOrUpdateCompanyNoteResponse> AddOrUpdateCompanyNoteAsync(DorteRen.CompanyApiService.ApiCredentials credentials, int companyId, DorteRen.CompanyApiService.Note note) {
            DorteRen.CompanyApiService.AddOrUpdateCompanyNoteRequest inValue = new DorteRen.CompanyApiService.AddOrUpdateCompanyNoteRequest();
            inValue.Body = new DorteRen.CompanyApiService.AddOrUpdateCompanyNoteRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.companyId = companyId;
            inValue.Body.note = note;
            return ((DorteRen.CompanyApiService.CompanyApiSoap)(this)).AddOrUpdateCompanyNoteAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorteRen.CompanyApiService.DeleteCompanyNoteResponse DorteRen.CompanyApiService.CompanyApiSoap.DeleteCompanyNote(DorteRen.CompanyApiService.DeleteCompanyNoteRequest request) {
            return base.Channel.DeleteCompanyNote(request);
        }
        
        public void DeleteCompanyNote(DorteRen.CompanyApiService.ApiCredentials credentials, int companyId, int noteId) {
            DorteRen.CompanyApiService.DeleteCompanyNoteRequest inValue = new DorteRen.CompanyApiService.DeleteCompanyNoteRequest();
            inValue.Body = new DorteRen.CompanyApiService.DeleteCompanyNoteRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.companyId = companyId;
            inValue.Body.noteId = noteId;
            ((DorteRen.CompanyApiService.CompanyApiSoap)(this)).DeleteCompanyNote(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DorteRen.CompanyApiService.DeleteCompanyNoteResponse> DorteRen.CompanyApiService.CompanyApiSoap.DeleteCompanyNoteAsync(DorteRen.CompanyApiService.DeleteCompanyNoteRequest request) {
            return base.Channel.DeleteCompanyNoteAsync(request);
        }
        
        public System.Threading.Tasks.Task<DorteRen.CompanyApiService.DeleteCompanyNoteResponse> DeleteCompanyNoteAsync(DorteRen.CompanyApiService.ApiCredentials credentials, int companyId, int noteId) {
            DorteRen.CompanyApiService.DeleteCompanyNoteRequest inValue = new DorteRen.CompanyApiService.DeleteCompanyNoteRequest();
            inValue.Body = new DorteRen.CompanyApiService.DeleteCompanyNoteRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.companyId = companyId;
            inValue.Body.noteId = noteId;
            return ((DorteRen.CompanyApiService.CompanyApiSoap)(this)).DeleteCompanyNoteAsync(inValue);
        }
    }
}
