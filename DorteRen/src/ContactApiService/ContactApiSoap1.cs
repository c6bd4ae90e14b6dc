namespace DorteRen.ContactApiService {
    using System.Runtime.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ApiGender", Namespace="http://velriren.com")]
    public enum ApiGender {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Male,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Female,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unspecified,
    }
}

namespace DorteRen.ContactApiService {
    using System.Runtime.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CommunicationType", Namespace="http://velriren.com")]
    public enum CommunicationType {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EmailAddress,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PhoneNumber,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FaxNumber,
    }
}
