/*
 * Data shapes for a special invoice and the product lines attached to it, with no logic of their
 * own. SpecialInvoice holds editable header fields, a list of SpecialInvoiceProduct lines, and a
 * second group of totals and balances. ApplyTo points the invoice at one target by an id and a
 * type. Products can carry bundle components, and SpecialInvoiceFindResult is a flattened summary
 * in which the ApplyTo pair becomes two plain fields. Unset lists and references stay null.
 */
using System;
using System.Collections.Generic;

namespace DorteRen
{
    // Supporting data structures
    public class ApplyTo
    {
        /// <summary>
        /// Id and Type are stored as a pair. Id is non-nullable and reads 0 when unset.
        /// </summary>
        public int Id { get; set; }
        public ApplyToType Type { get; set; }
    }

    public class SpecialInvoiceProduct : ProductItem
    {
        public int Id { get; set; }
        public bool? Dropship { get; set; }
        public bool? SpecialOrder { get; set; }
        public int? ForecastDetailId { get; set; }
        public int? TicketId { get; set; }
        public int? ProjectId { get; set; }
        public int? InvoiceId { get; set; }
        public int? SalesOrderId { get; set; }
        public bool? Invoice { get; set; }
        public bool? Taxable { get; set; }
        public bool? Billable { get; set; }
        public decimal? Price { get; set; }
        public decimal? Cost { get; set; }
        public decimal? Quantity { get; set; }
        /// <summary>
        /// Unlike Price, Cost and Quantity, which read null when not given, this is a plain decimal
        /// and reads 0 when nothing was cancelled.
        /// </summary>
        public decimal QuantityCancelled { get; set; }
        public int? ItemId { get; set; }
        public string Description { get; set; }
        public string ShortDescription { get; set; }
        public int? OpportunityId { get; set; }
        public string Warehouse { get; set; }
        public string Bin { get; set; }
        public string QuoteNumber { get; set; }
        public string QuoteName { get; set; }
        public int? LocationId { get; set; }
        public int? BusinessUnitId { get; set; }
        public bool? IsPhaseProduct { get; set; }
        /// <summary>
        /// Ordering value held as a decimal, unlike the int? sequence number on Component, so
        /// product lines can take fractional positions.
        /// </summary>
        public decimal? SequenceNumber { get; set; }
        /// <summary>
        /// Null unless filled. Each Component carries its own ParentId, and nothing here checks
        /// that it matches the product holding the list.
        /// </summary>
        public List<Component> BundleComponents { get; set; }
    }

    /// <summary>
    /// Every member except Id and QuantityCancelled is nullable, a string or a list, so a partly
    /// filled item leaves the rest null.
    /// </summary>
    public class ProductItem
    {
        public int Id { get; set; }
        public bool? Dropship { get; set; }
        public bool? SpecialOrder { get; set; }
        public int? ForecastDetailId { get; set; }
        public int? TicketId { get; set; }
        public int? ProjectId { get; set; }
        public int? InvoiceId { get; set; }
        public int? SalesOrderId { get; set; }
        public bool? Invoice { get; set; }
        public bool? Taxable { get; set; }
        public bool? Billable { get; set; }
        public decimal? Price { get; set; }
        public decimal? Cost { get; set; }
        public decimal? Quantity { get; set; }
        public decimal QuantityCancelled { get; set; }
        public int? ItemId { get; set; }
        public string Description { get; set; }
        public string ShortDescription { get; set; }
        public int? OpportunityId { get; set; }
        public string Warehouse { get; set; }
        public string Bin { get; set; }
        public string QuoteNumber { get; set; }
        public string QuoteName { get; set; }
        public int? LocationId { get; set; }
        public int? BusinessUnitId { get; set; }
        public bool? IsPhaseProduct { get; set; }
        public decimal? SequenceNumber { get; set; }
        public List<Component> BundleComponents { get; set; }
    }

    public class Component
    {
        public int Id { get; set; }
        public int? SequenceNumber { get; set; }
        public int? ParentId { get; set; }
        /// <summary>
        /// An int?, so a bundle component counts whole units only, whereas product quantities are
        /// decimals.
        /// </summary>
        public int? Quantity { get; set; }
        public int? ProductId { get; set; }
        public int? ItemId { get; set; }
        /// <summary>
        /// The four Hide flags are nullable booleans, so each has three states: true, false or not
        /// given.
        /// </summary>
        public bool? HidePrice { get; set; }
        public bool? HideItemId { get; set; }
        public bool? HideDescription { get; set; }
        public bool? HideQuantity { get; set; }
        public string Warehouse { get; set; }
        public string Bin { get; set; }
        public string ItemIdentifier { get; set; }
        public string Description { get; set; }
        public decimal? Cost { get; set; }
        public decimal? Price { get; set; }
        public bool? Taxable { get; set; }
        public bool? Inactive { get; set; }
        public bool? Serialized { get; set; }
    }

    // Main Object for Querying and Updating SpecialInvoice
    public class SpecialInvoice
    {
        // Default
        public int Id { get; set; }
        /// <summary>
        /// A plain int that reads 0 when unset, unlike BillToCompanyId and the other ids, which are
        /// nullable.
        /// </summary>
        public int CompanyId { get; set; }
        public int? BillToCompanyId { get; set; }
        /// <summary>
        /// Null until assigned, so code that reads ApplyTo.Id or ApplyTo.Type must check it first.
        /// </summary>
        public ApplyTo ApplyTo { get; set; }
        public string Attention { get; set; }
        public int? AddressId { get; set; }
        public int? BillingTermsId { get; set; }
        public string Reference { get; set; }
        public string CustomerPO { get; set; }
        public int? InvoiceTemplateId { get; set; }
        public int? InvoiceEmailTemplateId { get; set; }
        public bool? AddToBatchEmailList { get; set; }
        public string InvoiceNumber { get; set; }
        public DateTime? InvoiceDate { get; set; }
        public string InvoiceTypeIdentifier { get; set; }
        public string InvoiceType { get; set; }
        public bool? RestrictDownpayment { get; set; }
        public int? BillingStatusId { get; set; }
        public string BillingStatus { get; set; }
        public int? LocationId { get; set; }
        public int? DepartmentId { get; set; }
        public int? TerritoryId { get; set; }
        public string TopComment { get; set; }
        public string BottomComment { get; set; }
        /// <summary>
        /// Kept apart from InvoiceSubtotal and InvoiceTotal below. Nothing here derives one total
        /// from another.
        /// </summary>
        public decimal? Total { get; set; }
        public bool? Taxable { get; set; }
        public int? TaxCodeId { get; set; }
        public string InternalNotes { get; set; }
        public bool? DownpaymentPreviouslyTaxed { get; set; }
        /// <summary>
        /// Defaults to null rather than an empty list.
        /// </summary>
        public List<SpecialInvoiceProduct> SpecialInvoiceProducts { get; set; }

        // Read-Only
        public DateTime? DueDate { get; set; }
        public decimal? ExpenseTotal { get; set; }
        public decimal? ProductTotal { get; set; }
        public decimal? PreviousProgressApplied { get; set; }
        public decimal? ServiceAdjustmentAmount { get; set; }
        public decimal? AgreementAmount { get; set; }
        public decimal? DownpaymentApplied { get; set; }
        public decimal? InvoiceSubtotal { get; set; }
        public decimal? RemainingDownpayment { get; set; }
        public decimal? SalesTax { get; set; }
        public decimal? InvoiceTotal { get; set; }
        public string AdjustmentReason { get; set; }
        public string By { get; set; }
        public decimal? Payments { get; set; }
        public decimal? Credits { get; set; }
        /// <summary>
        /// Stored as given alongside Payments and Credits. No code here recomputes any of these
        /// when another changes.
        /// </summary>
        public decimal? InvoiceBalance { get; set; }
    }
    

    /// <summary>
    /// Flattens the ApplyTo object into ApplyToType, held as a string rather than the ApplyToType
    /// type, and ApplyToId. Converting from a SpecialInvoice therefore needs the type turned into
    /// text.
    /// </summary>
    public class SpecialInvoiceFindResult
    {
        public int Id { get; set; }
        public string InvoiceNumber { get; set; }
        public DateTime? InvoiceDate { get; set; }
        public int? CompanyId { get; set; }
        public int? BillToCompanyId { get; set; }
        public int? AddressId { get; set; }
        public string ApplyToType { get; set; }
        public int? ApplyToId { get; set; }
        public decimal? Total { get; set; }
        public decimal? InvoiceTotal { get; set; }
        public decimal? RemainingDownpayment { get; set; }
        public DateTime? DueDate { get; set; }
        public string CustomerPO { get; set; }
        public string InvoiceTypeIdentifier { get; set; }
        public string InvoiceType { get; set; }
        public int? BillingStatusId { get; set; }
        public string BillingStatus { get; set; }
        /// <summary>
        /// Present only on this summary, since SpecialInvoice has no Closed member to copy it from.
        /// </summary>
        public bool? Closed { get; set; }
        public int? BillingTermsId { get; set; }
        public string BillingTerms { get; set; }
        public bool? Taxable { get; set; }
        public string Attention { get; set; }
    }

}
