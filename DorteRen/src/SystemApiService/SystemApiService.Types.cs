// The SystemApiService service reference's data types that the mapping helper names.
namespace DorteRen.SystemApiService
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract(Namespace="http://velriren.com")]
    public partial class VelriRenVersionInfo
    {
        [DataMember(EmitDefaultValue=false)]
        public String Version { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Boolean IsCloud { get; set; }
    }

}
