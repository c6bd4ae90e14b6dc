// The OpportunityApiService service reference's data types that its contract, client and the mapping helper
// name.
namespace DorteRen.OpportunityApiService
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract(Namespace="http://velriren.com")]
    public partial class OppDocumentInfo
    {
        [DataMember(EmitDefaultValue=false)]
        public string FileName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool isLink { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public byte[] Content { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class UserDefinedCustomField
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string CustomField { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string FieldType { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int NumberOfDecimals { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string CustomValue { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class SecondarySalesRepMember
    {
        [DataMember(EmitDefaultValue=false)]
        public string MemberIdentifier { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int SplitPercentage { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool ReferralFlag { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class SalesTeam
    {
        [DataMember(EmitDefaultValue=false)]
        public string SalesTeamIdentifier { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool ReferralFlag { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class SalesIndividualMember
    {
        [DataMember(EmitDefaultValue=false)]
        public string MemberIdentifier { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int SplitPercentage { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool ReferralFlag { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class RecurringRevenueItem
    {
        [DataMember(EmitDefaultValue=false)]
        public decimal RecurringRevenue { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal RecurringCost { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string CycleBasis { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string BillCycle { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> RecurringEndDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> RecurringStartDate { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class PrimarySalesRepMember
    {
        [DataMember(EmitDefaultValue=false)]
        public string MemberIdentifier { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int SplitPercentage { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool ReferralFlag { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class OpportunityTeam
    {
        [DataMember(EmitDefaultValue=false)]
        public PrimarySalesRepMember PrimarySalesRep { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public SecondarySalesRepMember SecondarySalesRep { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Collections.Generic.List<SalesIndividualMember> SalesIndividualMembers { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Collections.Generic.List<SalesTeam> SalesTeams { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class OpportunityFindResult
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string CompanyName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string CompanyPhone { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ContactName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string OpportunityName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Rating { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string StageName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Type { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Status { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<bool> Closed { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<bool> Won { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<bool> Lost { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<int> CloseProbability { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> ExpectedCloseDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string PrimarySalesRep { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string SecondarySalesRep { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string MarketingCampaignName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Location { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string BusinessUnit { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<int> Age { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<decimal> EstimatedTotal { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<decimal> RecurringTotal { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<decimal> WonAmount { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<decimal> LostAmount { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<decimal> OpenAmount { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<decimal> Margin { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<decimal> AgreementAmount { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<decimal> ProductAmount { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<decimal> ServiceAmount { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<decimal> Other1Amount { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<decimal> Other2Amount { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string CustomerPO { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> LastUpdated { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string UpdatedBy { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<int> CompanyId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<int> ContactId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<int> StatusId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<int> TypeId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Collections.Generic.List<OpportunityCustomField> OpportunityCustomFields { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class OpportunityCustomField : UserDefinedCustomField
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string CustomField { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string FieldType { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int NumberOfDecimals { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string CustomValue { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class ForecastRevenueInfo
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int OpportunityId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public ForecastItem ForecastItem { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public RecurringRevenueItem RecurringRevenueItem { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class ForecastItem
    {
        [DataMember(EmitDefaultValue=false)]
        public string ForecastType { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal Cost { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal Revenue { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool Included { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Description { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool Linked { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string QuoteNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string QuoteName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Status { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class ForecastDetail
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int OpportunityId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ForecastType { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal Cost { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal Revenue { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool Included { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Description { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string CycleBasis { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string BillCycle { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> RecurringEndDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> RecurringStartDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal RecurringCost { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal RecurringRevenue { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool Linked { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string QuoteNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string QuoteName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Status { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal TotalRecurringRevenue { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal TotalRecurringCost { get; set; }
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

    [DataContract(Namespace="http://velriren.com")]
    public partial class Opportunity
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string OpportunityName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int CompanyId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string CompanyIdentifier { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int ContactId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Stage { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.DateTime PipelineChangeDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Rating { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int CloseProbability { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Source { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.DateTime DateBecameLead { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> DateBecameLeadUtc { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.DateTime ExpectedCloseDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string BusinessUnit { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.DateTime DateClosed { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ClosedBy { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string EnteredBy { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Description { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public CompanyAddress CompanyAddress { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public CompanyAddress RemitAddress { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Status { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string OpportunityType { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ProjectName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Location { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string MarketingCampaign { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string AgreementType { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int TicketId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Urgency { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string PrimarySalesRep { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string SecondarySalesRep { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string PrimarySalesRepFullName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string SecondarySalesRepFullName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.DateTime LastUpdated { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string CustomerPO { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? TotalSalesTax { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int ApprovedById { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.DateTime ApprovedDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int RejectedById { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.DateTime RejectedDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Collections.Generic.List<Note> Notes { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Collections.Generic.List<OpportunityItem> OpportunityItems { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Collections.Generic.List<ForecastDetail> ForecastDetails { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public System.Collections.Generic.List<OpportunityCustomField> OpportunityCustomFields { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public OpportunityTeam OpportunityTeam { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class OpportunityItem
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
        public System.Collections.Generic.List<Component> BundleComponents { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class ApiCredentials
    {
        [DataMember(EmitDefaultValue=false)]
        public string CompanyId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string IntegratorLoginId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string IntegratorPassword { get; set; }
    }

    [CollectionDataContract(Namespace="http://velriren.com", ItemName="string")]
    public class ArrayOfString : List<string>
    {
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
    public partial class Note
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string NoteType { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string NoteText { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool IsFlagged { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string EnteredBy { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string UpdatedBy { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? LastUpdated { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class CompanyAddress
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool DefaultFlag { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? CompanyId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string SiteName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool InactiveFlag { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public ArrayOfString StreetLines { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string City { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string State { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Zip { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Country { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class Address
    {
        [DataMember(EmitDefaultValue=false)]
        public ArrayOfString StreetLines { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string City { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string State { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Zip { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Country { get; set; }
    }

}
