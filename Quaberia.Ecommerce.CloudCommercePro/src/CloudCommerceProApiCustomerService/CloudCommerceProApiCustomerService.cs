namespace Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="APICustomerPaymentTerms", Namespace="http://tempuri.org/")]
    public enum APICustomerPaymentTerms : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FullPaymentBeforeDespatch = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DaysCredit28 = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DaysCredit60 = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FullPaymentWith10PercentEarlyPaymentDiscount = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FiftyPercentUpfrontBalancein30Days = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ThirtyPercentDepositBalanceOnDelivery = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DirectDebit = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DaysCredit30 = 7,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="APICustomerType", Namespace="http://tempuri.org/")]
    public enum APICustomerType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Public = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Retailer = 1,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CCPApiFaultType", Namespace="http://tempuri.org/")]
    public enum CCPApiFaultType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuthenticationFault = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuthorizationFault = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ValidationFault = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        General = 3,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ErrorCodeType", Namespace="http://tempuri.org/")]
    public enum ErrorCodeType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidBrandID = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidID = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RecordAlreadyExists = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MissingRequiredData = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ObjectNotFound = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GeneralException = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidData = 6,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="CloudCommerceProApiCustomerService.ICCPApiCustomerService")]
    public interface ICCPApiCustomerService {
        
        // CODEGEN: Operation 'AddCustomer' is handled specially because the current subset of request or response parameters require special support from the serializer.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiCustomerService/AddCustomer", ReplyAction="http://tempuri.org/ICCPApiCustomerService/AddCustomerResponse")]
        AddCustomerResponse AddCustomer(AddCustomerRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiCustomerService/AddCustomer", ReplyAction="http://tempuri.org/ICCPApiCustomerService/AddCustomerResponse")]
        System.Threading.Tasks.Task<AddCustomerResponse> AddCustomerAsync(AddCustomerRequest request);
        
        // CODEGEN: Operation 'GetCustomerById' is handled specially because the current subset of request or response parameters require special support from the serializer.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiCustomerService/GetCustomerById", ReplyAction="http://tempuri.org/ICCPApiCustomerService/GetCustomerByIdResponse")]
        GetCustomerByIdResponse GetCustomerById(GetCustomerByIdRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiCustomerService/GetCustomerById", ReplyAction="http://tempuri.org/ICCPApiCustomerService/GetCustomerByIdResponse")]
        System.Threading.Tasks.Task<GetCustomerByIdResponse> GetCustomerByIdAsync(GetCustomerByIdRequest request);

        // CODEGEN: Operation 'Search' is handled specially because the current subset of request or response parameters require special support from the serializer.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiCustomerService/Search", ReplyAction="http://tempuri.org/ICCPApiCustomerService/SearchResponse")]
        SearchResponse Search(SearchRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiCustomerService/Search", ReplyAction="http://tempuri.org/ICCPApiCustomerService/SearchResponse")]
        System.Threading.Tasks.Task<SearchResponse> SearchAsync(SearchRequest request);
        
        // CODEGEN: Operation 'UpdateCustomer' is handled specially because the current subset of request or response parameters require special support from the serializer.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiCustomerService/UpdateCustomer", ReplyAction="http://tempuri.org/ICCPApiCustomerService/UpdateCustomerResponse")]
        UpdateCustomerResponse UpdateCustomer(UpdateCustomerRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiCustomerService/UpdateCustomer", ReplyAction="http://tempuri.org/ICCPApiCustomerService/UpdateCustomerResponse")]
        System.Threading.Tasks.Task<UpdateCustomerResponse> UpdateCustomerAsync(UpdateCustomerRequest request);
        
        // CODEGEN: Operation 'SetSageAccountID' is handled specially because the current subset of request or response parameters require special support from the serializer.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiCustomerService/SetSageAccountID", ReplyAction="http://tempuri.org/ICCPApiCustomerService/SetSageAccountIDResponse")]
        SetSageAccountIDResponse SetSageAccountID(SetSageAccountIDRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiCustomerService/SetSageAccountID", ReplyAction="http://tempuri.org/ICCPApiCustomerService/SetSageAccountIDResponse")]
        System.Threading.Tasks.Task<SetSageAccountIDResponse> SetSageAccountIDAsync(SetSageAccountIDRequest1 request);
        
        // CODEGEN: Operation 'TestCredentials' is handled specially because the current subset of request or response parameters require special support from the serializer.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiCustomerService/TestCredentials", ReplyAction="http://tempuri.org/ICCPApiCustomerService/TestCredentialsResponse")]
        TestCredentialsResponse TestCredentials(TestCredentialsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiCustomerService/TestCredentials", ReplyAction="http://tempuri.org/ICCPApiCustomerService/TestCredentialsResponse")]
        System.Threading.Tasks.Task<TestCredentialsResponse> TestCredentialsAsync(TestCredentialsRequest request);
    }
}
