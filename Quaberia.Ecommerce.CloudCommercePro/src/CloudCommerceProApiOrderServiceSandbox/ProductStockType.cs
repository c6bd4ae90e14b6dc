namespace Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiOrderServiceSandbox
{
    /// <summary>
    /// Describes the options for if a product should be removed from the dispatchment process.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "ProductStockType", Namespace = "http://tempuri.org/")]
    public enum ProductStockType
    {
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Standard = 0,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ExcludeAll = 1,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ExcludeMultiMultipack = 2,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ExcludeSingle = 3,
    }
}
