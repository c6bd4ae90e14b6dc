namespace Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiReturnService {
    using System.Runtime.Serialization;
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CCPApiFaultType", Namespace="http://tempuri.org/")]
    public enum CCPApiFaultType : int {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuthenticationFault = 0,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuthorizationFault = 1,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ValidationFault = 2,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        General = 3,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ErrorCodeType", Namespace="http://tempuri.org/")]
    public enum ErrorCodeType : int {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidBrandID = 0,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidID = 1,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RecordAlreadyExists = 2,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MissingRequiredData = 3,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ObjectNotFound = 4,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GeneralException = 5,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidData = 6,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="CloudCommerceProApiReturnService.ICcpApiOrderReturnsService")]
    public interface ICcpApiOrderReturnsService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICcpApiOrderReturnsService/GetOutstandingReturns", ReplyAction="http://tempuri.org/ICcpApiOrderReturnsService/GetOutstandingReturnsResponse")]
        GetOutstandingReturnsResponse GetOutstandingReturns(GetOutstandingReturnsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICcpApiOrderReturnsService/GetOutstandingReturns", ReplyAction="http://tempuri.org/ICcpApiOrderReturnsService/GetOutstandingReturnsResponse")]
        System.Threading.Tasks.Task<GetOutstandingReturnsResponse> GetOutstandingReturnsAsync(GetOutstandingReturnsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICcpApiOrderReturnsService/GetReturns", ReplyAction="http://tempuri.org/ICcpApiOrderReturnsService/GetReturnsResponse")]
        GetReturnsResponse GetReturns(GetReturnsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICcpApiOrderReturnsService/GetReturns", ReplyAction="http://tempuri.org/ICcpApiOrderReturnsService/GetReturnsResponse")]
        System.Threading.Tasks.Task<GetReturnsResponse> GetReturnsAsync(GetReturnsRequest request);
    }
}
