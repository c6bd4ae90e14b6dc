using System;
using Xero.Api.Core.Model.Types;

namespace Quaberia.SAAS.Xero.Objects
{
    /// <summary>
    /// One amount of a credit note or overpayment applied to an invoice, as the Allocate Payments
    /// task writes it.
    /// </summary>
    [Serializable]
    public class Allocation
    {
        public Guid ContactId { get; set; }
        public string ContactName { get; set; }
        public decimal Amount { get; set; }
        public CreditNoteAllocation CreditNote { get; set; }
        public InvoiceAllocation Invoice { get; set; }
        public OverpaymentAllocation Overpayment { get; set; }
    }

    [Serializable]
    public class CreditNoteAllocation
    {
        public Guid Id { get; set; }
        public string Number { get; set; }
        public CreditNoteType Type { get; set; }
        public decimal Total { get; set; }
    }

    [Serializable]
    public class InvoiceAllocation
    {
        public Guid Id { get; set; }
        public string Number { get; set; }
        public InvoiceType Type { get; set; }
        public decimal Total { get; set; }
    }

    [Serializable]
    public class OverpaymentAllocation
    {
        public Guid Id { get; set; }
        public OverpaymentType Type { get; set; }
        public decimal Total { get; set; }
    }

    public enum TypeEnum
    {
        SalesInvoice,
        PurchaseInvoice,
        SalesCredit,
        PurchaseCredit,
        ReceiveOverpayment,
        SpendOverpayment
    }

    /// <summary>
    /// An invoice, credit note or overpayment with the amount still open, while payments are
    /// allocated.
    /// </summary>
    public class OutstandingAllocation
    {
        public Guid ContactId { get; set; }
        public string ContactName { get; set; }
        public Guid Id { get; set; }
        public string Number { get; set; }
        public DateTime Date { get; set; }
        public TypeEnum Type { get; set; }
        public decimal Amount { get; set; }
        public decimal AmountOutstanding { get; set; }

        /// <summary>The type with the number, or the id where there is no number, e.g. "SalesInvoice INV-0001".</summary>
        public string DisplayName => $"{Type} {(string.IsNullOrEmpty(Number) ? Id.ToString() : Number)}";
    }
}
