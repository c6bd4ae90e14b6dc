// The DocumentApiService service reference's data types that the mapping helper names.
namespace DorteRen.DocumentApiService
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract(Namespace="http://velriren.com")]
    public partial class DocumentInfo
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Title { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string FileName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ServerFileName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Path { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.DateTime LastUpdated { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Owner { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool IsLink { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool IsImage { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool IsPublic { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ChildDesc { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public byte[] Content { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class DocumentFindResult
    {
        [DataMember(EmitDefaultValue=false)]
        public Int32 Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? DocumentRelationshipId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String Title { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String FileName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String ServerFileName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String Path { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Boolean IsPublic { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Boolean IsLink { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Boolean IsTemplate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime LastUpdated { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String UpdatedBy { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? AgreementId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? CompanyId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? ContactId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? ConfigurationId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? ProjectId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? OpportunityId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? TicketId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? ServiceTemplateId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? ExpenseEntryId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? PurchaseOrderId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? SalesOrderId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? RmaId { get; set; }
    }

}
