namespace Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox {
    
    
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
}
