namespace Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductRangeServiceSandbox {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="wcfproductranges.cloudcommercepro.com")]
    public enum CCPApiFaultType {
        
        /// <remarks/>
        AuthenticationFault,
        
        /// <remarks/>
        AuthorizationFault,
        
        /// <remarks/>
        ValidationFault,
        
        /// <remarks/>
        General,
    }
}
