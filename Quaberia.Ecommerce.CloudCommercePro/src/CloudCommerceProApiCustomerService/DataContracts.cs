// Data contracts of the service's generated client that its operations and the connector's
// code use, with the members the code reads or sets.
namespace Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerService {
    [System.Runtime.Serialization.DataContractAttribute(Name="APICustomer", Namespace="http://tempuri.org/")]
    public partial class APICustomer {
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="APICustomerAddCustomerRequest", Namespace="http://tempuri.org/")]
    public partial class APICustomerAddCustomerRequest {
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="APICustomerList", Namespace="http://tempuri.org/")]
    public partial class APICustomerList {
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="ApiFault", Namespace="http://tempuri.org/")]
    public partial class ApiFault : System.Runtime.Serialization.IExtensibleDataObject {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string Detail { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ElementName { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int ErrorCode { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public CCPApiFaultType FaultType { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string Message { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int RequestNodeIndex { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ErrorCodeType ccpApiErrorCodeType { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="RequestObjectOfAPICustomerAddCustomerRequest", Namespace="http://tempuri.org/")]
    public partial class RequestObjectOfAPICustomerAddCustomerRequest {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int BrandID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string SecurityHash { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public APICustomerAddCustomerRequest Content { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="RequestObjectOfInt32", Namespace="http://tempuri.org/")]
    public partial class RequestObjectOfInt32 {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int BrandID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string SecurityHash { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int Content { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="RequestObjectOfSetSageAccountIDRequest", Namespace="http://tempuri.org/")]
    public partial class RequestObjectOfSetSageAccountIDRequest {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int BrandID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string SecurityHash { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public SetSageAccountIDRequest Content { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="RequestObjectOfString", Namespace="http://tempuri.org/")]
    public partial class RequestObjectOfString {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int BrandID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string SecurityHash { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string Content { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="ResponseObjectOfAPICustomer", Namespace="http://tempuri.org/")]
    public partial class ResponseObjectOfAPICustomer {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public APICustomer Content { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int ErrorLevel { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ErrorMessage { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ApiFault[] Errors { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool Success { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="ResponseObjectOfAPICustomerList", Namespace="http://tempuri.org/")]
    public partial class ResponseObjectOfAPICustomerList {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public APICustomerList Content { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int ErrorLevel { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ErrorMessage { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ApiFault[] Errors { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool Success { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="ResponseObjectOfBoolean", Namespace="http://tempuri.org/")]
    public partial class ResponseObjectOfBoolean {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool Content { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int ErrorLevel { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ErrorMessage { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ApiFault[] Errors { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool Success { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="SetSageAccountIDRequest", Namespace="http://tempuri.org/")]
    public partial class SetSageAccountIDRequest {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int CustomerID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string SageAccountID { get; set; }
    }
}
