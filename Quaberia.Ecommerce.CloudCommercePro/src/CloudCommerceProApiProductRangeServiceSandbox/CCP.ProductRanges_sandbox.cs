namespace Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductRangeServiceSandbox {
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="wcfproductranges.cloudcommercepro.com")]
    public class ServiceRequestObjectOfString : RequestObjectOfString {
    }
}
