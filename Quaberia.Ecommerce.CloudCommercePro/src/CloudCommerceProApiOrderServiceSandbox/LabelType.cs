namespace Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiOrderServiceSandbox
{
    /// <summary>
    /// Label Types
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LabelType", Namespace="http://tempuri.org/")]
    public enum LabelType {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Default = 0,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LabelPerItem = 1,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LabelPerProduct = 2,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AdditionalLabelsFromProduct = 3,
    }
}
