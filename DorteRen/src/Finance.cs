/*
 * Plain property containers that carry invoice data and have no behavior of their own. An Invoice
 * holds header fields, the companies, contact and addresses it refers to, and separate lists of
 * expense, product, time, sales-tax and agreement lines, with one class for each kind of line.
 * InvoiceFindResult is a flatter summary of one invoice in which every value-type member except Id
 * is nullable, so a missing value reads as null rather than a default. No member keeps shared
 * state or calls another, so objects can be filled in any order. Unset reference members,
 * including the detail lists, stay null.
 */
using System;
using System.Collections.Generic;

namespace DorteRen
{
    /// <summary>
    /// Value-type members here are non-nullable, so an unset flag reads false, an unset amount or
    /// number reads 0, and an unset date reads DateTime.MinValue. Callers therefore cannot tell an
    /// absent value from a real zero or false.
    /// </summary>
    public class Invoice
    {   
        /// <summary>
        /// Numeric key of the invoice, kept apart from InvoiceNumber, which is a string.
        /// </summary>
        public int Id { get; set; }
        public bool IsClientLocation { get; set; }
        public bool Taxable { get; set; }
        public bool Email { get; set; }
        public bool Closed { get; set; }
        public bool Sent { get; set; }
        public bool GlPosted { get; set; }
        /// <summary>
        /// Stored separately from DueDays and InvoiceDate. No code here keeps DueDate equal to
        /// InvoiceDate plus DueDays, so the three can disagree if they are set independently.
        /// </summary>
        public DateTime DueDate { get; set; }
        public DateTime InvoiceDate { get; set; }
        public string InvoiceType { get; set; }
        public decimal DownpaymentAmount { get; set; }
        public decimal InvoiceAmount { get; set; }
        public decimal ProjectBillingAmount { get; set; }
        public decimal ProjectBillingRate { get; set; }
        public decimal SalesTaxAmount { get; set; }
        public decimal TaxableAmount { get; set; }
        /// <summary>
        /// Nothing here computes SalesTaxAmount from TaxRate and TaxableAmount, so whoever fills
        /// the object must set all three consistently.
        /// </summary>
        public decimal TaxRate { get; set; }
        public decimal TicketBillingAmount { get; set; }
        public int DueDays { get; set; }
        public string AgreementName { get; set; }
        public string AgreementType { get; set; }
        public string BillingDelivery { get; set; }
        public string BillingMethod { get; set; }
        public string BillingTerms { get; set; }
        public string BillingTermsXref { get; set; }
        public string BusinessUnit { get; set; }
        public string CurrencyName { get; set; }
        public string CurrencySymbol { get; set; }
        public string GlBatchId { get; set; }
        public string TopComment { get; set; }
        public string BottomComment { get; set; }
        public string InvoiceNumber { get; set; }
        public string Location { get; set; }
        public string PoNumber { get; set; }
        public string ProjectName { get; set; }
        public int ProjectNumber { get; set; }
        public string PhaseName { get; set; }
        public string RoutedMemberIdentifier { get; set; }
        public string RoutedMemberName { get; set; }
        public string RemitName { get; set; }
        public string RemitPhone { get; set; }
        public string SalesRepIdentifier { get; set; }
        public string Status { get; set; }
        public string TaxCodeDescription { get; set; }
        public string TaxCode { get; set; }
        public string Territory { get; set; }
        /// <summary>
        /// Non-nullable, so an invoice with no ticket reports 0 here. The detail classes use int?
        /// for the same field and can report null instead.
        /// </summary>
        public int TicketNumber { get; set; }
        public string TicketResolution { get; set; }
        public string TicketSummary { get; set; }
        
        // Nested Class types
        public Company Company { get; set; }
        /// <summary>
        /// Same type as Company. The two references may be the same object or different ones, and
        /// nothing here requires either to be set.
        /// </summary>
        public Company BillToCompany { get; set; }
        public Contact Contact { get; set; }
        public Address BillingAddress { get; set; }
        public Address RemitAddress { get; set; }
        /// <summary>
        /// Each of these detail lists defaults to null, not empty, so code that enumerates one must
        /// check for null first or create the list.
        /// </summary>
        public List<ExpenseDetail> ExpenseDetails { get; set; }
        public List<ProductDetail> ProductDetails { get; set; }
        public List<TimeDetail> TimeDetails { get; set; }
        public List<SalesTaxDetail> SalesTaxDetails { get; set; }
        public List<AgreementDetail> AgreementDetails { get; set; }


        // Parameters available for query, sorting
        public DateTime PaidDate { get; set; }
        /// <summary>
        /// Like the other value fields this is non-nullable, so an invoice with no payment recorded
        /// reads 0 here, and DateTime.MinValue in PaidDate, unless they are set.
        /// </summary>
        public decimal PaidAmount { get; set; }
        public DateTime LastUpdated { get; set; }
        public string UpdatedBy { get; set; }
        public bool ProcessingFlag { get; set; }
        /// <summary>
        /// Stored independently of ProcessingFlag, so a date can be present while the flag is
        /// false, and the reverse.
        /// </summary>
        public DateTime ProcessingDate { get; set; }
        public string SalesRepFullName { get; set; }

    }

    // ExpenseDetails
    public class ExpenseDetail

    {
        /// <summary>
        /// Amounts, odometer readings and project or ticket numbers on this line are nullable, so
        /// null means not supplied and stays distinct from 0. The flags and Date are not nullable
        /// and default to false and DateTime.MinValue.
        /// </summary>
        public bool Billable { get; set; }
        public bool Reimbursable { get; set; }
        public DateTime Date { get; set; }
        public decimal? ActualAmount { get; set; }
        public decimal? AgreementAmount { get; set; }
        public decimal? InvoicedAmount { get; set; }
        /// <summary>
        /// Start and end readings are independent: no distance is derived from them here, and
        /// either may be null while the other is set.
        /// </summary>
        public decimal? OdometerStart { get; set; }
        public decimal? OdometerEnd { get; set; }
        public string AgreementName { get; set; }
        public string AgreementType { get; set; }
        public string BusinessUnit { get; set; }
        public string ChargeTo { get; set; }
        public string ExpenseClass { get; set; }
        public string ExpenseType { get; set; }
        public string Location { get; set; }
        public string MemberIdentifier { get; set; }
        public string MemberName { get; set; }
        public string Notes { get; set; }
        public string PaymentMethod { get; set; }
        public string ProjectName { get; set; }
        public int? ProjectNumber { get; set; }
        public string PhaseName { get; set; }
        public int? TicketNumber { get; set; }
        public string TicketSummary { get; set; }
    }

    // ProductDetails
    public class ProductDetail
    {
        /// <summary>
        /// Defaults to null and is not tied to IsSerialized by any code here, so a line marked
        /// serialized may still have no list.
        /// </summary>
        public List<string> SerialNumbers { get; set; }
        public bool Billable { get; set; }
        public bool IsSerialized { get; set; }
        public bool Taxable { get; set; }
        public DateTime Date { get; set; }
        public decimal? AgreementAmount { get; set; }
        public decimal? InvoicedAmount { get; set; }
        /// <summary>
        /// No line total is derived here. A total such as Quantity 3 times UnitPrice 12.50 giving
        /// 37.50 would have to be computed by the consumer, and either factor may be null.
        /// </summary>
        public decimal? Quantity { get; set; }
        public decimal? UnitPrice { get; set; }        
        public decimal? UnitCost { get; set; }
        public string Bin { get; set; }
        public string BusinessUnit { get; set; }
        public string Category { get; set; }
        public string ChargeTo { get; set; }
        public string Description { get; set; }
        public string ItemClass { get; set; }
        public string ItemIdentifier { get; set; }
        public string ItemType { get; set; }
        public string Location { get; set; }
        public string ManufacturerName { get; set; }
        public string ManufacturerIdentifier { get; set; }
        public string SubCategory { get; set; }
        public string ProjectName { get; set; }
        public int? ProjectNumber { get; set; }
        public string PhaseName { get; set; }
        public int? TicketNumber { get; set; }
        public string TicketSummary { get; set; }
        public string VendorName { get; set; }
        public string VendorIdentifier { get; set; }
        public string VendorNumber { get; set; }
        public string Warehouse { get; set; }

    }

    // TimeDetails
    public class TimeDetail
    {
        public bool Billable { get; set; }
        public DateTime Date { get; set; }
        /// <summary>
        /// StartTime and EndTime default to DateTime.MinValue, and ActualHours is stored separately
        /// rather than derived from their difference.
        /// </summary>
        public DateTime EndTime { get; set; }
        public DateTime StartTime { get; set; }
        public decimal? ActualHours { get; set; }
        public decimal? Adjustment { get; set; }
        public decimal? AgreementAdjustment { get; set; }
        public decimal? AgreementAmount { get; set; }
        public decimal? AgreementHours { get; set; }
        public decimal? HourlyRate { get; set; }
        public decimal? HourlyCost { get; set; }
        public decimal? InvoicedAmount { get; set; }
        public decimal? InvoicedHours { get; set; }
        public string AgreementName { get; set; }
        public string AgreementType { get; set; }
        public string BusinessUnit { get; set; }
        public string ChargeTo { get; set; }
        public string InternalNotes { get; set; }
        public string Location { get; set; }
        public string MemberIdentifier { get; set; }
        public string MemberName { get; set; }
        public string Notes { get; set; }
        public string WorkRole { get; set; }
        public string WorkType { get; set; }
        public string ProjectName { get; set; }
        public int? ProjectNumber { get; set; }
        public string PhaseName { get; set; }
        public int? TicketNumber { get; set; }
        public string TicketSummary { get; set; }
    }

    // SalesTaxDetails
    public class SalesTaxDetail
    {
        public bool TaxExpenses { get; set; }
        public bool TaxProducts { get; set; }
        public bool TaxServices { get; set; }
        public decimal? Amount { get; set; }
        public decimal? Rate { get; set; }
        /// <summary>
        /// TaxLevel is the only non-nullable number on this class and reads 0 when unset.
        /// </summary>
        public int TaxLevel { get; set; }
        /// <summary>
        /// Sits beside SingleUnitMin and SingleUnitMax, but no code here applies those limits, and
        /// each bound may be null independently of the flag.
        /// </summary>
        public bool ApplySingleUnitLimit { get; set; }
        public decimal? SingleUnitMax { get; set; }
        public decimal? SingleUnitMin { get; set; }
        public decimal? TaxableMax { get; set; }
        public string Caption { get; set; }
        public string RateType { get; set; }
        public string TaxAgencyXref { get; set; }
        public string TaxCodeXref { get; set; }
    }

    // AgreementDetails
    public class AgreementDetail
    {
        /// <summary>
        /// Every member of this class is either a nullable decimal or a string, so an agreement
        /// line with nothing set has all members null.
        /// </summary>
        public decimal? Hours { get; set; }
        public decimal? TimeAmount { get; set; }
        public decimal? ExpenseAmount { get; set; }
        public decimal? ProductAmount { get; set; }
        public decimal? SalesTaxAmount { get; set; }
        public decimal? FixedFeeAmount { get; set; }
        public string AgreementName { get; set; }
        public string AgreementType { get; set; }
        public string DetailType { get; set; }
        public decimal? BillingAmount { get; set; }
    }

    /// <summary>
    /// Apart from Id, each value-type member is nullable, so a result can omit any field without it
    /// being read as 0, false or DateTime.MinValue.
    /// </summary>
    public class InvoiceFindResult
    {
        public int Id { get; set; }
        public string BillingTypeIdentifier { get; set; }
        public string AgreementName { get; set; }
        public string AgreementType { get; set; }
        public string BusinessUnit { get; set; }
        public string Location { get; set; }
        public string CompanyName { get; set; }
        public int? TicketNumber { get; set; }
        public string TicketSummary { get; set; }
        public DateTime? InvoiceDate { get; set; }
        public DateTime? DueDate { get; set; }
        public string Status { get; set; }
        public string InvoiceType { get; set; }
        public string ProjectName { get; set; }
        public string PhaseName { get; set; }
        public string Territory { get; set; }
        public bool? Closed { get; set; }
        public bool? Email { get; set; }
        public string InvoiceNumber { get; set; }
        public bool? GlPosted { get; set; }
        /// <summary>
        /// Named GlBatchIdentifier here but GlBatchId on Invoice, so copying between the two
        /// classes cannot rely on matching property names.
        /// </summary>
        public string GlBatchIdentifier { get; set; }
        public string BillingDelivery { get; set; }
        public string RoutedMemberIdentifier { get; set; }
        public string RoutedMemberName { get; set; }
        /// <summary>
        /// Nullable here, while the same amount on Invoice is a plain decimal, so mapping a missing
        /// value onto Invoice turns it into 0.
        /// </summary>
        public decimal? InvoiceAmount { get; set; }

        // Following parameters are not availabele in the API and used for query, sorting
        public int? ContactId { get; set; }
        /// <summary>
        /// Holds the company as a nullable id, whereas Invoice carries whole Company objects.
        /// Neither class converts between the two.
        /// </summary>
        public int? CompanyId { get; set; }
        public int? StatusId { get; set; }
        public decimal? PaidAmount { get; set; }
        public DateTime? PaidDate { get; set; }
        public int? ProjectId { get; set; }
        public int? AgreementId { get; set; }
        public string UpdatedBy { get; set; }
        public DateTime? LastUpdated { get; set; }
    }
}
