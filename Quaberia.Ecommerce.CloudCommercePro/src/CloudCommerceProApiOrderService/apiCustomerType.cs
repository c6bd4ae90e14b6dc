namespace Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiOrderService {
    // The customer type of the order service, which the order export's settings name.
    [System.Runtime.Serialization.DataContractAttribute(Name="apiCustomerType", Namespace="http://tempuri.org/")]
    public enum apiCustomerType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TradeAndRetail = 0,
    }
}
