namespace DorteRen.InvoiceApiService {
    using System.Runtime.Serialization;
    using System;
    

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ApiGender", Namespace="http://velriren.com")]
    public enum ApiGender {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Male,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Female,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unspecified,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ApplyToType", Namespace="http://velriren.com")]
    public enum ApplyToType {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        All,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Agreement,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Project,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ProjectPhase,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SalesOrder,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Ticket,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CommunicationType", Namespace="http://velriren.com")]
    public enum CommunicationType {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EmailAddress,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PhoneNumber,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FaxNumber,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://velriren.com", ConfigurationName="InvoiceApiService.InvoiceApiSoap")]
    public interface InvoiceApiSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetInvoice", ReplyAction="*")]
        GetInvoiceResponse GetInvoice(GetInvoiceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetInvoice", ReplyAction="*")]
        System.Threading.Tasks.Task<GetInvoiceResponse> GetInvoiceAsync(GetInvoiceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/LoadInvoice", ReplyAction="*")]
        LoadInvoiceResponse LoadInvoice(LoadInvoiceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/LoadInvoice", ReplyAction="*")]
        System.Threading.Tasks.Task<LoadInvoiceResponse> LoadInvoiceAsync(LoadInvoiceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetInvoiceByInvoiceNumber", ReplyAction="*")]
        GetInvoiceByInvoiceNumberResponse GetInvoiceByInvoiceNumber(GetInvoiceByInvoiceNumberRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetInvoiceByInvoiceNumber", ReplyAction="*")]
        System.Threading.Tasks.Task<GetInvoiceByInvoiceNumberResponse> GetInvoiceByInvoiceNumberAsync(GetInvoiceByInvoiceNumberRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindInvoices", ReplyAction="*")]
        FindInvoicesResponse FindInvoices(FindInvoicesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindInvoices", ReplyAction="*")]
        System.Threading.Tasks.Task<FindInvoicesResponse> FindInvoicesAsync(FindInvoicesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindInvoiceCount", ReplyAction="*")]
        FindInvoiceCountResponse FindInvoiceCount(FindInvoiceCountRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindInvoiceCount", ReplyAction="*")]
        System.Threading.Tasks.Task<FindInvoiceCountResponse> FindInvoiceCountAsync(FindInvoiceCountRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetInvoicePdf", ReplyAction="*")]
        GetInvoicePdfResponse GetInvoicePdf(GetInvoicePdfRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetInvoicePdf", ReplyAction="*")]
        System.Threading.Tasks.Task<GetInvoicePdfResponse> GetInvoicePdfAsync(GetInvoicePdfRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetSpecialInvoice", ReplyAction="*")]
        GetSpecialInvoiceResponse GetSpecialInvoice(GetSpecialInvoiceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetSpecialInvoice", ReplyAction="*")]
        System.Threading.Tasks.Task<GetSpecialInvoiceResponse> GetSpecialInvoiceAsync(GetSpecialInvoiceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetSpecialInvoiceByInvoiceNumber", ReplyAction="*")]
        GetSpecialInvoiceByInvoiceNumberResponse GetSpecialInvoiceByInvoiceNumber(GetSpecialInvoiceByInvoiceNumberRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetSpecialInvoiceByInvoiceNumber", ReplyAction="*")]
        System.Threading.Tasks.Task<GetSpecialInvoiceByInvoiceNumberResponse> GetSpecialInvoiceByInvoiceNumberAsync(GetSpecialInvoiceByInvoiceNumberRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateSpecialInvoice", ReplyAction="*")]
        AddOrUpdateSpecialInvoiceResponse AddOrUpdateSpecialInvoice(AddOrUpdateSpecialInvoiceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateSpecialInvoice", ReplyAction="*")]
        System.Threading.Tasks.Task<AddOrUpdateSpecialInvoiceResponse> AddOrUpdateSpecialInvoiceAsync(AddOrUpdateSpecialInvoiceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteSpecialInvoice", ReplyAction="*")]
        DeleteSpecialInvoiceResponse DeleteSpecialInvoice(DeleteSpecialInvoiceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteSpecialInvoice", ReplyAction="*")]
        System.Threading.Tasks.Task<DeleteSpecialInvoiceResponse> DeleteSpecialInvoiceAsync(DeleteSpecialInvoiceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteSpecialInvoiceByInvoiceNumber", ReplyAction="*")]
        DeleteSpecialInvoiceByInvoiceNumberResponse DeleteSpecialInvoiceByInvoiceNumber(DeleteSpecialInvoiceByInvoiceNumberRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteSpecialInvoiceByInvoiceNumber", ReplyAction="*")]
        System.Threading.Tasks.Task<DeleteSpecialInvoiceByInvoiceNumberResponse> DeleteSpecialInvoiceByInvoiceNumberAsync(DeleteSpecialInvoiceByInvoiceNumberRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetApplyToForCompanyByType", ReplyAction="*")]
        GetApplyToForCompanyByTypeResponse GetApplyToForCompanyByType(GetApplyToForCompanyByTypeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetApplyToForCompanyByType", ReplyAction="*")]
        System.Threading.Tasks.Task<GetApplyToForCompanyByTypeResponse> GetApplyToForCompanyByTypeAsync(GetApplyToForCompanyByTypeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindSpecialInvoices", ReplyAction="*")]
        FindSpecialInvoicesResponse FindSpecialInvoices(FindSpecialInvoicesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindSpecialInvoices", ReplyAction="*")]
        System.Threading.Tasks.Task<FindSpecialInvoicesResponse> FindSpecialInvoicesAsync(FindSpecialInvoicesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateSpecialInvoiceProduct", ReplyAction="*")]
        AddOrUpdateSpecialInvoiceProductResponse AddOrUpdateSpecialInvoiceProduct(AddOrUpdateSpecialInvoiceProductRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateSpecialInvoiceProduct", ReplyAction="*")]
        System.Threading.Tasks.Task<AddOrUpdateSpecialInvoiceProductResponse> AddOrUpdateSpecialInvoiceProductAsync(AddOrUpdateSpecialInvoiceProductRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteSpecialInvoiceProduct", ReplyAction="*")]
        DeleteSpecialInvoiceProductResponse DeleteSpecialInvoiceProduct(DeleteSpecialInvoiceProductRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteSpecialInvoiceProduct", ReplyAction="*")]
        System.Threading.Tasks.Task<DeleteSpecialInvoiceProductResponse> DeleteSpecialInvoiceProductAsync(DeleteSpecialInvoiceProductRequest request);
    }
}
