namespace DorteRen.CompanyApiService {
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://velriren.com", ConfigurationName="CompanyApiService.CompanyApiSoap")]
    public interface CompanyApiSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetCompany", ReplyAction="*")]
        GetCompanyResponse GetCompany(GetCompanyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetCompany", ReplyAction="*")]
        System.Threading.Tasks.Task<GetCompanyResponse> GetCompanyAsync(GetCompanyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/LoadCompany", ReplyAction="*")]
        LoadCompanyResponse LoadCompany(LoadCompanyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/LoadCompany", ReplyAction="*")]
        System.Threading.Tasks.Task<LoadCompanyResponse> LoadCompanyAsync(LoadCompanyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddCompany", ReplyAction="*")]
        AddCompanyResponse AddCompany(AddCompanyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddCompany", ReplyAction="*")]
        System.Threading.Tasks.Task<AddCompanyResponse> AddCompanyAsync(AddCompanyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/UpdateCompany", ReplyAction="*")]
        UpdateCompanyResponse UpdateCompany(UpdateCompanyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/UpdateCompany", ReplyAction="*")]
        System.Threading.Tasks.Task<UpdateCompanyResponse> UpdateCompanyAsync(UpdateCompanyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateCompany", ReplyAction="*")]
        AddOrUpdateCompanyResponse AddOrUpdateCompany(AddOrUpdateCompanyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateCompany", ReplyAction="*")]
        System.Threading.Tasks.Task<AddOrUpdateCompanyResponse> AddOrUpdateCompanyAsync(AddOrUpdateCompanyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteCompany", ReplyAction="*")]
        DeleteCompanyResponse DeleteCompany(DeleteCompanyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteCompany", ReplyAction="*")]
        System.Threading.Tasks.Task<DeleteCompanyResponse> DeleteCompanyAsync(DeleteCompanyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindCompanies", ReplyAction="*")]
        FindCompaniesResponse FindCompanies(FindCompaniesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindCompanies", ReplyAction="*")]
        System.Threading.Tasks.Task<FindCompaniesResponse> FindCompaniesAsync(FindCompaniesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/SetCompanyDefaultContact", ReplyAction="*")]
        SetCompanyDefaultContactResponse SetCompanyDefaultContact(SetCompanyDefaultContactRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/SetCompanyDefaultContact", ReplyAction="*")]
        System.Threading.Tasks.Task<SetCompanyDefaultContactResponse> SetCompanyDefaultContactAsync(SetCompanyDefaultContactRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetCompanyProfile", ReplyAction="*")]
        GetCompanyProfileResponse GetCompanyProfile(GetCompanyProfileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetCompanyProfile", ReplyAction="*")]
        System.Threading.Tasks.Task<GetCompanyProfileResponse> GetCompanyProfileAsync(GetCompanyProfileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/UpdateCompanyProfile", ReplyAction="*")]
        UpdateCompanyProfileResponse UpdateCompanyProfile(UpdateCompanyProfileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/UpdateCompanyProfile", ReplyAction="*")]
        System.Threading.Tasks.Task<UpdateCompanyProfileResponse> UpdateCompanyProfileAsync(UpdateCompanyProfileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetAllCompanyNotes", ReplyAction="*")]
        GetAllCompanyNotesResponse GetAllCompanyNotes(GetAllCompanyNotesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetAllCompanyNotes", ReplyAction="*")]
        System.Threading.Tasks.Task<GetAllCompanyNotesResponse> GetAllCompanyNotesAsync(GetAllCompanyNotesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetCompanyNote", ReplyAction="*")]
        GetCompanyNoteResponse GetCompanyNote(GetCompanyNoteRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetCompanyNote", ReplyAction="*")]
        System.Threading.Tasks.Task<GetCompanyNoteResponse> GetCompanyNoteAsync(GetCompanyNoteRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateCompanyNote", ReplyAction="*")]
        AddOrUpdateCompanyNoteResponse AddOrUpdateCompanyNote(AddOrUpdateCompanyNoteRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateCompanyNote", ReplyAction="*")]
        System.Threading.Tasks.Task<AddOrUpdateCompanyNoteResponse> AddOrUpdateCompanyNoteAsync(AddOrUpdateCompanyNoteRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteCompanyNote", ReplyAction="*")]
        DeleteCompanyNoteResponse DeleteCompanyNote(DeleteCompanyNoteRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteCompanyNote", ReplyAction="*")]
        System.Threading.Tasks.Task<DeleteCompanyNoteResponse> DeleteCompanyNoteAsync(DeleteCompanyNoteRequest request);
    }
}
