namespace Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiOrderServiceSandbox
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "ProductDispatchIdentifierOption", Namespace = "http://tempuri.org/")]
    public enum ProductDispatchIdentifierOption
    {
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Off = 0,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FreeText = 1,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UniquePerProduct = 2,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PreselectedSingleUse = 3,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PreselectedMultiUse = 4,
    }
}
