namespace DorteRen.OpportunityApiService {
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://velriren.com", ConfigurationName="OpportunityApiService.OpportunityApiSoap")]
    public interface OpportunityApiSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetOpportunity", ReplyAction="*")]
        GetOpportunityResponse GetOpportunity(GetOpportunityRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetOpportunity", ReplyAction="*")]
        System.Threading.Tasks.Task<GetOpportunityResponse> GetOpportunityAsync(GetOpportunityRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/LoadOpportunity", ReplyAction="*")]
        LoadOpportunityResponse LoadOpportunity(LoadOpportunityRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/LoadOpportunity", ReplyAction="*")]
        System.Threading.Tasks.Task<LoadOpportunityResponse> LoadOpportunityAsync(LoadOpportunityRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOpportunity", ReplyAction="*")]
        AddOpportunityResponse AddOpportunity(AddOpportunityRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOpportunity", ReplyAction="*")]
        System.Threading.Tasks.Task<AddOpportunityResponse> AddOpportunityAsync(AddOpportunityRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/UpdateOpportunity", ReplyAction="*")]
        UpdateOpportunityResponse UpdateOpportunity(UpdateOpportunityRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/UpdateOpportunity", ReplyAction="*")]
        System.Threading.Tasks.Task<UpdateOpportunityResponse> UpdateOpportunityAsync(UpdateOpportunityRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateOpportunity", ReplyAction="*")]
        AddOrUpdateOpportunityResponse AddOrUpdateOpportunity(AddOrUpdateOpportunityRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateOpportunity", ReplyAction="*")]
        System.Threading.Tasks.Task<AddOrUpdateOpportunityResponse> AddOrUpdateOpportunityAsync(AddOrUpdateOpportunityRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteOpportunity", ReplyAction="*")]
        DeleteOpportunityResponse DeleteOpportunity(DeleteOpportunityRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteOpportunity", ReplyAction="*")]
        System.Threading.Tasks.Task<DeleteOpportunityResponse> DeleteOpportunityAsync(DeleteOpportunityRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindOpportunities", ReplyAction="*")]
        FindOpportunitiesResponse FindOpportunities(FindOpportunitiesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindOpportunities", ReplyAction="*")]
        System.Threading.Tasks.Task<FindOpportunitiesResponse> FindOpportunitiesAsync(FindOpportunitiesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindOpportunityCount", ReplyAction="*")]
        FindOpportunityCountResponse FindOpportunityCount(FindOpportunityCountRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindOpportunityCount", ReplyAction="*")]
        System.Threading.Tasks.Task<FindOpportunityCountResponse> FindOpportunityCountAsync(FindOpportunityCountRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddForecastAndRecurringRevenue", ReplyAction="*")]
        AddForecastAndRecurringRevenueResponse AddForecastAndRecurringRevenue(AddForecastAndRecurringRevenueRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddForecastAndRecurringRevenue", ReplyAction="*")]
        System.Threading.Tasks.Task<AddForecastAndRecurringRevenueResponse> AddForecastAndRecurringRevenueAsync(AddForecastAndRecurringRevenueRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/UpdateForecastAndRecurringRevenue", ReplyAction="*")]
        UpdateForecastAndRecurringRevenueResponse UpdateForecastAndRecurringRevenue(UpdateForecastAndRecurringRevenueRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/UpdateForecastAndRecurringRevenue", ReplyAction="*")]
        System.Threading.Tasks.Task<UpdateForecastAndRecurringRevenueResponse> UpdateForecastAndRecurringRevenueAsync(UpdateForecastAndRecurringRevenueRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateForecastAndRecurringRevenue", ReplyAction="*")]
        AddOrUpdateForecastAndRecurringRevenueResponse AddOrUpdateForecastAndRecurringRevenue(AddOrUpdateForecastAndRecurringRevenueRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateForecastAndRecurringRevenue", ReplyAction="*")]
        System.Threading.Tasks.Task<AddOrUpdateForecastAndRecurringRevenueResponse> AddOrUpdateForecastAndRecurringRevenueAsync(AddOrUpdateForecastAndRecurringRevenueRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteForecast", ReplyAction="*")]
        DeleteForecastResponse DeleteForecast(DeleteForecastRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteForecast", ReplyAction="*")]
        System.Threading.Tasks.Task<DeleteForecastResponse> DeleteForecastAsync(DeleteForecastRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteRecurringRevenue", ReplyAction="*")]
        DeleteRecurringRevenueResponse DeleteRecurringRevenue(DeleteRecurringRevenueRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteRecurringRevenue", ReplyAction="*")]
        System.Threading.Tasks.Task<DeleteRecurringRevenueResponse> DeleteRecurringRevenueAsync(DeleteRecurringRevenueRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOpportunityItem", ReplyAction="*")]
        AddOpportunityItemResponse AddOpportunityItem(AddOpportunityItemRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOpportunityItem", ReplyAction="*")]
        System.Threading.Tasks.Task<AddOpportunityItemResponse> AddOpportunityItemAsync(AddOpportunityItemRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/UpdateOpportunityItem", ReplyAction="*")]
        UpdateOpportunityItemResponse UpdateOpportunityItem(UpdateOpportunityItemRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/UpdateOpportunityItem", ReplyAction="*")]
        System.Threading.Tasks.Task<UpdateOpportunityItemResponse> UpdateOpportunityItemAsync(UpdateOpportunityItemRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateOpportunityItem", ReplyAction="*")]
        AddOrUpdateOpportunityItemResponse AddOrUpdateOpportunityItem(AddOrUpdateOpportunityItemRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateOpportunityItem", ReplyAction="*")]
        System.Threading.Tasks.Task<AddOrUpdateOpportunityItemResponse> AddOrUpdateOpportunityItemAsync(AddOrUpdateOpportunityItemRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteOpportunityItem", ReplyAction="*")]
        DeleteOpportunityItemResponse DeleteOpportunityItem(DeleteOpportunityItemRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteOpportunityItem", ReplyAction="*")]
        System.Threading.Tasks.Task<DeleteOpportunityItemResponse> DeleteOpportunityItemAsync(DeleteOpportunityItemRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetOpportunityDocuments", ReplyAction="*")]
        GetOpportunityDocumentsResponse GetOpportunityDocuments(GetOpportunityDocumentsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetOpportunityDocuments", ReplyAction="*")]
        System.Threading.Tasks.Task<GetOpportunityDocumentsResponse> GetOpportunityDocumentsAsync(GetOpportunityDocumentsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteOpportunityDocument", ReplyAction="*")]
        DeleteOpportunityDocumentResponse DeleteOpportunityDocument(DeleteOpportunityDocumentRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteOpportunityDocument", ReplyAction="*")]
        System.Threading.Tasks.Task<DeleteOpportunityDocumentResponse> DeleteOpportunityDocumentAsync(DeleteOpportunityDocumentRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteOpportunityNote", ReplyAction="*")]
        DeleteOpportunityNoteResponse DeleteOpportunityNote(DeleteOpportunityNoteRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteOpportunityNote", ReplyAction="*")]
        System.Threading.Tasks.Task<DeleteOpportunityNoteResponse> DeleteOpportunityNoteAsync(DeleteOpportunityNoteRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOpportunityDocuments", ReplyAction="*")]
        AddOpportunityDocumentsResponse AddOpportunityDocuments(AddOpportunityDocumentsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOpportunityDocuments", ReplyAction="*")]
        System.Threading.Tasks.Task<AddOpportunityDocumentsResponse> AddOpportunityDocumentsAsync(AddOpportunityDocumentsRequest request);
    }
}
