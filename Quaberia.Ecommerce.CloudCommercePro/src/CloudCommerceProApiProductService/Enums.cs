// The enumerations of the product service (live) that its data contracts and the connector use;
// the sandbox reference holds the same ones.
namespace Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService {
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public enum IStatusID {
        
        /// <remarks/>
        Unknown,
        
        /// <remarks/>
        PreDelete,
        
        /// <remarks/>
        Archived,
        
        /// <remarks/>
        Deleted,
        
        /// <remarks/>
        Disabled,
        
        /// <remarks/>
        Enabled,
        
        /// <remarks/>
        PartAdd,
        
        /// <remarks/>
        PartUpdate,
        
        /// <remarks/>
        PartCancel,
        
        /// <remarks/>
        Completed,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public enum ProductBarcodeType {
        
        /// <remarks/>
        additional,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public enum ProductDispatchIdentifierOption {
        
        /// <remarks/>
        Off,
        
        /// <remarks/>
        FreeText,
        
        /// <remarks/>
        UniquePerProduct,
        
        /// <remarks/>
        PreselectedSingleUse,
        
        /// <remarks/>
        PreselectedMultiUse,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public enum ProductStockType {
        
        /// <remarks/>
        Standard,
        
        /// <remarks/>
        ExcludeAll,
        
        /// <remarks/>
        ExcludeMultiMultipack,
        
        /// <remarks/>
        ExcludeSingle,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public enum ProductTemplateMode {
        
        /// <remarks/>
        NotTemplated,
        
        /// <remarks/>
        TemplateActive,
        
        /// <remarks/>
        TemplateDisconnected,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public enum ProductType {
        
        /// <remarks/>
        Single,
        
        /// <remarks/>
        SimplePack,
        
        /// <remarks/>
        ComplexPack,
        
        /// <remarks/>
        Template,
        
        /// <remarks/>
        Bundle,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public enum StatusID {
        
        /// <remarks/>
        Completed,
        
        /// <remarks/>
        PartCancel,
        
        /// <remarks/>
        PartUpdate,
        
        /// <remarks/>
        PartAdd,
        
        /// <remarks/>
        Enabled,
        
        /// <remarks/>
        Disabled,
        
        /// <remarks/>
        Deleted,
        
        /// <remarks/>
        Archived,
        
        /// <remarks/>
        PreDelete,
    }
    
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public enum WarehouseBayType {
        
        /// <remarks/>
        Default,
        
        /// <remarks/>
        TemporaryBay,
        
        /// <remarks/>
        ScannerBay,
        
        /// <remarks/>
        DeliveryBay,
        
        /// <remarks/>
        PackingBay,
        
        /// <remarks/>
        ProcessingBay,
        
        /// <remarks/>
        FBADefault,
        
        /// <remarks/>
        ReturnsBay,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public enum WeightMeasurement {
        
        /// <remarks/>
        gram,
        
        /// <remarks/>
        kilogram,
        
        /// <remarks/>
        ounce,
        
        /// <remarks/>
        pound,
        
        /// <remarks/>
        stone,
    }
}
