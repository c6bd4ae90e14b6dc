// The ServiceTicket service reference's ticket base, which its service ticket derives from.
namespace DorteRen.ServiceTicketApiService
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract(Namespace="http://velriren.com")]
    [KnownType(typeof(ServiceTicket))]
    public partial class TicketBase : System.ComponentModel.INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        [DataMember(EmitDefaultValue=false)]
        public int? TicketId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string CompanyName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ContactName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string AddressLine1 { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string AddressLine2 { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string City { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string StateIdentifier { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Zip { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Country { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Board { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string TicketStatus { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string StatusName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool ClosedFlag { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Type { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ServiceType { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ServiceSubType { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ServiceItem { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Priority { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Location { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Source { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Summary { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string DetailDescription { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string InternalDescription { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ResolutionDescription { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? EnteredDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? LastUpdated { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? RequiredDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? ClosedDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string SiteName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? BudgetHours { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? ActualHours { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool Approved { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? BoardId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ClosedBy { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? CompanyId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ContactId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string UpdatedBy { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool EmergencyFlag { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string EnteredBy { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string RecordType { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class TicketProduct : ProductItem
    {
        [DataMember(EmitDefaultValue=false)]
        public Int32 Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Boolean? Dropship { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Boolean? SpecialOrder { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? ForecastDetailId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? TicketId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? ProjectId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? InvoiceId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? SalesOrderId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Boolean? Invoice { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Boolean? Taxable { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Boolean? Billable { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Decimal? Price { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Decimal? Cost { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Decimal? Quantity { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Decimal QuantityCancelled { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? ItemId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String Description { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String ShortDescription { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? OpportunityId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String Warehouse { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String Bin { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String QuoteNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String QuoteName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? LocationId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? BusinessUnitId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Boolean? IsPhaseProduct { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Decimal? SequenceNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public List<Component> BundleComponents { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class TicketFindResult
    {
        [DataMember(EmitDefaultValue=false)]
        public Int32 Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String CompanyName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? CompanyId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? ContactId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String ContactName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String AddressLine1 { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String AddressLine2 { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String City { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String StateIdentifier { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String Zip { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String Country { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String BoardName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? BoardId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String TicketStatus { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String StatusName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Boolean? ClosedFlag { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String Type { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String SubType { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String SubTypeItem { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String Priority { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String Location { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String Source { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String Summary { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? EnteredDateUTC { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? LastUpdatedUTC { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String Resources { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? RequiredDateUTC { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? ClosedDateUTC { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String SiteName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Decimal? BudgetHours { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Decimal? ActualHours { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Boolean? Approved { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String ClosedBy { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? ResolveMins { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? ResPlanMins { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? RespondMins { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String UpdatedBy { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String RecordType { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? TeamId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? AgreementId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String Severity { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String Impact { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? DateResolvedUTC { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? DateResplanUTC { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? DateRespondedUTC { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String ContactEmailAddress { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String ContactPhoneNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Boolean? IsInSla { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? StatusId { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class KnowledgeBaseResult : TicketBase
    {
        [DataMember(EmitDefaultValue=false)]
        public Int32? TicketId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String CompanyName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String ContactName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String AddressLine1 { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String AddressLine2 { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String City { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String StateIdentifier { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String Zip { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String Country { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String Board { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String TicketStatus { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String StatusName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Boolean ClosedFlag { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String Type { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String ServiceType { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String ServiceSubType { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String ServiceItem { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String Priority { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String Location { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String Source { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String Summary { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String DetailDescription { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String InternalDescription { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String ResolutionDescription { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? EnteredDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? LastUpdated { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? RequiredDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? ClosedDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String SiteName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Decimal? BudgetHours { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Decimal? ActualHours { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Boolean Approved { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? BoardId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String ClosedBy { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? CompanyId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Int32? ContactId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String UpdatedBy { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Boolean EmergencyFlag { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String EnteredBy { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public String RecordType { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class ProductItem
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? Dropship { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? SpecialOrder { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ForecastDetailId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? TicketId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ProjectId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? InvoiceId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? SalesOrderId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? Invoice { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? Taxable { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? Billable { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? Price { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? Cost { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? Quantity { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal QuantityCancelled { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ItemId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Description { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ShortDescription { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? OpportunityId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Warehouse { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Bin { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string QuoteNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string QuoteName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? LocationId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? BusinessUnitId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? IsPhaseProduct { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? SequenceNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public List<Component> BundleComponents { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class Component
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? SequenceNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ParentId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? Quantity { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ProductId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ItemId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? HidePrice { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? HideItemId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? HideDescription { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? HideQuantity { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Warehouse { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Bin { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ItemIdentifier { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Description { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? Cost { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? Price { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? Taxable { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? Inactive { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? Serialized { get; set; }
    }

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

}
