namespace DorteRen.DocumentApiService {
    using System.Runtime.Serialization;
    using System;
    

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DocumentTableReference", Namespace="http://velriren.com")]
    public enum DocumentTableReference {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Agreement,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Company,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Configuration,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Contact,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Expense,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Opportunity,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PurchaseOrder,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Project,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SalesOrder,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ServiceTemplate,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Rma,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Ticket,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://velriren.com", ConfigurationName="DocumentApiService.DocumentApiSoap")]
    public interface DocumentApiSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddDocuments", ReplyAction="*")]
        AddDocumentsResponse AddDocuments(AddDocumentsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddDocuments", ReplyAction="*")]
        System.Threading.Tasks.Task<AddDocumentsResponse> AddDocumentsAsync(AddDocumentsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetDocument", ReplyAction="*")]
        GetDocumentResponse GetDocument(GetDocumentRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetDocument", ReplyAction="*")]
        System.Threading.Tasks.Task<GetDocumentResponse> GetDocumentAsync(GetDocumentRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteDocument", ReplyAction="*")]
        DeleteDocumentResponse DeleteDocument(DeleteDocumentRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteDocument", ReplyAction="*")]
        System.Threading.Tasks.Task<DeleteDocumentResponse> DeleteDocumentAsync(DeleteDocumentRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindDocuments", ReplyAction="*")]
        FindDocumentsResponse FindDocuments(FindDocumentsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindDocuments", ReplyAction="*")]
        System.Threading.Tasks.Task<FindDocumentsResponse> FindDocumentsAsync(FindDocumentsRequest request);
    }
}
