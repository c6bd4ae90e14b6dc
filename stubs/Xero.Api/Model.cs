// Stands in for the Xero accounting API client library (Xero.Api): the records of the API as the
// connector reads and writes them, with the API's JSON names and code values.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Xero.Api.Common;
using Xero.Api.Core.Model.Status;
using Xero.Api.Core.Model.Types;

namespace Xero.Api.Core.Model
{
    public class Address
    {
        public AddressType AddressType { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string City { get; set; }
        public string Region { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }
    }

    public class Phone
    {
        public PhoneType PhoneType { get; set; }
        public string PhoneNumber { get; set; }
        public string PhoneAreaCode { get; set; }
        public string PhoneCountryCode { get; set; }
    }

    public class ContactPerson
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string EmailAddress { get; set; }
    }

    public class Contact : HasUpdatedDate, IHasId
    {
        [JsonProperty("ContactID")]
        public Guid Id { get; set; }
        public string ContactNumber { get; set; }
        public string AccountNumber { get; set; }
        public string Name { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string EmailAddress { get; set; }
        public string TaxNumber { get; set; }
        public string Website { get; set; }
        public string ContactStatus { get; set; }
        public bool? IsSupplier { get; set; }
        public bool? IsCustomer { get; set; }
        public List<Address> Addresses { get; set; } = new List<Address>();
        public List<Phone> Phones { get; set; } = new List<Phone>();
        public List<ContactPerson> ContactPersons { get; set; } = new List<ContactPerson>();
    }

    public class LineItem
    {
        public string Description { get; set; }
        public decimal? Quantity { get; set; }
        public decimal? UnitAmount { get; set; }
        public string ItemCode { get; set; }
        public string AccountCode { get; set; }
        public string TaxType { get; set; }
        public decimal? LineAmount { get; set; }
    }

    public class Invoice : HasUpdatedDate, IHasId
    {
        [JsonProperty("InvoiceID")]
        public Guid Id { get; set; }
        public InvoiceType Type { get; set; }
        public Contact Contact { get; set; }
        [JsonProperty("InvoiceNumber")]
        public string Number { get; set; }
        public string Reference { get; set; }
        public DateTime? Date { get; set; }
        public DateTime? DueDate { get; set; }
        public InvoiceStatus? Status { get; set; }
        public string CurrencyCode { get; set; }
        public List<LineItem> LineItems { get; set; } = new List<LineItem>();
        public decimal? SubTotal { get; set; }
        public decimal? Total { get; set; }
        public decimal? AmountDue { get; set; }
        public decimal? AmountPaid { get; set; }
    }

    public class CreditNote : HasUpdatedDate, IHasId
    {
        [JsonProperty("CreditNoteID")]
        public Guid Id { get; set; }
        public CreditNoteType Type { get; set; }
        public Contact Contact { get; set; }
        [JsonProperty("CreditNoteNumber")]
        public string Number { get; set; }
        public string Reference { get; set; }
        public DateTime? Date { get; set; }
        public InvoiceStatus? Status { get; set; }
        public string CurrencyCode { get; set; }
        public List<LineItem> LineItems { get; set; } = new List<LineItem>();
        public decimal? SubTotal { get; set; }
        public decimal? Total { get; set; }
        public decimal RemainingCredit { get; set; }
    }

    public class PurchaseOrder : HasUpdatedDate, IHasId
    {
        [JsonProperty("PurchaseOrderID")]
        public Guid Id { get; set; }
        public Contact Contact { get; set; }
        [JsonProperty("PurchaseOrderNumber")]
        public string Number { get; set; }
        public string Reference { get; set; }
        public DateTime? Date { get; set; }
        public DateTime? DeliveryDate { get; set; }
        public string Status { get; set; }
        public List<LineItem> LineItems { get; set; } = new List<LineItem>();
        public decimal? Total { get; set; }
    }

    public class RepeatingInvoice : CoreData, IHasId
    {
        [JsonProperty("RepeatingInvoiceID")]
        public Guid Id { get; set; }
        public InvoiceType Type { get; set; }
        public Contact Contact { get; set; }
        public Schedule Schedule { get; set; }
        public string Reference { get; set; }
        public string Status { get; set; }
        public List<LineItem> LineItems { get; set; } = new List<LineItem>();
        public decimal? Total { get; set; }
    }

    public class Schedule
    {
        public int Period { get; set; }
        public string Unit { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? NextScheduledDate { get; set; }
    }

    public class Overpayment : HasUpdatedDate, IHasId
    {
        [JsonProperty("OverpaymentID")]
        public Guid Id { get; set; }
        public OverpaymentType Type { get; set; }
        public Contact Contact { get; set; }
        public DateTime? Date { get; set; }
        public string Status { get; set; }
        public decimal? Total { get; set; }
        public decimal RemainingCredit { get; set; }
    }

    public class SalesDetails
    {
        public decimal? UnitPrice { get; set; }
        public string AccountCode { get; set; }
        public string TaxType { get; set; }
    }

    public class PurchaseDetails
    {
        public decimal? UnitPrice { get; set; }
        public string AccountCode { get; set; }
        public string COGSAccountCode { get; set; }
        public string TaxType { get; set; }
    }

    public class Item : HasUpdatedDate, IHasId
    {
        [JsonProperty("ItemID")]
        public Guid Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string PurchaseDescription { get; set; }
        public bool? IsSold { get; set; }
        public bool? IsPurchased { get; set; }
        public SalesDetails SalesDetails { get; set; }
        public PurchaseDetails PurchaseDetails { get; set; }
    }

    public class Account : HasUpdatedDate, IHasId
    {
        [JsonProperty("AccountID")]
        public Guid Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public string TaxType { get; set; }
        public string Description { get; set; }
        public string Status { get; set; }
    }

    public class Payment : HasUpdatedDate, IHasId
    {
        [JsonProperty("PaymentID")]
        public Guid Id { get; set; }
        public Invoice Invoice { get; set; }
        public CreditNote CreditNote { get; set; }
        public Account Account { get; set; }
        public DateTime? Date { get; set; }
        public decimal? Amount { get; set; }
        public string Reference { get; set; }
        public string Status { get; set; }
    }

    public class TaxRate : CoreData
    {
        public string Name { get; set; }
        public string TaxType { get; set; }
        public string Status { get; set; }
        public decimal? EffectiveRate { get; set; }
    }

    public class Organisation : CoreData
    {
        [JsonProperty("OrganisationID")]
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string LegalName { get; set; }
        public string ShortCode { get; set; }
        public string BaseCurrency { get; set; }
        public string CountryCode { get; set; }
        public string OrganisationType { get; set; }
    }

    public class CreditNoteAllocation : CoreData
    {
        public decimal AppliedAmount { get; set; }
        public CreditNote CreditNote { get; set; }
        public Invoice Invoice { get; set; }
        public DateTime? Date { get; set; }
    }

    public class OverpaymentAllocation : CoreData
    {
        public decimal AppliedAmount { get; set; }
        public Overpayment Overpayment { get; set; }
        public Invoice Invoice { get; set; }
        public DateTime? Date { get; set; }
    }
}

namespace Xero.Api.Core.Model.Setup
{
    using Xero.Api.Core.Model;

    /// <summary>A chart of accounts to set up in one call.</summary>
    public class Setup
    {
        public List<Account> Accounts { get; set; } = new List<Account>();
    }

    public class ImportSummary
    {
        public ImportSummaryAccounts Accounts { get; set; }
        public ImportSummaryOrganisation Organisation { get; set; }
    }

    public class ImportSummaryAccounts
    {
        public int Total { get; set; }
        public int New { get; set; }
        public int Updated { get; set; }
        public int Errored { get; set; }
    }

    public class ImportSummaryOrganisation
    {
        public bool Present { get; set; }
    }
}

namespace Xero.Api.Core.Model.Status
{
    public enum ValidationStatus
    {
        [EnumMember(Value = "OK")] Ok,
        [EnumMember(Value = "WARNING")] Warning,
        [EnumMember(Value = "ERROR")] Error
    }

    public enum InvoiceStatus
    {
        [EnumMember(Value = "DRAFT")] Draft,
        [EnumMember(Value = "SUBMITTED")] Submitted,
        [EnumMember(Value = "AUTHORISED")] Authorised,
        [EnumMember(Value = "PAID")] Paid,
        [EnumMember(Value = "VOIDED")] Voided,
        [EnumMember(Value = "DELETED")] Deleted
    }
}

namespace Xero.Api.Core.Model.Types
{
    public enum InvoiceType
    {
        [EnumMember(Value = "ACCPAY")] AccountsPayable,
        [EnumMember(Value = "ACCREC")] AccountsReceivable
    }

    public enum CreditNoteType
    {
        [EnumMember(Value = "ACCPAYCREDIT")] AccountsPayable,
        [EnumMember(Value = "ACCRECCREDIT")] AccountsReceivable
    }

    public enum OverpaymentType
    {
        [EnumMember(Value = "RECEIVE-OVERPAYMENT")] ReceiveOverpayment,
        [EnumMember(Value = "SPEND-OVERPAYMENT")] SpendOverpayment
    }

    public enum AddressType
    {
        [EnumMember(Value = "POBOX")] PostOfficeBox,
        [EnumMember(Value = "STREET")] Street,
        [EnumMember(Value = "DELIVERY")] Delivery
    }

    public enum PhoneType
    {
        [EnumMember(Value = "DEFAULT")] Default,
        [EnumMember(Value = "DDI")] DirectDial,
        [EnumMember(Value = "MOBILE")] Mobile,
        [EnumMember(Value = "FAX")] Fax
    }

    /// <summary>The lists that take attachments.</summary>
    public enum AttachmentEndpointType
    {
        Contacts,
        Invoices,
        CreditNotes
    }
}
