/*
 * Carries one Workbook invoice as a flat set of settable properties, plus its line items and two
 * debtor records. Nearly every scalar is nullable, so a field that is never set stays null and can
 * be told apart from a real zero, false or date. The non-nullable UpdateDate is what lets the
 * class satisfy ITrackModifications.
 */
using System;
using Quaberia.SAAS.Workbook.Interfaces;

namespace Quaberia.SAAS.Workbook.Objects
{

    /// <summary>
    /// Extends BaseWorkbookObject and implements ITrackModifications, whose only requirement is
    /// UpdateDate, declared at the end of the property list.
    /// </summary>
    public class Invoice : BaseWorkbookObject, ITrackModifications
    {
        #region Attributes
        /// <summary>
        /// Three numbering fields sit side by side: InvoiceNumber and NumberNumeric as nullable
        /// ints and Number as text. Nothing here keeps them in step.
        /// </summary>
        public Nullable<int> InvoiceNumber { get; set; }
        public Nullable<int> AccountNumber { get; set; }
        public string AmountInWords { get; set; }
        /// <summary>
        /// Amounts come in pairs, a base value and a Currency twin, with CurrencyId, CurrencyRate
        /// and CurrencyDate further down. No property computes one from the other, so both must be
        /// set explicitly.
        /// </summary>
        public Nullable<decimal> AmountNet { get; set; }
        public Nullable<decimal> AmountNetCurrency { get; set; }
        public Nullable<decimal> AmountNetVatAttract { get; set; }
        public Nullable<decimal> AmountNetVatAttractCurrency { get; set; }
        /// <summary>
        /// AmountTot is not derived from AmountNet and AmountVat in this class; whatever total is
        /// assigned is kept as it is.
        /// </summary>
        public Nullable<decimal> AmountTot { get; set; }
        public Nullable<decimal> AmountTotalCurrency { get; set; }
        public Nullable<decimal> AmountVat { get; set; }
        public Nullable<decimal> AmountVatCurrency { get; set; }
        public Nullable<DateTime> ApprovalDate { get; set; }
        public Nullable<int> ApprovalResourceId { get; set; }
        public Nullable<int> ArpVatId { get; set; }
        public string BankAccNo { get; set; }
        public string BankName { get; set; }
        public string BankRegNo { get; set; }
        public string Comment { get; set; }
        public string CompanyAddressLabel { get; set; }
        public Nullable<int> CompanyId { get; set; }
        public Nullable<int> CreditorId { get; set; }
        public string CompanyName { get; set; }
        public string CompanyPayText { get; set; }
        public Nullable<int> CorrectionInvoiceId { get; set; }
        /// <summary>
        /// Boolean flags are Nullable&lt;bool&gt;, which gives three states: true, false, or null
        /// when never assigned.
        /// </summary>
        public Nullable<bool> SubtractCreditNotes { get; set; }
        public Nullable<bool> CreditNoteCloseJob { get; set; }
        public Nullable<DateTime> CurrencyDate { get; set; }
        public Nullable<int> CurrencyId { get; set; }
        public Nullable<decimal> CurrencyRate { get; set; }
        public string CustomerOrderNumber { get; set; }
        public string CustomerOrderNumberTitle { get; set; }
        public string CustomerReferenceAccountNumber { get; set; }
        public Nullable<DateTime> Date { get; set; }
        public string DebtorAttention { get; set; }
        public string DebtorCompanyNumber { get; set; }
        public Nullable<int> DebtorId { get; set; }
        public string DebtorLabel { get; set; }
        public Nullable<int> DeliveryArpAccId { get; set; }
        public Nullable<bool> DoIndentLines { get; set; }
        public Nullable<bool> DoNotCapitalize { get; set; }
        public Nullable<DateTime> DueDate { get; set; }
        public string EAN { get; set; }
        public Nullable<bool> EliminatePartInvoice { get; set; }
        public Nullable<DateTime> ExportDate { get; set; }
        public Nullable<int> ExportResourceId { get; set; }
        public string ExternalReference { get; set; }
        public string FileCopyDraftVersion { get; set; }
        public string FileCopyFinalVersion { get; set; }
        public Nullable<int> FinalInvoiceMethod { get; set; }
        public string FinalInvoiceMethodComment { get; set; }
        public Nullable<DateTime> FinalInvoiceMethodLastUpdateDate { get; set; }
        public Nullable<int> FinalInvoiceMethodUpdateResourceId { get; set; }
        public string Headline { get; set; }
        public string ImportCd { get; set; }
        public Nullable<int> IncludeVouchers { get; set; }
        public Nullable<bool> Internal { get; set; }
        public string InternalComment { get; set; }
        public string Introduction { get; set; }
        public Nullable<int> JobId { get; set; }
        public Nullable<int> JournalNumber { get; set; }
        public string KIDnum { get; set; }
        public Nullable<int> Language { get; set; }
        public Nullable<bool> MainInvoice { get; set; }
        public Nullable<int> MainInvoiceId { get; set; }
        public string Number { get; set; }
        public Nullable<int> NumberNumeric { get; set; }
        public Nullable<bool> PartInvoiceEliminated { get; set; }
        public Nullable<decimal> PartialInvoiceExpPostCheckAmount { get; set; }
        public Nullable<bool> PartialInvoiceExpPostIsApproved { get; set; }
        public Nullable<int> PayModeAccountNo { get; set; }
        public Nullable<int> PayModeCheckDigit { get; set; }
        public string PayModeDebtorAnnotation { get; set; }
        public Nullable<int> PayModeId { get; set; }
        public string PayModeIdentificationLine { get; set; }
        public string PayModeIdentificationNo { get; set; }
        public Nullable<int> PayTermId { get; set; }
        public string PayTermText { get; set; }
        public Nullable<DateTime> PaymentDateRefOnly { get; set; }
        public Nullable<int> PaymentStatusForSystemsWithoutFinance { get; set; }
        /// <summary>
        /// Payment status is held twice, as an id and as a text, and the two are independent
        /// properties.
        /// </summary>
        public Nullable<int> PaymentStatusId { get; set; }
        public string PaymentStatusText { get; set; }
        public Nullable<DateTime> PostDate { get; set; }
        public Nullable<DateTime> PrintDate { get; set; }
        public Nullable<int> RemainingBillingAmount { get; set; }
        public Nullable<int> ReportLayoutId { get; set; }
        public Nullable<int> ReportWatermarkId { get; set; }
        public Nullable<int> ResponsibleResourceId { get; set; }
        public Nullable<bool> ReverseCharge { get; set; }
        public Nullable<DateTime> SalesDate { get; set; }
        public Nullable<bool> ShowCurrency { get; set; }
        public Nullable<bool> ShowDecimals { get; set; }
        public Nullable<bool> ShowDividingLines { get; set; }
        public Nullable<bool> ShowLineHours { get; set; }
        public Nullable<bool> ShowLineHoursPrice { get; set; }
        public Nullable<bool> ShowLinePrice { get; set; }
        public Nullable<int> ShowLines { get; set; }
        public Nullable<bool> ShowPartInvoiceExpenseDetails { get; set; }
        public Nullable<bool> ShowPhaseNumber { get; set; }
        public Nullable<bool> ShowPhasePrice { get; set; }
        public Nullable<bool> ShowPhases { get; set; }
        public Nullable<bool> ShowVATPercent { get; set; }
        /// <summary>
        /// Stat is a plain nullable int, and the type does not tie it to InvoiceStatusEnum, so any
        /// int can be stored.
        /// </summary>
        public Nullable<int> Stat { get; set; }
        public Nullable<bool> SubInvoice { get; set; }
        public Nullable<int> SubscriptionCustomerId { get; set; }
        public Nullable<int> TaxCodeId { get; set; }
        public string Title { get; set; }
        public string TmpCd { get; set; }
        public Nullable<int> TmpId { get; set; }
        public Nullable<int> TypeId { get; set; }

        /// <summary>
        /// InvoiceType is a nullable int with no enum attached, so valid values are not checked
        /// here.
        /// </summary>
        public Nullable<int> InvoiceType { get; set; }
        /// <summary>
        /// InvoiceDate is typed as string, unlike Date, DueDate and the other nullable DateTime
        /// fields. Any parsing or formatting of it rests with the code that reads or writes it.
        /// </summary>
        public string InvoiceDate { get; set; }
        /// <summary>
        /// UDC1 to UDC5 are five free-text string slots with no length or format rule in this
        /// class.
        /// </summary>
        public string UDC1 { get; set; }
        public string UDC2 { get; set; }
        public string UDC3 { get; set; }
        public string UDC4 { get; set; }
        public string UDC5 { get; set; }
        public Nullable<int> UpdateResId { get; set; }
        public Nullable<int> UpdateType { get; set; }
        public Nullable<bool> UseActGrouping { get; set; }
        public Nullable<decimal> VATPercent { get; set; }
        public Nullable<DateTime> eTransferDate { get; set; }
        public Nullable<int> eTransferResId { get; set; }

        /// <summary>
        /// Line items are held as an array that stays null until assigned, so readers must handle
        /// both null and empty.
        /// </summary>
        public InvoiceItem[] InvoiceItems { get; set; }
        /// <summary>
        /// Debtor and DeliveryDebtor share the Debtor type. DebtorId above is a separate value, and
        /// nothing here keeps it equal to the Debtor object's own data.
        /// </summary>
        public Debtor Debtor { get; set; }
        public Debtor DeliveryDebtor { get; set; }

        /// <summary>
        /// This property is non-nullable, so a new instance holds DateTime.MinValue until it is
        /// set; it is the member that ITrackModifications requires.
        /// </summary>
        public DateTime UpdateDate { get; set; }

        #endregion
    }
}
