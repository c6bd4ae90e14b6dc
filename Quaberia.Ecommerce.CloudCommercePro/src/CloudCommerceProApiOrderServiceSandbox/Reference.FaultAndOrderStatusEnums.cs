namespace Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiOrderServiceSandbox {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CCPApiFaultType", Namespace="http://tempuri.org/")]
    public enum CCPApiFaultType {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuthenticationFault,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuthorizationFault,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ValidationFault,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        General,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CustomerOrderStatusType", Namespace="http://tempuri.org/")]
    public enum CustomerOrderStatusType {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ready,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        picked,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        picking,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        packed,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        packing,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        shipped,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        partiallyshipped,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        dropshipdetected,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        dropshipemailsent,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        advanceddropshipemailsent,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DeliveryAddressChange,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BillingAddressChange,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ShippingRuleChange,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        StatusDescriptionChange,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DispatchDateChange,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Paid,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Created,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Edited,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unallocated,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Cancelled,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Allocated,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Returned,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Ignored,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Refunded,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Dispatched,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PartaillyDispatched,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DispatchType", Namespace="http://tempuri.org/")]
    public enum DispatchType {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Default,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Dropship,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AdvancedDropship,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AmazonFulfillment,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        APIOrderDispatch,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ExternalTracking,
    }
    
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
}
