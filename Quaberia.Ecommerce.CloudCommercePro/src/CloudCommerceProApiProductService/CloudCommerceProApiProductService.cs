namespace Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public enum CCPApiFaultType {
        
        AuthenticationFault,
        
        AuthorizationFault,
        
        ValidationFault,
        
        General,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public enum DimensionMeasurement {
        
        millimeter,
        
        centimeter,
        
        meter,
        
        kilometer,
        
        inch,
        
        feet,
        
        mile,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public enum ErrorCodeType {
        
        InvalidBrandID,
        
        InvalidID,
        
        RecordAlreadyExists,
        
        MissingRequiredData,
        
        ObjectNotFound,
        
        GeneralException,
        
        InvalidData,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="CCPApiFaultType", Namespace="http://schemas.datacontract.org/2004/07/CCPInterface.Core.Enums")]
    public enum CCPApiFaultType1 {
        
        AuthenticationFault,
        
        AuthorizationFault,
        
        ValidationFault,
        
        General,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="ErrorCodeType", Namespace="http://schemas.datacontract.org/2004/07/CCPInterface.Core.Enums")]
    public enum ErrorCodeType1 {
        
        InvalidBrandID,
        
        InvalidID,
        
        RecordAlreadyExists,
        
        MissingRequiredData,
        
        ObjectNotFound,
        
        GeneralException,
        
        InvalidData,
    }
}
