namespace DorteRen.ServiceTicketApiService {
    using System.Runtime.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="KbSearchType", Namespace="http://velriren.com")]
    public enum KbSearchType : int {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Any = 0,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        All = 1,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Exact = 2,
    }
}
namespace DorteRen.ServiceTicketApiService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://velriren.com", ConfigurationName="ServiceTicketApiService.ServiceTicketApiSoap")]
    public interface ServiceTicketApiSoap {
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetServiceTicket", ReplyAction="*")]
        GetServiceTicketResponse GetServiceTicket(GetServiceTicketRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetServiceTicket", ReplyAction="*")]
        System.Threading.Tasks.Task<GetServiceTicketResponse> GetServiceTicketAsync(GetServiceTicketRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/LoadServiceTicket", ReplyAction="*")]
        LoadServiceTicketResponse LoadServiceTicket(LoadServiceTicketRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/LoadServiceTicket", ReplyAction="*")]
        System.Threading.Tasks.Task<LoadServiceTicketResponse> LoadServiceTicketAsync(LoadServiceTicketRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddServiceTicketViaManagedIdentifier", ReplyAction="*")]
        AddServiceTicketViaManagedIdentifierResponse AddServiceTicketViaManagedIdentifier(AddServiceTicketViaManagedIdentifierRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddServiceTicketViaManagedIdentifier", ReplyAction="*")]
        System.Threading.Tasks.Task<AddServiceTicketViaManagedIdentifierResponse> AddServiceTicketViaManagedIdentifierAsync(AddServiceTicketViaManagedIdentifierRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/UpdateServiceTicketViaManagedIdentifier", ReplyAction="*")]
        UpdateServiceTicketViaManagedIdentifierResponse UpdateServiceTicketViaManagedIdentifier(UpdateServiceTicketViaManagedIdentifierRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/UpdateServiceTicketViaManagedIdentifier", ReplyAction="*")]
        System.Threading.Tasks.Task<UpdateServiceTicketViaManagedIdentifierResponse> UpdateServiceTicketViaManagedIdentifierAsync(UpdateServiceTicketViaManagedIdentifierRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateServiceTicketViaManagedIdentifier", ReplyAction="*")]
        AddOrUpdateServiceTicketViaManagedIdentifierResponse AddOrUpdateServiceTicketViaManagedIdentifier(AddOrUpdateServiceTicketViaManagedIdentifierRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateServiceTicketViaManagedIdentifier", ReplyAction="*")]
        System.Threading.Tasks.Task<AddOrUpdateServiceTicketViaManagedIdentifierResponse> AddOrUpdateServiceTicketViaManagedIdentifierAsync(AddOrUpdateServiceTicketViaManagedIdentifierRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddServiceTicketViaCompanyIdentifier", ReplyAction="*")]
        AddServiceTicketViaCompanyIdentifierResponse AddServiceTicketViaCompanyIdentifier(AddServiceTicketViaCompanyIdentifierRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddServiceTicketViaCompanyIdentifier", ReplyAction="*")]
        System.Threading.Tasks.Task<AddServiceTicketViaCompanyIdentifierResponse> AddServiceTicketViaCompanyIdentifierAsync(AddServiceTicketViaCompanyIdentifierRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/UpdateServiceTicketViaCompanyIdentifier", ReplyAction="*")]
        UpdateServiceTicketViaCompanyIdentifierResponse UpdateServiceTicketViaCompanyIdentifier(UpdateServiceTicketViaCompanyIdentifierRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/UpdateServiceTicketViaCompanyIdentifier", ReplyAction="*")]
        System.Threading.Tasks.Task<UpdateServiceTicketViaCompanyIdentifierResponse> UpdateServiceTicketViaCompanyIdentifierAsync(UpdateServiceTicketViaCompanyIdentifierRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateServiceTicketViaCompanyIdentifier", ReplyAction="*")]
        AddOrUpdateServiceTicketViaCompanyIdentifierResponse AddOrUpdateServiceTicketViaCompanyIdentifier(AddOrUpdateServiceTicketViaCompanyIdentifierRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateServiceTicketViaCompanyIdentifier", ReplyAction="*")]
        System.Threading.Tasks.Task<AddOrUpdateServiceTicketViaCompanyIdentifierResponse> AddOrUpdateServiceTicketViaCompanyIdentifierAsync(AddOrUpdateServiceTicketViaCompanyIdentifierRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteServiceTicket", ReplyAction="*")]
        DeleteServiceTicketResponse DeleteServiceTicket(DeleteServiceTicketRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteServiceTicket", ReplyAction="*")]
        System.Threading.Tasks.Task<DeleteServiceTicketResponse> DeleteServiceTicketAsync(DeleteServiceTicketRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindServiceTickets", ReplyAction="*")]
        FindServiceTicketsResponse FindServiceTickets(FindServiceTicketsRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindServiceTickets", ReplyAction="*")]
        System.Threading.Tasks.Task<FindServiceTicketsResponse> FindServiceTicketsAsync(FindServiceTicketsRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindServiceTicketCount", ReplyAction="*")]
        FindServiceTicketCountResponse FindServiceTicketCount(FindServiceTicketCountRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindServiceTicketCount", ReplyAction="*")]
        System.Threading.Tasks.Task<FindServiceTicketCountResponse> FindServiceTicketCountAsync(FindServiceTicketCountRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetServiceStatuses", ReplyAction="*")]
        GetServiceStatusesResponse GetServiceStatuses(GetServiceStatusesRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetServiceStatuses", ReplyAction="*")]
        System.Threading.Tasks.Task<GetServiceStatusesResponse> GetServiceStatusesAsync(GetServiceStatusesRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/SearchKnowledgebase", ReplyAction="*")]
        SearchKnowledgebaseResponse SearchKnowledgebase(SearchKnowledgebaseRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/SearchKnowledgebase", ReplyAction="*")]
        System.Threading.Tasks.Task<SearchKnowledgebaseResponse> SearchKnowledgebaseAsync(SearchKnowledgebaseRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/SearchKnowledgebaseCount", ReplyAction="*")]
        SearchKnowledgebaseCountResponse SearchKnowledgebaseCount(SearchKnowledgebaseCountRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/SearchKnowledgebaseCount", ReplyAction="*")]
        System.Threading.Tasks.Task<SearchKnowledgebaseCountResponse> SearchKnowledgebaseCountAsync(SearchKnowledgebaseCountRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteTicketDocument", ReplyAction="*")]
        DeleteTicketDocumentResponse DeleteTicketDocument(DeleteTicketDocumentRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteTicketDocument", ReplyAction="*")]
        System.Threading.Tasks.Task<DeleteTicketDocumentResponse> DeleteTicketDocumentAsync(DeleteTicketDocumentRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetTicketProductList", ReplyAction="*")]
        GetTicketProductListResponse GetTicketProductList(GetTicketProductListRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetTicketProductList", ReplyAction="*")]
        System.Threading.Tasks.Task<GetTicketProductListResponse> GetTicketProductListAsync(GetTicketProductListRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddTicketProduct", ReplyAction="*")]
        AddTicketProductResponse AddTicketProduct(AddTicketProductRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddTicketProduct", ReplyAction="*")]
        System.Threading.Tasks.Task<AddTicketProductResponse> AddTicketProductAsync(AddTicketProductRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/UpdateTicketProduct", ReplyAction="*")]
        UpdateTicketProductResponse UpdateTicketProduct(UpdateTicketProductRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/UpdateTicketProduct", ReplyAction="*")]
        System.Threading.Tasks.Task<UpdateTicketProductResponse> UpdateTicketProductAsync(UpdateTicketProductRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateTicketProduct", ReplyAction="*")]
        AddOrUpdateTicketProductResponse AddOrUpdateTicketProduct(AddOrUpdateTicketProductRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateTicketProduct", ReplyAction="*")]
        System.Threading.Tasks.Task<AddOrUpdateTicketProductResponse> AddOrUpdateTicketProductAsync(AddOrUpdateTicketProductRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteTicketProduct", ReplyAction="*")]
        DeleteTicketProductResponse DeleteTicketProduct(DeleteTicketProductRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteTicketProduct", ReplyAction="*")]
        System.Threading.Tasks.Task<DeleteTicketProductResponse> DeleteTicketProductAsync(DeleteTicketProductRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetTicketDocuments", ReplyAction="*")]
        GetTicketDocumentsResponse GetTicketDocuments(GetTicketDocumentsRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetTicketDocuments", ReplyAction="*")]
        System.Threading.Tasks.Task<GetTicketDocumentsResponse> GetTicketDocumentsAsync(GetTicketDocumentsRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetDocument", ReplyAction="*")]
        GetDocumentResponse GetDocument(GetDocumentRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetDocument", ReplyAction="*")]
        System.Threading.Tasks.Task<GetDocumentResponse> GetDocumentAsync(GetDocumentRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateTicketNote", ReplyAction="*")]
        AddOrUpdateTicketNoteResponse AddOrUpdateTicketNote(AddOrUpdateTicketNoteRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateTicketNote", ReplyAction="*")]
        System.Threading.Tasks.Task<AddOrUpdateTicketNoteResponse> AddOrUpdateTicketNoteAsync(AddOrUpdateTicketNoteRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddTicketDocuments", ReplyAction="*")]
        AddTicketDocumentsResponse AddTicketDocuments(AddTicketDocumentsRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddTicketDocuments", ReplyAction="*")]
        System.Threading.Tasks.Task<AddTicketDocumentsResponse> AddTicketDocumentsAsync(AddTicketDocumentsRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddServiceTicketToKnowledgebase", ReplyAction="*")]
        AddServiceTicketToKnowledgebaseResponse AddServiceTicketToKnowledgebase(AddServiceTicketToKnowledgebaseRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddServiceTicketToKnowledgebase", ReplyAction="*")]
        System.Threading.Tasks.Task<AddServiceTicketToKnowledgebaseResponse> AddServiceTicketToKnowledgebaseAsync(AddServiceTicketToKnowledgebaseRequest request);
    }
}
