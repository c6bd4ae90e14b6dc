namespace DorteRen.MemberApiService {
    using System.Runtime.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="RemoteSupportPackage", Namespace="http://velriren.com")]
    public enum RemoteSupportPackage {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LogMeIn,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NtrSupport,
    }
}
