namespace DorteRen.ServiceTicketApiService {
    using System.Runtime.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SrBillingMethod", Namespace="http://velriren.com")]
    public enum SrBillingMethod : int {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Actual = 1,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FixedFee = 2,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Override = 3,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotToExceed = 4,
    }
}
