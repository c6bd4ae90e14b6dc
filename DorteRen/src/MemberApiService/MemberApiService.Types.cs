// The MemberApiService service reference's data types that the mapping helper names.
namespace DorteRen.MemberApiService
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract(Namespace="http://velriren.com")]
    public partial class MemberFindResult
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string MemberIdentifier { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string EmailAddress { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string FirstName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string LastName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string UpdatedBy { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> LastUpdated { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<int> CalendarId { get; set; }
    }

}
