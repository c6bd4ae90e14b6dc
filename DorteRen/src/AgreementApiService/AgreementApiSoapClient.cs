namespace DorteRen.AgreementApiService {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class AgreementApiSoapClient : System.ServiceModel.ClientBase<AgreementApiSoap>, AgreementApiSoap {
        
        public AgreementApiSoapClient() {
        }
        
        public AgreementApiSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public AgreementApiSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AgreementApiSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AgreementApiSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAgreementSiteResponse AgreementApiSoap.GetAgreementSite(GetAgreementSiteRequest request) {
            return base.Channel.GetAgreementSite(request);
        }
        
        public AgreementSite GetAgreementSite(ApiCredentials credentials, int id) {
            GetAgreementSiteRequest inValue = new GetAgreementSiteRequest();
            inValue.Body = new GetAgreementSiteRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            GetAgreementSiteResponse retVal = ((AgreementApiSoap)(this)).GetAgreementSite(inValue);
            return retVal.Body.GetAgreementSiteResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetAgreementSiteResponse> AgreementApiSoap.GetAgreementSiteAsync(GetAgreementSiteRequest request) {
            return base.Channel.GetAgreementSiteAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetAgreementSiteResponse> GetAgreementSiteAsync(ApiCredentials credentials, int id) {
            GetAgreementSiteRequest inValue = new GetAgreementSiteRequest();
            inValue.Body = new GetAgreementSiteRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            return ((AgreementApiSoap)(this)).GetAgreementSiteAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AddOrUpdateAgreementSiteResponse AgreementApiSoap.AddOrUpdateAgreementSite(AddOrUpdateAgreementSiteRequest request) {
            return base.Channel.AddOrUpdateAgreementSite(request);
        }
        
        public AgreementSite AddOrUpdateAgreementSite(ApiCredentials credentials, AgreementSite agreementSite) {
            AddOrUpdateAgreementSiteRequest inValue = new AddOrUpdateAgreementSiteRequest();
            inValue.Body = new AddOrUpdateAgreementSiteRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.agreementSite = agreementSite;
            AddOrUpdateAgreementSiteResponse retVal = ((AgreementApiSoap)(this)).AddOrUpdateAgreementSite(inValue);
            return retVal.Body.AddOrUpdateAgreementSiteResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AddOrUpdateAgreementSiteResponse> AgreementApiSoap.AddOrUpdateAgreementSiteAsync(AddOrUpdateAgreementSiteRequest request) {
            return base.Channel.AddOrUpdateAgreementSiteAsync(request);
        }
        
        public System.Threading.Tasks.Task<AddOrUpdateAgreementSiteResponse> AddOrUpdateAgreementSiteAsync(ApiCredentials credentials, AgreementSite agreementSite) {
            AddOrUpdateAgreementSiteRequest inValue = new AddOrUpdateAgreementSiteRequest();
            inValue.Body = new AddOrUpdateAgreementSiteRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.agreementSite = agreementSite;
            return ((AgreementApiSoap)(this)).AddOrUpdateAgreementSiteAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FindAgreementSitesResponse AgreementApiSoap.FindAgreementSites(FindAgreementSitesRequest request) {
            return base.Channel.FindAgreementSites(request);
        }
        
        public System.Collections.Generic.List<AgreementSiteFindResult> FindAgreementSites(ApiCredentials credentials, string conditions, string orderBy, System.Nullable<int> limit, System.Nullable<int> skip, System.Nullable<bool> isOpen, ArrayOfString returnFields) {
            FindAgreementSitesRequest inValue = new FindAgreementSitesRequest();
            inValue.Body = new FindAgreementSitesRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.conditions = conditions;
            inValue.Body.orderBy = orderBy;
            inValue.Body.limit = limit;
            inValue.Body.skip = skip;
            inValue.Body.isOpen = isOpen;
            inValue.Body.returnFields = returnFields;
            FindAgreementSitesResponse retVal = ((AgreementApiSoap)(this)).FindAgreementSites(inValue);
            return retVal.Body.FindAgreementSitesResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<FindAgreementSitesResponse> AgreementApiSoap.FindAgreementSitesAsync(FindAgreementSitesRequest request) {
            return base.Channel.FindAgreementSitesAsync(request);
        }
        
        public System.Threading.Tasks.Task<FindAgreementSitesResponse> FindAgreementSitesAsync(ApiCredentials credentials, string conditions, string orderBy, System.Nullable<int> limit, System.Nullable<int> skip, System.Nullable<bool> isOpen, ArrayOfString returnFields) {
            FindAgreementSitesRequest inValue = new FindAgreementSitesRequest();
            inValue.Body = new FindAgreementSitesRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.conditions = conditions;
            inValue.Body.orderBy = orderBy;
            inValue.Body.limit = limit;
            inValue.Body.skip = skip;
            inValue.Body.isOpen = isOpen;
            inValue.Body.returnFields = returnFields;
            return ((AgreementApiSoap)(this)).FindAgreementSitesAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DeleteAgreementSiteResponse AgreementApiSoap.DeleteAgreementSite(DeleteAgreementSiteRequest request) {
            return base.Channel.DeleteAgreementSite(request);
        }
        
        public void DeleteAgreementSite(ApiCredentials credentials, int id) {
            DeleteAgreementSiteRequest inValue = new DeleteAgreementSiteRequest();
            inValue.Body = new DeleteAgreementSiteRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            ((AgreementApiSoap)(this)).DeleteAgreementSite(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DeleteAgreementSiteResponse> AgreementApiSoap.DeleteAgreementSiteAsync(DeleteAgreementSiteRequest request) {
            return base.Channel.DeleteAgreementSiteAsync(request);
        }
        
        public System.Threading.Tasks.Task<DeleteAgreementSiteResponse> DeleteAgreementSiteAsync(ApiCredentials credentials, int id) {
            DeleteAgreementSiteRequest inValue = new DeleteAgreementSiteRequest();
            inValue.Body = new DeleteAgreementSiteRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            return ((AgreementApiSoap)(this)).DeleteAgreementSiteAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAgreementWorkTypeResponse AgreementApiSoap.GetAgreementWorkType(GetAgreementWorkTypeRequest request) {
            return base.Channel.GetAgreementWorkType(request);
        }
        
        public AgreementWorkType GetAgreementWorkType(ApiCredentials credentials, int id) {
            GetAgreementWorkTypeRequest inValue = new GetAgreementWorkTypeRequest();
            inValue.Body = new GetAgreementWorkTypeRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            GetAgreementWorkTypeResponse retVal = ((AgreementApiSoap)(this)).GetAgreementWorkType(inValue);
            return retVal.Body.GetAgreementWorkTypeResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetAgreementWorkTypeResponse> AgreementApiSoap.GetAgreementWorkTypeAsync(GetAgreementWorkTypeRequest request) {
            return base.Channel.GetAgreementWorkTypeAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetAgreementWorkTypeResponse> GetAgreementWorkTypeAsync(ApiCredentials credentials, int id) {
            GetAgreementWorkTypeRequest inValue = new GetAgreementWorkTypeRequest();
            inValue.Body = new GetAgreementWorkTypeRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            return ((AgreementApiSoap)(this)).GetAgreementWorkTypeAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AddOrUpdateAgreementWorkTypeResponse AgreementApiSoap.AddOrUpdateAgreementWorkType(AddOrUpdateAgreementWorkTypeRequest request) {
            return base.Channel.AddOrUpdateAgreementWorkType(request);
        }
        
        public AgreementWorkType AddOrUpdateAgreementWorkType(ApiCredentials credentials, AgreementWorkType agreementWorkType) {
            AddOrUpdateAgreementWorkTypeRequest inValue = new AddOrUpdateAgreementWorkTypeRequest();
            inValue.Body = new AddOrUpdateAgreementWorkTypeRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.agreementWorkType = agreementWorkType;
            AddOrUpdateAgreementWorkTypeResponse retVal = ((AgreementApiSoap)(this)).AddOrUpdateAgreementWorkType(inValue);
            return retVal.Body.AddOrUpdateAgreementWorkTypeResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AddOrUpdateAgreementWorkTypeResponse> AgreementApiSoap.AddOrUpdateAgreementWorkTypeAsync(AddOrUpdateAgreementWorkTypeRequest request) {
            return base.Channel.AddOrUpdateAgreementWorkTypeAsync(request);
        }
        
        public System.Threading.Tasks.Task<AddOrUpdateAgreementWorkTypeResponse> AddOrUpdateAgreementWorkTypeAsync(ApiCredentials credentials, AgreementWorkType agreementWorkType) {
            AddOrUpdateAgreementWorkTypeRequest inValue = new AddOrUpdateAgreementWorkTypeRequest();
            inValue.Body = new AddOrUpdateAgreementWorkTypeRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.agreementWorkType = agreementWorkType;
            return ((AgreementApiSoap)(this)).AddOrUpdateAgreementWorkTypeAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FindAgreementWorkTypesResponse AgreementApiSoap.FindAgreementWorkTypes(FindAgreementWorkTypesRequest request) {
            return base.Channel.FindAgreementWorkTypes(request);
        }
        
        public System.Collections.Generic.List<AgreementWorkTypeFindResult> FindAgreementWorkTypes(ApiCredentials credentials, string conditions, string orderBy, System.Nullable<int> limit, System.Nullable<int> skip, System.Nullable<bool> isOpen, ArrayOfString returnFields) {
            FindAgreementWorkTypesRequest inValue = new FindAgreementWorkTypesRequest();
            inValue.Body = new FindAgreementWorkTypesRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.conditions = conditions;
            inValue.Body.orderBy = orderBy;
            inValue.Body.limit = limit;
            inValue.Body.skip = skip;
            inValue.Body.isOpen = isOpen;
            inValue.Body.returnFields = returnFields;
            FindAgreementWorkTypesResponse retVal = ((AgreementApiSoap)(this)).FindAgreementWorkTypes(inValue);
            return retVal.Body.FindAgreementWorkTypesResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<FindAgreementWorkTypesResponse> AgreementApiSoap.FindAgreementWorkTypesAsync(FindAgreementWorkTypesRequest request) {
            return base.Channel.FindAgreementWorkTypesAsync(request);
        }
        
        public System.Threading.Tasks.Task<FindAgreementWorkTypesResponse> FindAgreementWorkTypesAsync(ApiCredentials credentials, string conditions, string orderBy, System.Nullable<int> limit, System.Nullable<int> skip, System.Nullable<bool> isOpen, ArrayOfString returnFields) {
            FindAgreementWorkTypesRequest inValue = new FindAgreementWorkTypesRequest();
            inValue.Body = new FindAgreementWorkTypesRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.conditions = conditions;
            inValue.Body.orderBy = orderBy;
            inValue.Body.limit = limit;
            inValue.Body.skip = skip;
            inValue.Body.isOpen = isOpen;
            inValue.Body.returnFields = returnFields;
            return ((AgreementApiSoap)(this)).FindAgreementWorkTypesAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DeleteAgreementWorkTypeResponse AgreementApiSoap.DeleteAgreementWorkType(DeleteAgreementWorkTypeRequest request) {
            return base.Channel.DeleteAgreementWorkType(request);
        }
        
        public void DeleteAgreementWorkType(ApiCredentials credentials, int id) {
            DeleteAgreementWorkTypeRequest inValue = new DeleteAgreementWorkTypeRequest();
            inValue.Body = new DeleteAgreementWorkTypeRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            ((AgreementApiSoap)(this)).DeleteAgreementWorkType(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DeleteAgreementWorkTypeResponse> AgreementApiSoap.DeleteAgreementWorkTypeAsync(DeleteAgreementWorkTypeRequest request) {
            return base.Channel.DeleteAgreementWorkTypeAsync(request);
        }
        
        public System.Threading.Tasks.Task<DeleteAgreementWorkTypeResponse> DeleteAgreementWorkTypeAsync(ApiCredentials credentials, int id) {
            DeleteAgreementWorkTypeRequest inValue = new DeleteAgreementWorkTypeRequest();
            inValue.Body = new DeleteAgreementWorkTypeRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            return ((AgreementApiSoap)(this)).DeleteAgreementWorkTypeAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAgreementWorkRoleResponse AgreementApiSoap.GetAgreementWorkRole(GetAgreementWorkRoleRequest request) {
            return base.Channel.GetAgreementWorkRole(request);
        }
        
        public AgreementWorkRole GetAgreementWorkRole(ApiCredentials credentials, int id) {
            GetAgreementWorkRoleRequest inValue = new GetAgreementWorkRoleRequest();
            inValue.Body = new GetAgreementWorkRoleRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            GetAgreementWorkRoleResponse retVal = ((AgreementApiSoap)(this)).GetAgreementWorkRole(inValue);
            return retVal.Body.GetAgreementWorkRoleResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetAgreementWorkRoleResponse> AgreementApiSoap.GetAgreementWorkRoleAsync(GetAgreementWorkRoleRequest request) {
            return base.Channel.GetAgreementWorkRoleAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetAgreementWorkRoleResponse> GetAgreementWorkRoleAsync(ApiCredentials credentials, int id) {
            GetAgreementWorkRoleRequest inValue = new GetAgreementWorkRoleRequest();
            inValue.Body = new GetAgreementWorkRoleRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            return ((AgreementApiSoap)(this)).GetAgreementWorkRoleAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AddOrUpdateAgreementWorkRoleResponse AgreementApiSoap.AddOrUpdateAgreementWorkRole(AddOrUpdateAgreementWorkRoleRequest request) {
            return base.Channel.AddOrUpdateAgreementWorkRole(request);
        }
        
        public AgreementWorkRole AddOrUpdateAgreementWorkRole(ApiCredentials credentials, AgreementWorkRole agreementWorkRole) {
            AddOrUpdateAgreementWorkRoleRequest inValue = new AddOrUpdateAgreementWorkRoleRequest();
            inValue.Body = new AddOrUpdateAgreementWorkRoleRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.agreementWorkRole = agreementWorkRole;
            AddOrUpdateAgreementWorkRoleResponse retVal = ((AgreementApiSoap)(this)).AddOrUpdateAgreementWorkRole(inValue);
            return retVal.Body.AddOrUpdateAgreementWorkRoleResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AddOrUpdateAgreementWorkRoleResponse> AgreementApiSoap.AddOrUpdateAgreementWorkRoleAsync(AddOrUpdateAgreementWorkRoleRequest request) {
            return base.Channel.AddOrUpdateAgreementWorkRoleAsync(request);
        }
        
        public System.Threading.Tasks.Task<AddOrUpdateAgreementWorkRoleResponse> AddOrUpdateAgreementWorkRoleAsync(ApiCredentials credentials, AgreementWorkRole agreementWorkRole) {
            AddOrUpdateAgreementWorkRoleRequest inValue = new AddOrUpdateAgreementWorkRoleRequest();
            inValue.Body = new AddOrUpdateAgreementWorkRoleRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.agreementWorkRole = agreementWorkRole;
            return ((AgreementApiSoap)(this)).AddOrUpdateAgreementWorkRoleAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FindAgreementWorkRolesResponse AgreementApiSoap.FindAgreementWorkRoles(FindAgreementWorkRolesRequest request) {
            return base.Channel.FindAgreementWorkRoles(request);
        }
        
        public System.Collections.Generic.List<AgreementWorkRoleFindResult> FindAgreementWorkRoles(ApiCredentials credentials, string conditions, string orderBy, System.Nullable<int> limit, System.Nullable<int> skip, System.Nullable<bool> isOpen, ArrayOfString returnFields) {
            FindAgreementWorkRolesRequest inValue = new FindAgreementWorkRolesRequest();
            inValue.Body = new FindAgreementWorkRolesRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.conditions = conditions;
            inValue.Body.orderBy = orderBy;
            inValue.Body.limit = limit;
            inValue.Body.skip = skip;
            inValue.Body.isOpen = isOpen;
            inValue.Body.returnFields = returnFields;
            FindAgreementWorkRolesResponse retVal = ((AgreementApiSoap)(this)).FindAgreementWorkRoles(inValue);
            return retVal.Body.FindAgreementWorkRolesResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<FindAgreementWorkRolesResponse> AgreementApiSoap.FindAgreementWorkRolesAsync(FindAgreementWorkRolesRequest request) {
            return base.Channel.FindAgreementWorkRolesAsync(request);
        }
        
        public System.Threading.Tasks.Task<FindAgreementWorkRolesResponse> FindAgreementWorkRolesAsync(ApiCredentials credentials, string conditions, string orderBy, System.Nullable<int> limit, System.Nullable<int> skip, System.Nullable<bool> isOpen, ArrayOfString returnFields) {
            FindAgreementWorkRolesRequest inValue = new FindAgreementWorkRolesRequest();
            inValue.Body = new FindAgreementWorkRolesRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.conditions = conditions;
            inValue.Body.orderBy = orderBy;
            inValue.Body.limit = limit;
            inValue.Body.skip = skip;
            inValue.Body.isOpen = isOpen;
            inValue.Body.returnFields = returnFields;
            return ((AgreementApiSoap)(this)).FindAgreementWorkRolesAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DeleteAgreementWorkRoleResponse AgreementApiSoap.DeleteAgreementWorkRole(DeleteAgreementWorkRoleRequest request) {
            return base.Channel.DeleteAgreementWorkRole(request);
        }
        
        public void DeleteAgreementWorkRole(ApiCredentials credentials, int id) {
            DeleteAgreementWorkRoleRequest inValue = new DeleteAgreementWorkRoleRequest();
            inValue.Body = new DeleteAgreementWorkRoleRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            ((AgreementApiSoap)(this)).DeleteAgreementWorkRole(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DeleteAgreementWorkRoleResponse> AgreementApiSoap.DeleteAgreementWorkRoleAsync(DeleteAgreementWorkRoleRequest request) {
            return base.Channel.DeleteAgreementWorkRoleAsync(request);
        }
        
        public System.Threading.Tasks.Task<DeleteAgreementWorkRoleResponse> DeleteAgreementWorkRoleAsync(ApiCredentials credentials, int id) {
            DeleteAgreementWorkRoleRequest inValue = new DeleteAgreementWorkRoleRequest();
            inValue.Body = new DeleteAgreementWorkRoleRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            return ((AgreementApiSoap)(this)).DeleteAgreementWorkRoleAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAgreementAdjustmentResponse AgreementApiSoap.GetAgreementAdjustment(GetAgreementAdjustmentRequest request) {
            return base.Channel.GetAgreementAdjustment(request);
        }
        
        public AgreementAdjustment GetAgreementAdjustment(ApiCredentials credentials, int id) {
            GetAgreementAdjustmentRequest inValue = new GetAgreementAdjustmentRequest();
            inValue.Body = new GetAgreementAdjustmentRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            GetAgreementAdjustmentResponse retVal = ((AgreementApiSoap)(this)).GetAgreementAdjustment(inValue);
            return retVal.Body.GetAgreementAdjustmentResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetAgreementAdjustmentResponse> AgreementApiSoap.GetAgreementAdjustmentAsync(GetAgreementAdjustmentRequest request) {
            return base.Channel.GetAgreementAdjustmentAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetAgreementAdjustmentResponse> GetAgreementAdjustmentAsync(ApiCredentials credentials, int id) {
            GetAgreementAdjustmentRequest inValue = new GetAgreementAdjustmentRequest();
            inValue.Body = new GetAgreementAdjustmentRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            return ((AgreementApiSoap)(this)).GetAgreementAdjustmentAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AddOrUpdateAgreementAdjustmentResponse AgreementApiSoap.AddOrUpdateAgreementAdjustment(AddOrUpdateAgreementAdjustmentRequest request) {
            return base.Channel.AddOrUpdateAgreementAdjustment(request);
        }
        
        public AgreementAdjustment AddOrUpdateAgreementAdjustment(ApiCredentials credentials, AgreementAdjustment agreementAdjustment) {
            AddOrUpdateAgreementAdjustmentRequest inValue = new AddOrUpdateAgreementAdjustmentRequest();
            inValue.Body = new AddOrUpdateAgreementAdjustmentRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.agreementAdjustment = agreementAdjustment;
            AddOrUpdateAgreementAdjustmentResponse retVal = ((AgreementApiSoap)(this)).AddOrUpdateAgreementAdjustment(inValue);
            return retVal.Body.AddOrUpdateAgreementAdjustmentResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AddOrUpdateAgreementAdjustmentResponse> AgreementApiSoap.AddOrUpdateAgreementAdjustmentAsync(AddOrUpdateAgreementAdjustmentRequest request) {
            return base.Channel.AddOrUpdateAgreementAdjustmentAsync(request);
        }
        
        public System.Threading.Tasks.Task<AddOrUpdateAgreementAdjustmentResponse> AddOrUpdateAgreementAdjustmentAsync(ApiCredentials credentials, AgreementAdjustment agreementAdjustment) {
            AddOrUpdateAgreementAdjustmentRequest inValue = new AddOrUpdateAgreementAdjustmentRequest();
            inValue.Body = new AddOrUpdateAgreementAdjustmentRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.agreementAdjustment = agreementAdjustment;
            return ((AgreementApiSoap)(this)).AddOrUpdateAgreementAdjustmentAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FindAgreementAdjustmentsResponse AgreementApiSoap.FindAgreementAdjustments(FindAgreementAdjustmentsRequest request) {
            return base.Channel.FindAgreementAdjustments(request);
        }
        
        public System.Collections.Generic.List<AgreementAdjustmentFindResult> FindAgreementAdjustments(ApiCredentials credentials, string conditions, string orderBy, System.Nullable<int> limit, System.Nullable<int> skip, System.Nullable<bool> isOpen, ArrayOfString returnFields) {
            FindAgreementAdjustmentsRequest inValue = new FindAgreementAdjustmentsRequest();
            inValue.Body = new FindAgreementAdjustmentsRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.conditions = conditions;
            inValue.Body.orderBy = orderBy;
            inValue.Body.limit = limit;
            inValue.Body.skip = skip;
            inValue.Body.isOpen = isOpen;
            inValue.Body.returnFields = returnFields;
            FindAgreementAdjustmentsResponse retVal = ((AgreementApiSoap)(this)).FindAgreementAdjustments(inValue);
            return retVal.Body.FindAgreementAdjustmentsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<FindAgreementAdjustmentsResponse> AgreementApiSoap.FindAgreementAdjustmentsAsync(FindAgreementAdjustmentsRequest request) {
            return base.Channel.FindAgreementAdjustmentsAsync(request);
        }
        
        public System.Threading.Tasks.Task<FindAgreementAdjustmentsResponse> FindAgreementAdjustmentsAsync(ApiCredentials credentials, string conditions, string orderBy, System.Nullable<int> limit, System.Nullable<int> skip, System.Nullable<bool> isOpen, ArrayOfString returnFields) {
            FindAgreementAdjustmentsRequest inValue = new FindAgreementAdjustmentsRequest();
            inValue.Body = new FindAgreementAdjustmentsRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.conditions = conditions;
            inValue.Body.orderBy = orderBy;
            inValue.Body.limit = limit;
            inValue.Body.skip = skip;
            inValue.Body.isOpen = isOpen;
            inValue.Body.returnFields = returnFields;
            return ((AgreementApiSoap)(this)).FindAgreementAdjustmentsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DeleteAgreementAdjustmentResponse AgreementApiSoap.DeleteAgreementAdjustment(DeleteAgreementAdjustmentRequest request) {
            return base.Channel.DeleteAgreementAdjustment(request);
        }
        
        public void DeleteAgreementAdjustment(ApiCredentials credentials, int id) {
            DeleteAgreementAdjustmentRequest inValue = new DeleteAgreementAdjustmentRequest();
            inValue.Body = new DeleteAgreementAdjustmentRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            ((AgreementApiSoap)(this)).DeleteAgreementAdjustment(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DeleteAgreementAdjustmentResponse> AgreementApiSoap.DeleteAgreementAdjustmentAsync(DeleteAgreementAdjustmentRequest request) {
            return base.Channel.DeleteAgreementAdjustmentAsync(request);
        }
        
        public System.Threading.Tasks.Task<DeleteAgreementAdjustmentResponse> DeleteAgreementAdjustmentAsync(ApiCredentials credentials, int id) {
            DeleteAgreementAdjustmentRequest inValue = new DeleteAgreementAdjustmentRequest();
            inValue.Body = new DeleteAgreementAdjustmentRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            return ((AgreementApiSoap)(this)).DeleteAgreementAdjustmentAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAgreementResponse AgreementApiSoap.GetAgreement(GetAgreementRequest request) {
            return base.Channel.GetAgreement(request);
        }
        
        public Agreement GetAgreement(ApiCredentials credentials, int id) {
            GetAgreementRequest inValue = new GetAgreementRequest();
            inValue.Body = new GetAgreementRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            GetAgreementResponse retVal = ((AgreementApiSoap)(this)).GetAgreement(inValue);
            return retVal.Body.GetAgreementResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetAgreementResponse> AgreementApiSoap.GetAgreementAsync(GetAgreementRequest request) {
            return base.Channel.GetAgreementAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetAgreementResponse> GetAgreementAsync(ApiCredentials credentials, int id) {
            GetAgreementRequest inValue = new GetAgreementRequest();
            inValue.Body = new GetAgreementRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            return ((AgreementApiSoap)(this)).GetAgreementAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DeleteAgreementResponse AgreementApiSoap.DeleteAgreement(DeleteAgreementRequest request) {
            return base.Channel.DeleteAgreement(request);
        }
        
        public void DeleteAgreement(ApiCredentials credentials, int id) {
            DeleteAgreementRequest inValue = new DeleteAgreementRequest();
            inValue.Body = new DeleteAgreementRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            ((AgreementApiSoap)(this)).DeleteAgreement(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DeleteAgreementResponse> AgreementApiSoap.DeleteAgreementAsync(DeleteAgreementRequest request) {
            return base.Channel.DeleteAgreementAsync(request);
        }
        
        public System.Threading.Tasks.Task<DeleteAgreementResponse> DeleteAgreementAsync(ApiCredentials credentials, int id) {
            DeleteAgreementRequest inValue = new DeleteAgreementRequest();
            inValue.Body = new DeleteAgreementRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            return ((AgreementApiSoap)(this)).DeleteAgreementAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FindAgreementsResponse AgreementApiSoap.FindAgreements(FindAgreementsRequest request) {
            return base.Channel.FindAgreements(request);
        }
        
        public System.Collections.Generic.List<AgreementFindResult> FindAgreements(ApiCredentials credentials, string conditions, string orderBy, System.Nullable<int> limit, System.Nullable<int> skip, System.Nullable<bool> isOpen, ArrayOfString returnFields) {
            FindAgreementsRequest inValue = new FindAgreementsRequest();
            inValue.Body = new FindAgreementsRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.conditions = conditions;
            inValue.Body.orderBy = orderBy;
            inValue.Body.limit = limit;
            inValue.Body.skip = skip;
            inValue.Body.isOpen = isOpen;
            inValue.Body.returnFields = returnFields;
            FindAgreementsResponse retVal = ((AgreementApiSoap)(this)).FindAgreements(inValue);
            return retVal.Body.FindAgreementsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<FindAgreementsResponse> AgreementApiSoap.FindAgreementsAsync(FindAgreementsRequest request) {
            return base.Channel.FindAgreementsAsync(request);
        }
        
        public System.Threading.Tasks.Task<FindAgreementsResponse> FindAgreementsAsync(ApiCredentials credentials, string conditions, string orderBy, System.Nullable<int> limit, System.Nullable<int> skip, System.Nullable<bool> isOpen, ArrayOfString returnFields) {
            FindAgreementsRequest inValue = new FindAgreementsRequest();
            inValue.Body = new FindAgreementsRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.conditions = conditions;
            inValue.Body.orderBy = orderBy;
            inValue.Body.limit = limit;
            inValue.Body.skip = skip;
            inValue.Body.isOpen = isOpen;
            inValue.Body.returnFields = returnFields;
            return ((AgreementApiSoap)(this)).FindAgreementsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AddOrUpdateAgreementResponse AgreementApiSoap.AddOrUpdateAgreement(AddOrUpdateAgreementRequest request) {
            return base.Channel.AddOrUpdateAgreement(request);
        }
        
        public Agreement AddOrUpdateAgreement(ApiCredentials credentials, Agreement agreement) {
            AddOrUpdateAgreementRequest inValue = new AddOrUpdateAgreementRequest();
            inValue.Body = new AddOrUpdateAgreementRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.agreement = agreement;
            AddOrUpdateAgreementResponse retVal = ((AgreementApiSoap)(this)).AddOrUpdateAgreement(inValue);
            return retVal.Body.AddOrUpdateAgreementResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AddOrUpdateAgreementResponse> AgreementApiSoap.AddOrUpdateAgreementAsync(AddOrUpdateAgreementRequest request) {
            return base.Channel.AddOrUpdateAgreementAsync(request);
        }
        
        public System.Threading.Tasks.Task<AddOrUpdateAgreementResponse> AddOrUpdateAgreementAsync(ApiCredentials credentials, Agreement agreement) {
            AddOrUpdateAgreementRequest inValue = new AddOrUpdateAgreementRequest();
            inValue.Body = new AddOrUpdateAgreementRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.agreement = agreement;
            return ((AgreementApiSoap)(this)).AddOrUpdateAgreementAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAgreementAdditionResponse AgreementApiSoap.GetAgreementAddition(GetAgreementAdditionRequest request) {
            return base.Channel.GetAgreementAddition(request);
        }
        
        public AgreementAddition GetAgreementAddition(ApiCredentials credentials, int id) {
            GetAgreementAdditionRequest inValue = new GetAgreementAdditionRequest();
            inValue.Body = new GetAgreementAdditionRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            GetAgreementAdditionResponse retVal = ((AgreementApiSoap)(this)).GetAgreementAddition(inValue);
            return retVal.Body.GetAgreementAdditionResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetAgreementAdditionResponse> AgreementApiSoap.GetAgreementAdditionAsync(GetAgreementAdditionRequest request) {
            return base.Channel.GetAgreementAdditionAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetAgreementAdditionResponse> GetAgreementAdditionAsync(ApiCredentials credentials, int id) {
            GetAgreementAdditionRequest inValue = new GetAgreementAdditionRequest();
            inValue.Body = new GetAgreementAdditionRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            return ((AgreementApiSoap)(this)).GetAgreementAdditionAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AddOrUpdateAgreementAdditionResponse AgreementApiSoap.AddOrUpdateAgreementAddition(AddOrUpdateAgreementAdditionRequest request) {
            return base.Channel.AddOrUpdateAgreementAddition(request);
        }
        
        public AgreementAddition AddOrUpdateAgreementAddition(ApiCredentials credentials, AgreementAddition agreementAddition) {
            AddOrUpdateAgreementAdditionRequest inValue = new AddOrUpdateAgreementAdditionRequest();
            inValue.Body = new AddOrUpdateAgreementAdditionRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.agreementAddition = agreementAddition;
            AddOrUpdateAgreementAdditionResponse retVal = ((AgreementApiSoap)(this)).AddOrUpdateAgreementAddition(inValue);
            return retVal.Body.AddOrUpdateAgreementAdditionResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AddOrUpdateAgreementAdditionResponse> AgreementApiSoap.AddOrUpdateAgreementAdditionAsync(AddOrUpdateAgreementAdditionRequest request) {
            return base.Channel.AddOrUpdateAgreementAdditionAsync(request);
        }
        
        public System.Threading.Tasks.Task<AddOrUpdateAgreementAdditionResponse> AddOrUpdateAgreementAdditionAsync(ApiCredentials credentials, AgreementAddition agreementAddition) {
            AddOrUpdateAgreementAdditionRequest inValue = new AddOrUpdateAgreementAdditionRequest();
            inValue.Body = new AddOrUpdateAgreementAdditionRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.agreementAddition = agreementAddition;
            return ((AgreementApiSoap)(this)).AddOrUpdateAgreementAdditionAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FindAgreementAdditionsResponse AgreementApiSoap.FindAgreementAdditions(FindAgreementAdditionsRequest request) {
            return base.Channel.FindAgreementAdditions(request);
        }
        
        public System.Collections.Generic.List<AgreementAdditionFindResult> FindAgreementAdditions(ApiCredentials credentials, string conditions, string orderBy, System.Nullable<int> limit, System.Nullable<int> skip, System.Nullable<bool> isOpen, ArrayOfString returnFields) {
            FindAgreementAdditionsRequest inValue = new FindAgreementAdditionsRequest();
            inValue.Body = new FindAgreementAdditionsRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.conditions = conditions;
            inValue.Body.orderBy = orderBy;
            inValue.Body.limit = limit;
            inValue.Body.skip = skip;
            inValue.Body.isOpen = isOpen;
            inValue.Body.returnFields = returnFields;
            FindAgreementAdditionsResponse retVal = ((AgreementApiSoap)(this)).FindAgreementAdditions(inValue);
            return retVal.Body.FindAgreementAdditionsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<FindAgreementAdditionsResponse> AgreementApiSoap.FindAgreementAdditionsAsync(FindAgreementAdditionsRequest request) {
            return base.Channel.FindAgreementAdditionsAsync(request);
        }
        
        public System.Threading.Tasks.Task<FindAgreementAdditionsResponse> FindAgreementAdditionsAsync(ApiCredentials credentials, string conditions, string orderBy, System.Nullable<int> limit, System.Nullable<int> skip, System.Nullable<bool> isOpen, ArrayOfString returnFields) {
            FindAgreementAdditionsRequest inValue = new FindAgreementAdditionsRequest();
            inValue.Body = new FindAgreementAdditionsRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.conditions = conditions;
            inValue.Body.orderBy = orderBy;
            inValue.Body.limit = limit;
            inValue.Body.skip = skip;
            inValue.Body.isOpen = isOpen;
            inValue.Body.returnFields = returnFields;
            return ((AgreementApiSoap)(this)).FindAgreementAdditionsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DeleteAgreementAdditionResponse AgreementApiSoap.DeleteAgreementAddition(DeleteAgreementAdditionRequest request) {
            return base.Channel.DeleteAgreementAddition(request);
        }
        
        public void DeleteAgreementAddition(ApiCredentials credentials, int id) {
            DeleteAgreementAdditionRequest inValue = new DeleteAgreementAdditionRequest();
            inValue.Body = new DeleteAgreementAdditionRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            ((AgreementApiSoap)(this)).DeleteAgreementAddition(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DeleteAgreementAdditionResponse> AgreementApiSoap.DeleteAgreementAdditionAsync(DeleteAgreementAdditionRequest request) {
            return base.Channel.DeleteAgreementAdditionAsync(request);
        }
        
        public System.Threading.Tasks.Task<DeleteAgreementAdditionResponse> DeleteAgreementAdditionAsync(ApiCredentials credentials, int id) {
            DeleteAgreementAdditionRequest inValue = new DeleteAgreementAdditionRequest();
            inValue.Body = new DeleteAgreementAdditionRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            return ((AgreementApiSoap)(this)).DeleteAgreementAdditionAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAgreementWorkRoleExclusionResponse AgreementApiSoap.GetAgreementWorkRoleExclusion(GetAgreementWorkRoleExclusionRequest request) {
            return base.Channel.GetAgreementWorkRoleExclusion(request);
        }
        
        public AgreementWorkRoleExclusion GetAgreementWorkRoleExclusion(ApiCredentials credentials, int id) {
            GetAgreementWorkRoleExclusionRequest inValue = new GetAgreementWorkRoleExclusionRequest();
            inValue.Body = new GetAgreementWorkRoleExclusionRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            GetAgreementWorkRoleExclusionResponse retVal = ((AgreementApiSoap)(this)).GetAgreementWorkRoleExclusion(inValue);
            return retVal.Body.GetAgreementWorkRoleExclusionResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetAgreementWorkRoleExclusionResponse> AgreementApiSoap.GetAgreementWorkRoleExclusionAsync(GetAgreementWorkRoleExclusionRequest request) {
            return base.Channel.GetAgreementWorkRoleExclusionAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetAgreementWorkRoleExclusionResponse> GetAgreementWorkRoleExclusionAsync(ApiCredentials credentials, int id) {
            GetAgreementWorkRoleExclusionRequest inValue = new GetAgreementWorkRoleExclusionRequest();
            inValue.Body = new GetAgreementWorkRoleExclusionRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            return ((AgreementApiSoap)(this)).GetAgreementWorkRoleExclusionAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAgreementWorkTypeExclusionResponse AgreementApiSoap.GetAgreementWorkTypeExclusion(GetAgreementWorkTypeExclusionRequest request) {
            return base.Channel.GetAgreementWorkTypeExclusion(request);
        }
        
        public AgreementWorkTypeExclusion GetAgreementWorkTypeExclusion(ApiCredentials credentials, int id) {
            GetAgreementWorkTypeExclusionRequest inValue = new GetAgreementWorkTypeExclusionRequest();
            inValue.Body = new GetAgreementWorkTypeExclusionRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            GetAgreementWorkTypeExclusionResponse retVal = ((AgreementApiSoap)(this)).GetAgreementWorkTypeExclusion(inValue);
            return retVal.Body.GetAgreementWorkTypeExclusionResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetAgreementWorkTypeExclusionResponse> AgreementApiSoap.GetAgreementWorkTypeExclusionAsync(GetAgreementWorkTypeExclusionRequest request) {
            return base.Channel.GetAgreementWorkTypeExclusionAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetAgreementWorkTypeExclusionResponse> GetAgreementWorkTypeExclusionAsync(ApiCredentials credentials, int id) {
            GetAgreementWorkTypeExclusionRequest inValue = new GetAgreementWorkTypeExclusionRequest();
            inValue.Body = new GetAgreementWorkTypeExclusionRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            return ((AgreementApiSoap)(this)).GetAgreementWorkTypeExclusionAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FindAgreementExclusionsResponse AgreementApiSoap.FindAgreementExclusions(FindAgreementExclusionsRequest request) {
            return base.Channel.FindAgreementExclusions(request);
        }
        
        public System.Collections.Generic.List<AgreementExclusionFindResult> FindAgreementExclusions(ApiCredentials credentials, string conditions, string orderBy, System.Nullable<int> limit, System.Nullable<int> skip, System.Nullable<bool> isOpen, ArrayOfString returnFields) {
            FindAgreementExclusionsRequest inValue = new FindAgreementExclusionsRequest();
            inValue.Body = new FindAgreementExclusionsRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.conditions = conditions;
            inValue.Body.orderBy = orderBy;
            inValue.Body.limit = limit;
            inValue.Body.skip = skip;
            inValue.Body.isOpen = isOpen;
            inValue.Body.returnFields = returnFields;
            FindAgreementExclusionsResponse retVal = ((AgreementApiSoap)(this)).FindAgreementExclusions(inValue);
            return retVal.Body.FindAgreementExclusionsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<FindAgreementExclusionsResponse> AgreementApiSoap.FindAgreementExclusionsAsync(FindAgreementExclusionsRequest request) {
            return base.Channel.FindAgreementExclusionsAsync(request);
        }
        
        public System.Threading.Tasks.Task<FindAgreementExclusionsResponse> FindAgreementExclusionsAsync(ApiCredentials credentials, string conditions, string orderBy, System.Nullable<int> limit, System.Nullable<int> skip, System.Nullable<bool> isOpen, ArrayOfString returnFields) {
            FindAgreementExclusionsRequest inValue = new FindAgreementExclusionsRequest();
            inValue.Body = new FindAgreementExclusionsRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.conditions = conditions;
            inValue.Body.orderBy = orderBy;
            inValue.Body.limit = limit;
            inValue.Body.skip = skip;
            inValue.Body.isOpen = isOpen;
            inValue.Body.returnFields = returnFields;
            return ((AgreementApiSoap)(this)).FindAgreementExclusionsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AddOrRemoveAgreementWorkTypeExclusionResponse AgreementApiSoap.AddOrRemoveAgreementWorkTypeExclusion(AddOrRemoveAgreementWorkTypeExclusionRequest request) {
            return base.Channel.AddOrRemoveAgreementWorkTypeExclusion(request);
        }
        
        public System.Collections.Generic.List<AgreementWorkTypeExclusion> AddOrRemoveAgreementWorkTypeExclusion(ApiCredentials credentials, System.Collections.Generic.List<AgreementWorkTypeExclusion> agreementWorkTypeExclusion) {
            AddOrRemoveAgreementWorkTypeExclusionRequest inValue = new AddOrRemoveAgreementWorkTypeExclusionRequest();
            inValue.Body = new AddOrRemoveAgreementWorkTypeExclusionRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.agreementWorkTypeExclusion = agreementWorkTypeExclusion;
            AddOrRemoveAgreementWorkTypeExclusionResponse retVal = ((AgreementApiSoap)(this)).AddOrRemoveAgreementWorkTypeExclusion(inValue);
            return retVal.Body.AddOrRemoveAgreementWorkTypeExclusionResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AddOrRemoveAgreementWorkTypeExclusionResponse> AgreementApiSoap.AddOrRemoveAgreementWorkTypeExclusionAsync(AddOrRemoveAgreementWorkTypeExclusionRequest request) {
            return base.Channel.AddOrRemoveAgreementWorkTypeExclusionAsync(request);
        }
        
        public System.Threading.Tasks.Task<AddOrRemoveAgreementWorkTypeExclusionResponse> AddOrRemoveAgreementWorkTypeExclusionAsync(ApiCredentials credentials, System.Collections.Generic.List<AgreementWorkTypeExclusion> agreementWorkTypeExclusion) {
            AddOrRemoveAgreementWorkTypeExclusionRequest inValue = new AddOrRemoveAgreementWorkTypeExclusionRequest();
            inValue.Body = new AddOrRemoveAgreementWorkTypeExclusionRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.agreementWorkTypeExclusion = agreementWorkTypeExclusion;
            return ((AgreementApiSoap)(this)).AddOrRemoveAgreementWorkTypeExclusionAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AddOrRemoveAgreementWorkRoleExclusionResponse AgreementApiSoap.AddOrRemoveAgreementWorkRoleExclusion(AddOrRemoveAgreementWorkRoleExclusionRequest request) {
            return base.Channel.AddOrRemoveAgreementWorkRoleExclusion(request);
        }
        
        public System.Collections.Generic.List<AgreementWorkRoleExclusion> AddOrRemoveAgreementWorkRoleExclusion(ApiCredentials credentials, System.Collections.Generic.List<AgreementWorkRoleExclusion> agreementWorkRoleExclusion) {
            AddOrRemoveAgreementWorkRoleExclusionRequest inValue = new AddOrRemoveAgreementWorkRoleExclusionRequest();
            inValue.Body = new AddOrRemoveAgreementWorkRoleExclusionRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.agreementWorkRoleExclusion = agreementWorkRoleExclusion;
            AddOrRemoveAgreementWorkRoleExclusionResponse retVal = ((AgreementApiSoap)(this)).AddOrRemoveAgreementWorkRoleExclusion(inValue);
            return retVal.Body.AddOrRemoveAgreementWorkRoleExclusionResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AddOrRemoveAgreementWorkRoleExclusionResponse> AgreementApiSoap.AddOrRemoveAgreementWorkRoleExclusionAsync(AddOrRemoveAgreementWorkRoleExclusionRequest request) {
            return base.Channel.AddOrRemoveAgreementWorkRoleExclusionAsync(request);
        }
        
        public System.Threading.Tasks.Task<AddOrRemoveAgreementWorkRoleExclusionResponse> AddOrRemoveAgreementWorkRoleExclusionAsync(ApiCredentials credentials, System.Collections.Generic.List<AgreementWorkRoleExclusion> agreementWorkRoleExclusion) {
            AddOrRemoveAgreementWorkRoleExclusionRequest inValue = new AddOrRemoveAgreementWorkRoleExclusionRequest();
            inValue.Body = new AddOrRemoveAgreementWorkRoleExclusionRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.agreementWorkRoleExclusion = agreementWorkRoleExclusion;
            return ((AgreementApiSoap)(this)).AddOrRemoveAgreementWorkRoleExclusionAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAgreementBoardDefaultResponse AgreementApiSoap.GetAgreementBoardDefault(GetAgreementBoardDefaultRequest request) {
            return base.Channel.GetAgreementBoardDefault(request);
        }
        
        public AgreementBoardDefault GetAgreementBoardDefault(ApiCredentials credentials, int id) {
            GetAgreementBoardDefaultRequest inValue = new GetAgreementBoardDefaultRequest();
            inValue.Body = new GetAgreementBoardDefaultRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            GetAgreementBoardDefaultResponse retVal = ((AgreementApiSoap)(this)).GetAgreementBoardDefault(inValue);
            return retVal.Body.GetAgreementBoardDefaultResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetAgreementBoardDefaultResponse> AgreementApiSoap.GetAgreementBoardDefaultAsync(GetAgreementBoardDefaultRequest request) {
            return base.Channel.GetAgreementBoardDefaultAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetAgreementBoardDefaultResponse> GetAgreementBoardDefaultAsync(ApiCredentials credentials, int id) {
            GetAgreementBoardDefaultRequest inValue = new GetAgreementBoardDefaultRequest();
            inValue.Body = new GetAgreementBoardDefaultRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            return ((AgreementApiSoap)(this)).GetAgreementBoardDefaultAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FindAgreementBoardDefaultsResponse AgreementApiSoap.FindAgreementBoardDefaults(FindAgreementBoardDefaultsRequest request) {
            return base.Channel.FindAgreementBoardDefaults(request);
        }
        
        public System.Collections.Generic.List<AgreementBoardDefaultFindResult> FindAgreementBoardDefaults(ApiCredentials credentials, string conditions, string orderBy, System.Nullable<int> limit, System.Nullable<int> skip, System.Nullable<bool> isOpen, ArrayOfString returnFields) {
            FindAgreementBoardDefaultsRequest inValue = new FindAgreementBoardDefaultsRequest();
            inValue.Body = new FindAgreementBoardDefaultsRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.conditions = conditions;
            inValue.Body.orderBy = orderBy;
            inValue.Body.limit = limit;
            inValue.Body.skip = skip;
            inValue.Body.isOpen = isOpen;
            inValue.Body.returnFields = returnFields;
            FindAgreementBoardDefaultsResponse retVal = ((AgreementApiSoap)(this)).FindAgreementBoardDefaults(inValue);
            return retVal.Body.FindAgreementBoardDefaultsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<FindAgreementBoardDefaultsResponse> AgreementApiSoap.FindAgreementBoardDefaultsAsync(FindAgreementBoardDefaultsRequest request) {
            return base.Channel.FindAgreementBoardDefaultsAsync(request);
        }
        
        public System.Threading.Tasks.Task<FindAgreementBoardDefaultsResponse> FindAgreementBoardDefaultsAsync(ApiCredentials credentials, string conditions, string orderBy, System.Nullable<int> limit, System.Nullable<int> skip, System.Nullable<bool> isOpen, ArrayOfString returnFields) {
            FindAgreementBoardDefaultsRequest inValue = new FindAgreementBoardDefaultsRequest();
            inValue.Body = new FindAgreementBoardDefaultsRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.conditions = conditions;
            inValue.Body.orderBy = orderBy;
            inValue.Body.limit = limit;
            inValue.Body.skip = skip;
            inValue.Body.isOpen = isOpen;
            inValue.Body.returnFields = returnFields;
            return ((AgreementApiSoap)(this)).FindAgreementBoardDefaultsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AddOrUpdateAgreementBoardDefaultResponse AgreementApiSoap.AddOrUpdateAgreementBoardDefault(AddOrUpdateAgreementBoardDefaultRequest request) {
            return base.Channel.AddOrUpdateAgreementBoardDefault(request);
        }
        
        public AgreementBoardDefault AddOrUpdateAgreementBoardDefault(ApiCredentials credentials, AgreementBoardDefault agreementBoardDefault) {
            AddOrUpdateAgreementBoardDefaultRequest inValue = new AddOrUpdateAgreementBoardDefaultRequest();
            inValue.Body = new AddOrUpdateAgreementBoardDefaultRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.agreementBoardDefault = agreementBoardDefault;
            AddOrUpdateAgreementBoardDefaultResponse retVal = ((AgreementApiSoap)(this)).AddOrUpdateAgreementBoardDefault(inValue);
            return retVal.Body.AddOrUpdateAgreementBoardDefaultResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AddOrUpdateAgreementBoardDefaultResponse> AgreementApiSoap.AddOrUpdateAgreementBoardDefaultAsync(AddOrUpdateAgreementBoardDefaultRequest request) {
            return base.Channel.AddOrUpdateAgreementBoardDefaultAsync(request);
        }
        
        public System.Threading.Tasks.Task<AddOrUpdateAgreementBoardDefaultResponse> AddOrUpdateAgreementBoardDefaultAsync(ApiCredentials credentials, AgreementBoardDefault agreementBoardDefault) {
            AddOrUpdateAgreementBoardDefaultRequest inValue = new AddOrUpdateAgreementBoardDefaultRequest();
            inValue.Body = new AddOrUpdateAgreementBoardDefaultRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.agreementBoardDefault = agreementBoardDefault;
            return ((AgreementApiSoap)(this)).AddOrUpdateAgreementBoardDefaultAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DeleteAgreementBoardDefaultResponse AgreementApiSoap.DeleteAgreementBoardDefault(DeleteAgreementBoardDefaultRequest request) {
            return base.Channel.DeleteAgreementBoardDefault(request);
        }
        
        public void DeleteAgreementBoardDefault(ApiCredentials credentials, int id) {
            DeleteAgreementBoardDefaultRequest inValue = new DeleteAgreementBoardDefaultRequest();
            inValue.Body = new DeleteAgreementBoardDefaultRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            ((AgreementApiSoap)(this)).DeleteAgreementBoardDefault(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DeleteAgreementBoardDefaultResponse> AgreementApiSoap.DeleteAgreementBoardDefaultAsync(DeleteAgreementBoardDefaultRequest request) {
            return base.Channel.DeleteAgreementBoardDefaultAsync(request);
        }
        
        public System.Threading.Tasks.Task<DeleteAgreementBoardDefaultResponse> DeleteAgreementBoardDefaultAsync(ApiCredentials credentials, int id) {
            DeleteAgreementBoardDefaultRequest inValue = new DeleteAgreementBoardDefaultRequest();
            inValue.Body = new DeleteAgreementBoardDefaultRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            return ((AgreementApiSoap)(this)).DeleteAgreementBoardDefaultAsync(inValue);
        }
    }
}
