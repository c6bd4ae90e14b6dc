namespace Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ErrorCodeType", Namespace="http://tempuri.org/")]
    public enum ErrorCodeType {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidBrandID,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidID,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RecordAlreadyExists,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MissingRequiredData,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ObjectNotFound,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GeneralException,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidData,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="CloudCommerceProApiCustomerServiceSandbox.ICCPApiCustomerService")]
    public interface ICCPApiCustomerService {
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiCustomerService/AddCustomer", ReplyAction="http://tempuri.org/ICCPApiCustomerService/AddCustomerResponse")]
        AddCustomerResponse AddCustomer(AddCustomerRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiCustomerService/AddCustomer", ReplyAction="http://tempuri.org/ICCPApiCustomerService/AddCustomerResponse")]
        System.Threading.Tasks.Task<AddCustomerResponse> AddCustomerAsync(AddCustomerRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiCustomerService/GetCustomerById", ReplyAction="http://tempuri.org/ICCPApiCustomerService/GetCustomerByIdResponse")]
        GetCustomerByIdResponse GetCustomerById(GetCustomerByIdRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiCustomerService/GetCustomerById", ReplyAction="http://tempuri.org/ICCPApiCustomerService/GetCustomerByIdResponse")]
        System.Threading.Tasks.Task<GetCustomerByIdResponse> GetCustomerByIdAsync(GetCustomerByIdRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiCustomerService/Search", ReplyAction="http://tempuri.org/ICCPApiCustomerService/SearchResponse")]
        SearchResponse Search(SearchRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiCustomerService/Search", ReplyAction="http://tempuri.org/ICCPApiCustomerService/SearchResponse")]
        System.Threading.Tasks.Task<SearchResponse> SearchAsync(SearchRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiCustomerService/UpdateCustomer", ReplyAction="http://tempuri.org/ICCPApiCustomerService/UpdateCustomerResponse")]
        UpdateCustomerResponse UpdateCustomer(UpdateCustomerRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiCustomerService/UpdateCustomer", ReplyAction="http://tempuri.org/ICCPApiCustomerService/UpdateCustomerResponse")]
        System.Threading.Tasks.Task<UpdateCustomerResponse> UpdateCustomerAsync(UpdateCustomerRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiCustomerService/SetSageAccountID", ReplyAction="http://tempuri.org/ICCPApiCustomerService/SetSageAccountIDResponse")]
        SetSageAccountIDResponse SetSageAccountID(SetSageAccountIDRequest1 request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiCustomerService/SetSageAccountID", ReplyAction="http://tempuri.org/ICCPApiCustomerService/SetSageAccountIDResponse")]
        System.Threading.Tasks.Task<SetSageAccountIDResponse> SetSageAccountIDAsync(SetSageAccountIDRequest1 request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiCustomerService/TestCredentials", ReplyAction="http://tempuri.org/ICCPApiCustomerService/TestCredentialsResponse")]
        TestCredentialsResponse TestCredentials(TestCredentialsRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiCustomerService/TestCredentials", ReplyAction="http://tempuri.org/ICCPApiCustomerService/TestCredentialsResponse")]
        System.Threading.Tasks.Task<TestCredentialsResponse> TestCredentialsAsync(TestCredentialsRequest request);
    }
}
