// The OpportunityConversionApiService service reference's data types that the mapping helper names.
namespace DorteRen.OpportunityConversionApiService
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract(Namespace="http://velriren.com")]
    public partial class OpportunityToProjectConversion
    {
        [DataMember(EmitDefaultValue=false)]
        public int OpportunityId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int ProjectId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int LocationId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int BusinessUnitId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int ProjectBoardId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int StatusId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Description { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ProjectManager { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.DateTime EstStartDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.DateTime EstEndDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool IncludeAllNotes { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int[] IncludedNotes { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool IncludeAllDocs { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int?[] IncludedDocs { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool IncludeAllProducts { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int[] IncludedProducts { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class OpportunityToSalesOrderConversion
    {
        [DataMember(EmitDefaultValue=false)]
        public int OpportunityId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Description { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<int> SalesOrderId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool IncludeAllNotes { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int[] IncludedNotes { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool IncludeAllDocs { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int?[] IncludedDocs { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool IncludeAllProducts { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int[] IncludedProducts { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class OpportunityToTicketConversion
    {
        [DataMember(EmitDefaultValue=false)]
        public int OpportunityId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Description { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<int> TicketId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool IncludeAllNotes { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int[] IncludedNotes { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool IncludeAllDocs { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int?[] IncludedDocs { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool IncludeAllProducts { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int[] IncludedProducts { get; set; }
    }

}
