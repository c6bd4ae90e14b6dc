// The InvoiceApiService service reference's data types that its contract, client and the mapping helper name.
namespace DorteRen.InvoiceApiService
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract(Namespace="http://velriren.com")]
    public partial class TimeDetail
    {
        [DataMember(EmitDefaultValue=false)]
        public bool Billable { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime Date { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime EndTime { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime StartTime { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? ActualHours { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? Adjustment { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? AgreementAdjustment { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? AgreementAmount { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? AgreementHours { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? HourlyRate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? HourlyCost { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? InvoicedAmount { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? InvoicedHours { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string AgreementName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string AgreementType { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string BusinessUnit { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ChargeTo { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string InternalNotes { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Location { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string MemberIdentifier { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string MemberName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Notes { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string WorkRole { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string WorkType { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ProjectName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ProjectNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string PhaseName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? TicketNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string TicketSummary { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class SalesTaxDetail
    {
        [DataMember(EmitDefaultValue=false)]
        public bool TaxExpenses { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool TaxProducts { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool TaxServices { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? Amount { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? Rate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int TaxLevel { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool ApplySingleUnitLimit { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? SingleUnitMax { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? SingleUnitMin { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? TaxableMax { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Caption { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string RateType { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string TaxAgencyXref { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string TaxCodeXref { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AgreementDetail
    {
        [DataMember(EmitDefaultValue=false)]
        public decimal? Hours { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? TimeAmount { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? ExpenseAmount { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? ProductAmount { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? SalesTaxAmount { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? FixedFeeAmount { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string AgreementName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string AgreementType { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string DetailType { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? BillingAmount { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class InvoiceFindResult
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string BillingTypeIdentifier { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string AgreementName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string AgreementType { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string BusinessUnit { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Location { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string CompanyName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? TicketNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string TicketSummary { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? InvoiceDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? DueDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Status { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string InvoiceType { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ProjectName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string PhaseName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Territory { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? Closed { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? Email { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string InvoiceNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? GlPosted { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string GlBatchIdentifier { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string BillingDelivery { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string RoutedMemberIdentifier { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string RoutedMemberName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? InvoiceAmount { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ContactId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? CompanyId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? StatusId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? PaidAmount { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? PaidDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ProjectId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? AgreementId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string UpdatedBy { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? LastUpdated { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class SpecialInvoice
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int CompanyId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? BillToCompanyId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public ApplyTo ApplyTo { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Attention { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? AddressId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? BillingTermsId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Reference { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string CustomerPO { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? InvoiceTemplateId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? InvoiceEmailTemplateId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? AddToBatchEmailList { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string InvoiceNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? InvoiceDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string InvoiceTypeIdentifier { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string InvoiceType { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? RestrictDownpayment { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? BillingStatusId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string BillingStatus { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? LocationId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? DepartmentId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? TerritoryId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string TopComment { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string BottomComment { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? Total { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? Taxable { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? TaxCodeId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string InternalNotes { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? DownpaymentPreviouslyTaxed { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public List<SpecialInvoiceProduct> SpecialInvoiceProducts { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? DueDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? ExpenseTotal { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? ProductTotal { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? PreviousProgressApplied { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? ServiceAdjustmentAmount { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? AgreementAmount { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? DownpaymentApplied { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? InvoiceSubtotal { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? RemainingDownpayment { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? SalesTax { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? InvoiceTotal { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string AdjustmentReason { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string By { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? Payments { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? Credits { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? InvoiceBalance { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class SpecialInvoiceProduct : ProductItem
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
    public partial class SpecialInvoiceFindResult
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string InvoiceNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? InvoiceDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? CompanyId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? BillToCompanyId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? AddressId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ApplyToType { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ApplyToId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? Total { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? InvoiceTotal { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public decimal? RemainingDownpayment { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? DueDate { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string CustomerPO { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string InvoiceTypeIdentifier { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string InvoiceType { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? BillingStatusId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string BillingStatus { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? Closed { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? BillingTermsId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string BillingTerms { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? Taxable { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Attention { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class ApplyTo
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public ApplyToType Type { get; set; }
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
    public partial class Company
    {
        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string CompanyName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string CompanyIdentifier { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public CompanyAddress DefaultAddress { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public List<CompanyAddress> Addresses { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string PhoneNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string FaxNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string WebSite { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Territory { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Market { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Type { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Status { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string AccountNumber { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? DefaultContactId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? DefaultBillingContactId { get; set; }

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

    [DataContract(Namespace="http://velriren.com")]
    public partial class Contact
    {
        [DataMember(EmitDefaultValue=false)]
        public int? AddressId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? Anniversary { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? AssistantId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? BirthDay { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? Children { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public CompanyAddressInfo CompanyAddressInfo { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string CompanyIdentifier { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? DisablePortalLogin { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Email { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public List<ContactCommunicationItem> Emails { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Fax { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public List<ContactCommunicationItem> Faxes { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string FaxExt { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string FirstName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public ApiGender Gender { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? Inactive { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string LastName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public DateTime? LastUpdated { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? ManagerId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? Married { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string NickName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public Address PersonalAddress { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? PersonalAddressFlag { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Phone { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string PhoneExt { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public List<ContactCommunicationItem> Phones { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string PortalPassword { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public short? PortalSecurityLevel { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Relationship { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string School { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string SID { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string SignificantOther { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string SiteName { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Title { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Type { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool? UnsubscribeFlag { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string UpdatedBy { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class ContactCommunicationItem
    {
        [DataMember(EmitDefaultValue=false)]
        public CommunicationType? Type { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public int? CommunicationTypeId { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Description { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string Value { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string ValueExtension { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public bool IsDefaultForType { get; set; }
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class CompanyAddressInfo
    {
        [DataMember(EmitDefaultValue=false)]
        public string AddressLine1 { get; set; }

        [DataMember(EmitDefaultValue=false)]
        public string AddressLine2 { get; set; }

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
}
