/*
 * Carries one account record with the fields for both debtor and creditor use: identity and
 * address, bank details, payment terms and methods, VAT and posting links, reminder and interest
 * settings, invoicing options, and update tracking. It holds data only and applies no checks
 * between fields.
 */
using System;

namespace Quaberia.SAAS.Workbook.Objects
{
    /// <summary>
    /// Inherits the nullable Id. Every value-type member here is nullable too, so unset numbers,
    /// flags and dates stay null rather than 0 or false.
    /// </summary>
    public class Debtor : BaseWorkbookObject
    {
        /// <summary>
        /// These identify the account within a company; AccountType and ReportingGroupId are kept
        /// as raw ints.
        /// </summary>
        public string AccountNumber { get; set; }
		public int? CompanyId { get; set; }
		public int? AccountType { get; set; }
		public int? ReportingGroupId { get; set; }
		public string Name { get; set; }
		/// <summary>
		/// The postal address and contact block; country, state and county are held as ids, not
		/// names.
		/// </summary>
		public string Address1 { get; set; }
		public string Address2 { get; set; }
		public string Address3 { get; set; }
		public string ZipCode { get; set; }
		public string City { get; set; }
		public string PhoneNumber { get; set; }
		public string ContactName { get; set; }
		public string ContactPhoneNumber { get; set; }
		public bool? Blocked { get; set; }
		public int? CountryId { get; set; }
		public int? CountryStateId { get; set; }
		public int? CountryCountyId { get; set; }
		public int? LanguageId { get; set; }
		/// <summary>
		/// Creditor-side defaults sit beside the debtor-side ones that start at
		/// DebtorPaymentTermId, so one record type covers both roles.
		/// </summary>
		public int? CreditorPaymentTermId { get; set; }
		public int? CreditorVATId { get; set; }
		public int? CreditorActivityId { get; set; }
		public int? PostingGroupId { get; set; }
		/// <summary>
		/// Bank details are plain strings, and this class checks none of their formats.
		/// </summary>
		public string BankRegistrationNumber { get; set; }
		public string BankAccountNumber { get; set; }
		public int? DebtorPaymentTermId { get; set; }
		public int? DebtorVATId { get; set; }
		public string OurNumAtAccount { get; set; }
		public int? ReminderId { get; set; }
		public string PublicRegistrationNumber { get; set; }
		public string EAN { get; set; }
		public string OurAccountNo { get; set; }
		public bool? EmployeeCreditor { get; set; }
		public string SwiftNumber { get; set; }
		public string IBANNumber { get; set; }
		public string Telefax { get; set; }
		public string Email { get; set; }
		public int? DebtorPaymentMehtodId { get; set; }
		public int? CreditorPaymentDefinitionId { get; set; }
		public int? CreditorPaymentMethodId { get; set; }
		public string CreditorPaymentNumber { get; set; }
		public int? CreditorOffsetAccountId { get; set; }
		public bool? CreditorOffsetAccountAuto { get; set; }
		public int? PayCreditorNoteMethodId { get; set; }
		public string wbeInfo { get; set; }
		public bool? MiscAccount { get; set; }
		public bool? AllowCombinedPayment { get; set; }
		/// <summary>
		/// The Pay-prefixed members are kept as they stand; their bools are three-state, so null is
		/// distinct from false.
		/// </summary>
		public int? TmpArpPayId { get; set; }
		public int? PayGroupId { get; set; }
		public bool? PayPropDisabled { get; set; }
		public bool? PayPropSkipAllfCreditNote { get; set; }
		public bool? PayPropSkipAllfDebitAmount { get; set; }
		public bool? PayPropOmitCreditNote { get; set; }
		public DateTime? LastExportDate { get; set; }
		public bool? Internal { get; set; }
		public int? PrimarySupplyType { get; set; }
		/// <summary>
		/// Update tracking, matching the Activity trio under a different name: UpdateResourceId
		/// here, LastUpdatedResourceId there.
		/// </summary>
		public int? UpdateResourceId { get; set; }
		public DateTime? UpdateDate { get; set; }
		public int? UpdateType { get; set; }
		public int? InvoiceDeliveryType { get; set; }
		public bool? PrintStatement { get; set; }
		public decimal? HoursCostPrice { get; set; }
		public int? BankId { get; set; }
		public bool? UseReminderHandling { get; set; }
		public string CreditorPayCodeDefinition { get; set; }
		public int? PaymentCardIdentificationNumberSetup { get; set; }
		public int? SupplierResourceID { get; set; }
		/// <summary>
		/// Spelled CurrencyID. Newtonsoft writes that casing as is, though it matches JSON names
		/// case-insensitively when reading.
		/// </summary>
		public int? CurrencyID { get; set; }
		public decimal? AccrualOfInterestYearPercent { get; set; }
		public decimal? ReminderChargeAmount { get; set; }
		public int? SalesTaxCodeId { get; set; }
		public bool? CreditorAllowedZeroPricefactor { get; set; }
		public int? DebtorInterestGroupId { get; set; }
		public bool? DeliveryDebtorOnly { get; set; }
		public int? PublicRegNoCheck { get; set; }
		public string EInvoiceCustomDefined { get; set; }
		public int? Used { get; set; }
		public int? AccrualMonthsDefault { get; set; }
		public string ExternalReference { get; set; }
		public string InvoicingEmail { get; set; }
		public decimal? CreditInsuranceAmount { get; set; }
		public int? PublicRegNoCheckType { get; set; }
		public int? InvoiceReportWatermarkId { get; set; }
		public int? PriceReportWatermarkId { get; set; }
		public int? DefaultAccrualAccountId { get; set; }
		public int? ExpenseEntryVoucherCurrencyMethod { get; set; }
		public bool? CreditorSendRemittanceAdvice { get; set; }
    }
}
