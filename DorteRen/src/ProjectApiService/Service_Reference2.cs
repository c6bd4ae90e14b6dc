namespace DorteRen.ProjectApiService {
    using System;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://velriren.com")]
    public enum Impact {
        
        Low,
        
        Medium,
        
        High,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://velriren.com")]
    public enum BillableOptions {
        
        Billable,
        
        DoNotBill,
        
        NoCharge,
        
        NoDefault,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://velriren.com")]
    public enum BillingMethods {
        
        ActualRates,
        
        FixedFee,
        
        NotToExceed,
        
        OverrideRate,
    }
}
