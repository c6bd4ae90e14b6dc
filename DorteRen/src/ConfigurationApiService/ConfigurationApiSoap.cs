namespace DorteRen.ConfigurationApiService {
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://velriren.com", ConfigurationName="ConfigurationApiService.ConfigurationApiSoap")]
    public interface ConfigurationApiSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetConfiguration", ReplyAction="*")]
        GetConfigurationResponse GetConfiguration(GetConfigurationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetConfiguration", ReplyAction="*")]
        System.Threading.Tasks.Task<GetConfigurationResponse> GetConfigurationAsync(GetConfigurationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/LoadConfiguration", ReplyAction="*")]
        LoadConfigurationResponse LoadConfiguration(LoadConfigurationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/LoadConfiguration", ReplyAction="*")]
        System.Threading.Tasks.Task<LoadConfigurationResponse> LoadConfigurationAsync(LoadConfigurationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindConfigurations", ReplyAction="*")]
        FindConfigurationsResponse FindConfigurations(FindConfigurationsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindConfigurations", ReplyAction="*")]
        System.Threading.Tasks.Task<FindConfigurationsResponse> FindConfigurationsAsync(FindConfigurationsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindConfigurationCount", ReplyAction="*")]
        FindConfigurationCountResponse FindConfigurationCount(FindConfigurationCountRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindConfigurationCount", ReplyAction="*")]
        System.Threading.Tasks.Task<FindConfigurationCountResponse> FindConfigurationCountAsync(FindConfigurationCountRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddConfiguration", ReplyAction="*")]
        AddConfigurationResponse AddConfiguration(AddConfigurationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddConfiguration", ReplyAction="*")]
        System.Threading.Tasks.Task<AddConfigurationResponse> AddConfigurationAsync(AddConfigurationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/UpdateConfiguration", ReplyAction="*")]
        UpdateConfigurationResponse UpdateConfiguration(UpdateConfigurationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/UpdateConfiguration", ReplyAction="*")]
        System.Threading.Tasks.Task<UpdateConfigurationResponse> UpdateConfigurationAsync(UpdateConfigurationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateConfiguration", ReplyAction="*")]
        AddOrUpdateConfigurationResponse AddOrUpdateConfiguration(AddOrUpdateConfigurationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateConfiguration", ReplyAction="*")]
        System.Threading.Tasks.Task<AddOrUpdateConfigurationResponse> AddOrUpdateConfigurationAsync(AddOrUpdateConfigurationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteConfiguration", ReplyAction="*")]
        DeleteConfigurationResponse DeleteConfiguration(DeleteConfigurationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteConfiguration", ReplyAction="*")]
        System.Threading.Tasks.Task<DeleteConfigurationResponse> DeleteConfigurationAsync(DeleteConfigurationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindConfigurationTypes", ReplyAction="*")]
        FindConfigurationTypesResponse FindConfigurationTypes(FindConfigurationTypesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindConfigurationTypes", ReplyAction="*")]
        System.Threading.Tasks.Task<FindConfigurationTypesResponse> FindConfigurationTypesAsync(FindConfigurationTypesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetConfigurationType", ReplyAction="*")]
        GetConfigurationTypeResponse GetConfigurationType(GetConfigurationTypeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetConfigurationType", ReplyAction="*")]
        System.Threading.Tasks.Task<GetConfigurationTypeResponse> GetConfigurationTypeAsync(GetConfigurationTypeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/LoadConfigurationType", ReplyAction="*")]
        LoadConfigurationTypeResponse LoadConfigurationType(LoadConfigurationTypeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/LoadConfigurationType", ReplyAction="*")]
        System.Threading.Tasks.Task<LoadConfigurationTypeResponse> LoadConfigurationTypeAsync(LoadConfigurationTypeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/UpdateConfigurationType", ReplyAction="*")]
        UpdateConfigurationTypeResponse UpdateConfigurationType(UpdateConfigurationTypeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/UpdateConfigurationType", ReplyAction="*")]
        System.Threading.Tasks.Task<UpdateConfigurationTypeResponse> UpdateConfigurationTypeAsync(UpdateConfigurationTypeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddConfigurationType", ReplyAction="*")]
        AddConfigurationTypeResponse AddConfigurationType(AddConfigurationTypeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddConfigurationType", ReplyAction="*")]
        System.Threading.Tasks.Task<AddConfigurationTypeResponse> AddConfigurationTypeAsync(AddConfigurationTypeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateConfigurationType", ReplyAction="*")]
        AddOrUpdateConfigurationTypeResponse AddOrUpdateConfigurationType(AddOrUpdateConfigurationTypeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateConfigurationType", ReplyAction="*")]
        System.Threading.Tasks.Task<AddOrUpdateConfigurationTypeResponse> AddOrUpdateConfigurationTypeAsync(AddOrUpdateConfigurationTypeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteConfigurationType", ReplyAction="*")]
        DeleteConfigurationTypeResponse DeleteConfigurationType(DeleteConfigurationTypeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteConfigurationType", ReplyAction="*")]
        System.Threading.Tasks.Task<DeleteConfigurationTypeResponse> DeleteConfigurationTypeAsync(DeleteConfigurationTypeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteConfigurationTypeQuestion", ReplyAction="*")]
        DeleteConfigurationTypeQuestionResponse DeleteConfigurationTypeQuestion(DeleteConfigurationTypeQuestionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteConfigurationTypeQuestion", ReplyAction="*")]
        System.Threading.Tasks.Task<DeleteConfigurationTypeQuestionResponse> DeleteConfigurationTypeQuestionAsync(DeleteConfigurationTypeQuestionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeletePossibleResponse", ReplyAction="*")]
        DeletePossibleResponseResponse DeletePossibleResponse(DeletePossibleResponseRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeletePossibleResponse", ReplyAction="*")]
        System.Threading.Tasks.Task<DeletePossibleResponseResponse> DeletePossibleResponseAsync(DeletePossibleResponseRequest request);
    }
}
