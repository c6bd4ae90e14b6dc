namespace DorteRen.AgreementApiService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://velriren.com", ConfigurationName="AgreementApiService.AgreementApiSoap")]
    public interface AgreementApiSoap {
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetAgreementSite", ReplyAction="*")]
        GetAgreementSiteResponse GetAgreementSite(GetAgreementSiteRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetAgreementSite", ReplyAction="*")]
        System.Threading.Tasks.Task<GetAgreementSiteResponse> GetAgreementSiteAsync(GetAgreementSiteRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateAgreementSite", ReplyAction="*")]
        AddOrUpdateAgreementSiteResponse AddOrUpdateAgreementSite(AddOrUpdateAgreementSiteRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateAgreementSite", ReplyAction="*")]
        System.Threading.Tasks.Task<AddOrUpdateAgreementSiteResponse> AddOrUpdateAgreementSiteAsync(AddOrUpdateAgreementSiteRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindAgreementSites", ReplyAction="*")]
        FindAgreementSitesResponse FindAgreementSites(FindAgreementSitesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindAgreementSites", ReplyAction="*")]
        System.Threading.Tasks.Task<FindAgreementSitesResponse> FindAgreementSitesAsync(FindAgreementSitesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteAgreementSite", ReplyAction="*")]
        DeleteAgreementSiteResponse DeleteAgreementSite(DeleteAgreementSiteRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteAgreementSite", ReplyAction="*")]
        System.Threading.Tasks.Task<DeleteAgreementSiteResponse> DeleteAgreementSiteAsync(DeleteAgreementSiteRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetAgreementWorkType", ReplyAction="*")]
        GetAgreementWorkTypeResponse GetAgreementWorkType(GetAgreementWorkTypeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetAgreementWorkType", ReplyAction="*")]
        System.Threading.Tasks.Task<GetAgreementWorkTypeResponse> GetAgreementWorkTypeAsync(GetAgreementWorkTypeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateAgreementWorkType", ReplyAction="*")]
        AddOrUpdateAgreementWorkTypeResponse AddOrUpdateAgreementWorkType(AddOrUpdateAgreementWorkTypeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateAgreementWorkType", ReplyAction="*")]
        System.Threading.Tasks.Task<AddOrUpdateAgreementWorkTypeResponse> AddOrUpdateAgreementWorkTypeAsync(AddOrUpdateAgreementWorkTypeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindAgreementWorkTypes", ReplyAction="*")]
        FindAgreementWorkTypesResponse FindAgreementWorkTypes(FindAgreementWorkTypesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindAgreementWorkTypes", ReplyAction="*")]
        System.Threading.Tasks.Task<FindAgreementWorkTypesResponse> FindAgreementWorkTypesAsync(FindAgreementWorkTypesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteAgreementWorkType", ReplyAction="*")]
        DeleteAgreementWorkTypeResponse DeleteAgreementWorkType(DeleteAgreementWorkTypeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteAgreementWorkType", ReplyAction="*")]
        System.Threading.Tasks.Task<DeleteAgreementWorkTypeResponse> DeleteAgreementWorkTypeAsync(DeleteAgreementWorkTypeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetAgreementWorkRole", ReplyAction="*")]
        GetAgreementWorkRoleResponse GetAgreementWorkRole(GetAgreementWorkRoleRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetAgreementWorkRole", ReplyAction="*")]
        System.Threading.Tasks.Task<GetAgreementWorkRoleResponse> GetAgreementWorkRoleAsync(GetAgreementWorkRoleRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateAgreementWorkRole", ReplyAction="*")]
        AddOrUpdateAgreementWorkRoleResponse AddOrUpdateAgreementWorkRole(AddOrUpdateAgreementWorkRoleRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateAgreementWorkRole", ReplyAction="*")]
        System.Threading.Tasks.Task<AddOrUpdateAgreementWorkRoleResponse> AddOrUpdateAgreementWorkRoleAsync(AddOrUpdateAgreementWorkRoleRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindAgreementWorkRoles", ReplyAction="*")]
        FindAgreementWorkRolesResponse FindAgreementWorkRoles(FindAgreementWorkRolesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindAgreementWorkRoles", ReplyAction="*")]
        System.Threading.Tasks.Task<FindAgreementWorkRolesResponse> FindAgreementWorkRolesAsync(FindAgreementWorkRolesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteAgreementWorkRole", ReplyAction="*")]
        DeleteAgreementWorkRoleResponse DeleteAgreementWorkRole(DeleteAgreementWorkRoleRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteAgreementWorkRole", ReplyAction="*")]
        System.Threading.Tasks.Task<DeleteAgreementWorkRoleResponse> DeleteAgreementWorkRoleAsync(DeleteAgreementWorkRoleRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetAgreementAdjustment", ReplyAction="*")]
        GetAgreementAdjustmentResponse GetAgreementAdjustment(GetAgreementAdjustmentRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetAgreementAdjustment", ReplyAction="*")]
        System.Threading.Tasks.Task<GetAgreementAdjustmentResponse> GetAgreementAdjustmentAsync(GetAgreementAdjustmentRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateAgreementAdjustment", ReplyAction="*")]
        AddOrUpdateAgreementAdjustmentResponse AddOrUpdateAgreementAdjustment(AddOrUpdateAgreementAdjustmentRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateAgreementAdjustment", ReplyAction="*")]
        System.Threading.Tasks.Task<AddOrUpdateAgreementAdjustmentResponse> AddOrUpdateAgreementAdjustmentAsync(AddOrUpdateAgreementAdjustmentRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindAgreementAdjustments", ReplyAction="*")]
        FindAgreementAdjustmentsResponse FindAgreementAdjustments(FindAgreementAdjustmentsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindAgreementAdjustments", ReplyAction="*")]
        System.Threading.Tasks.Task<FindAgreementAdjustmentsResponse> FindAgreementAdjustmentsAsync(FindAgreementAdjustmentsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteAgreementAdjustment", ReplyAction="*")]
        DeleteAgreementAdjustmentResponse DeleteAgreementAdjustment(DeleteAgreementAdjustmentRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteAgreementAdjustment", ReplyAction="*")]
        System.Threading.Tasks.Task<DeleteAgreementAdjustmentResponse> DeleteAgreementAdjustmentAsync(DeleteAgreementAdjustmentRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetAgreement", ReplyAction="*")]
        GetAgreementResponse GetAgreement(GetAgreementRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetAgreement", ReplyAction="*")]
        System.Threading.Tasks.Task<GetAgreementResponse> GetAgreementAsync(GetAgreementRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteAgreement", ReplyAction="*")]
        DeleteAgreementResponse DeleteAgreement(DeleteAgreementRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteAgreement", ReplyAction="*")]
        System.Threading.Tasks.Task<DeleteAgreementResponse> DeleteAgreementAsync(DeleteAgreementRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindAgreements", ReplyAction="*")]
        FindAgreementsResponse FindAgreements(FindAgreementsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindAgreements", ReplyAction="*")]
        System.Threading.Tasks.Task<FindAgreementsResponse> FindAgreementsAsync(FindAgreementsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateAgreement", ReplyAction="*")]
        AddOrUpdateAgreementResponse AddOrUpdateAgreement(AddOrUpdateAgreementRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateAgreement", ReplyAction="*")]
        System.Threading.Tasks.Task<AddOrUpdateAgreementResponse> AddOrUpdateAgreementAsync(AddOrUpdateAgreementRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetAgreementAddition", ReplyAction="*")]
        GetAgreementAdditionResponse GetAgreementAddition(GetAgreementAdditionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetAgreementAddition", ReplyAction="*")]
        System.Threading.Tasks.Task<GetAgreementAdditionResponse> GetAgreementAdditionAsync(GetAgreementAdditionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateAgreementAddition", ReplyAction="*")]
        AddOrUpdateAgreementAdditionResponse AddOrUpdateAgreementAddition(AddOrUpdateAgreementAdditionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateAgreementAddition", ReplyAction="*")]
        System.Threading.Tasks.Task<AddOrUpdateAgreementAdditionResponse> AddOrUpdateAgreementAdditionAsync(AddOrUpdateAgreementAdditionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindAgreementAdditions", ReplyAction="*")]
        FindAgreementAdditionsResponse FindAgreementAdditions(FindAgreementAdditionsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindAgreementAdditions", ReplyAction="*")]
        System.Threading.Tasks.Task<FindAgreementAdditionsResponse> FindAgreementAdditionsAsync(FindAgreementAdditionsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteAgreementAddition", ReplyAction="*")]
        DeleteAgreementAdditionResponse DeleteAgreementAddition(DeleteAgreementAdditionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteAgreementAddition", ReplyAction="*")]
        System.Threading.Tasks.Task<DeleteAgreementAdditionResponse> DeleteAgreementAdditionAsync(DeleteAgreementAdditionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetAgreementWorkRoleExclusion", ReplyAction="*")]
        GetAgreementWorkRoleExclusionResponse GetAgreementWorkRoleExclusion(GetAgreementWorkRoleExclusionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetAgreementWorkRoleExclusion", ReplyAction="*")]
        System.Threading.Tasks.Task<GetAgreementWorkRoleExclusionResponse> GetAgreementWorkRoleExclusionAsync(GetAgreementWorkRoleExclusionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetAgreementWorkTypeExclusion", ReplyAction="*")]
        GetAgreementWorkTypeExclusionResponse GetAgreementWorkTypeExclusion(GetAgreementWorkTypeExclusionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetAgreementWorkTypeExclusion", ReplyAction="*")]
        System.Threading.Tasks.Task<GetAgreementWorkTypeExclusionResponse> GetAgreementWorkTypeExclusionAsync(GetAgreementWorkTypeExclusionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindAgreementExclusions", ReplyAction="*")]
        FindAgreementExclusionsResponse FindAgreementExclusions(FindAgreementExclusionsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindAgreementExclusions", ReplyAction="*")]
        System.Threading.Tasks.Task<FindAgreementExclusionsResponse> FindAgreementExclusionsAsync(FindAgreementExclusionsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrRemoveAgreementWorkTypeExclusion", ReplyAction="*")]
        AddOrRemoveAgreementWorkTypeExclusionResponse AddOrRemoveAgreementWorkTypeExclusion(AddOrRemoveAgreementWorkTypeExclusionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrRemoveAgreementWorkTypeExclusion", ReplyAction="*")]
        System.Threading.Tasks.Task<AddOrRemoveAgreementWorkTypeExclusionResponse> AddOrRemoveAgreementWorkTypeExclusionAsync(AddOrRemoveAgreementWorkTypeExclusionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrRemoveAgreementWorkRoleExclusion", ReplyAction="*")]
        AddOrRemoveAgreementWorkRoleExclusionResponse AddOrRemoveAgreementWorkRoleExclusion(AddOrRemoveAgreementWorkRoleExclusionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrRemoveAgreementWorkRoleExclusion", ReplyAction="*")]
        System.Threading.Tasks.Task<AddOrRemoveAgreementWorkRoleExclusionResponse> AddOrRemoveAgreementWorkRoleExclusionAsync(AddOrRemoveAgreementWorkRoleExclusionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetAgreementBoardDefault", ReplyAction="*")]
        GetAgreementBoardDefaultResponse GetAgreementBoardDefault(GetAgreementBoardDefaultRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetAgreementBoardDefault", ReplyAction="*")]
        System.Threading.Tasks.Task<GetAgreementBoardDefaultResponse> GetAgreementBoardDefaultAsync(GetAgreementBoardDefaultRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindAgreementBoardDefaults", ReplyAction="*")]
        FindAgreementBoardDefaultsResponse FindAgreementBoardDefaults(FindAgreementBoardDefaultsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindAgreementBoardDefaults", ReplyAction="*")]
        System.Threading.Tasks.Task<FindAgreementBoardDefaultsResponse> FindAgreementBoardDefaultsAsync(FindAgreementBoardDefaultsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateAgreementBoardDefault", ReplyAction="*")]
        AddOrUpdateAgreementBoardDefaultResponse AddOrUpdateAgreementBoardDefault(AddOrUpdateAgreementBoardDefaultRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateAgreementBoardDefault", ReplyAction="*")]
        System.Threading.Tasks.Task<AddOrUpdateAgreementBoardDefaultResponse> AddOrUpdateAgreementBoardDefaultAsync(AddOrUpdateAgreementBoardDefaultRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteAgreementBoardDefault", ReplyAction="*")]
        DeleteAgreementBoardDefaultResponse DeleteAgreementBoardDefault(DeleteAgreementBoardDefaultRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteAgreementBoardDefault", ReplyAction="*")]
        System.Threading.Tasks.Task<DeleteAgreementBoardDefaultResponse> DeleteAgreementBoardDefaultAsync(DeleteAgreementBoardDefaultRequest request);
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ApplicationCycle", Namespace="http://velriren.com")]
    public enum ApplicationCycle {
        
        [System.Runtime.Serialization.EnumMember()]
        Contract2Weeks,
        
        [System.Runtime.Serialization.EnumMember()]
        Contract4Weeks,
        
        [System.Runtime.Serialization.EnumMember()]
        ContractYear,
        
        [System.Runtime.Serialization.EnumMember()]
        CalendarMonth,
        
        [System.Runtime.Serialization.EnumMember()]
        CalendarQuarter,
        
        [System.Runtime.Serialization.EnumMember()]
        CalendarWeek,
        
        [System.Runtime.Serialization.EnumMember()]
        ContractQuarter,
        
        [System.Runtime.Serialization.EnumMember()]
        CalendarYear,
    }
}
