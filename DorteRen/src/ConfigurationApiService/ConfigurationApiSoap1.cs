namespace DorteRen.ConfigurationApiService {
    using System.Runtime.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EntryTypes", Namespace="http://velriren.com")]
    public enum EntryTypes {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EntryField,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        List,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Option,
    }
}

namespace DorteRen.ConfigurationApiService {
    using System.Runtime.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FieldTypes", Namespace="http://velriren.com")]
    public enum FieldTypes {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TextArea,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Currency,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Date,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Hyperlink,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IpAddress,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Checkbox,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Number,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Percent,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Text,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Password,
    }
}
