// Data contracts of the service's generated client that its operations and the connector's
// code use, with the members the code reads or sets.
namespace Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiReturnServiceSandbox {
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
    [System.Runtime.Serialization.DataContractAttribute(Name="OrderReturn", Namespace="http://tempuri.org/")]
    public partial class OrderReturn : System.Runtime.Serialization.IExtensibleDataObject {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int ID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int OrderID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ExternalRef { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.DateTime OrderDate { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.DateTime ReturnDate { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int OrderCountryID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string OrderCountry { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CustomerName { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int SalesChannelID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ChannelName { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ChannelType { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int ChannelCountryID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ChannelCountry { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ReturnItem[] items { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="OrderReturnsQuery", Namespace="http://tempuri.org/")]
    public partial class OrderReturnsQuery {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.DateTime StartDate { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.DateTime EndDate { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="RequestObjectOfOrderReturnsQuery", Namespace="http://tempuri.org/")]
    public partial class RequestObjectOfOrderReturnsQuery {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int BrandID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string SecurityHash { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public OrderReturnsQuery Content { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="ResponseObjectOfListOfOrderReturn", Namespace="http://tempuri.org/")]
    public partial class ResponseObjectOfListOfOrderReturn {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public OrderReturn[] Content { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int ErrorLevel { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ErrorMessage { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ApiFault[] Errors { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool Success { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="ReturnItem", Namespace="http://tempuri.org/")]
    public partial class ReturnItem {
    }
}
