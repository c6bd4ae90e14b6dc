/*
 * Describes a customer credit memo: the shared transaction header plus customer, tax, freight,
 * note and date fields. It also holds two line lists, one for lines tied to invoices and one for
 * plain sales lines. Both lists start empty and take part in the error check and the hash, so an
 * error or a change on any line shows up on the memo.
 */
using System;

namespace Quaberia.ERP.Sage50US.Objects
{
    [Serializable]
    public class CustomerCreditMemo : BaseTransaction
    {
        public string CustomerReference { get; set; }
        public string SalesRepresentativeReference { get; set; }
        public decimal? AmountDue { get; set; }
        public string CustomerNote { get; set; }
        public string CustomerPurchaseOrderNumber { get; set; }
        public DateTime? DateDue { get; set; }
        public DateTime? DiscountDate { get; set; }
        public string FreightAccountReference { get; set; }
        public decimal? FreightAmount { get; set; }
        public bool? PrintCustomerNoteAfterLineItems { get; set; }
        public string ReturnAuthorization { get; set; }
        public decimal? SalesTaxAmount { get; set; }
        public string SalesTaxCodeReference { get; set; }
        public string StatementNote { get; set; }
        public BaseObjectList<CustomerCreditMemoInvoiceLine> CustomerCreditMemoInvoiceLines { get; set; }
        public BaseObjectList<CustomerCreditMemoSalesLine> CustomerCreditMemoSalesLines { get; set; }

        /// <summary>
        /// Both lists are created here so lines can be added directly and HasErrors and GetHashCode
        /// find non-null lists in the usual case.
        /// </summary>
        public CustomerCreditMemo()
        {
            this.CustomerCreditMemoInvoiceLines = new BaseObjectList<CustomerCreditMemoInvoiceLine>();
            this.CustomerCreditMemoSalesLines = new BaseObjectList<CustomerCreditMemoSalesLine>();
        }

        /// <summary>
        /// True if the header, the ship-to address (through the base) or any line in either list
        /// has import messages.
        /// </summary>
        public override bool HasErrors
        {
            get
            {
                return base.HasErrors ||
                    (this.CustomerCreditMemoInvoiceLines != null && (this.CustomerCreditMemoInvoiceLines.HasErrors())) ||
                    (this.CustomerCreditMemoSalesLines != null && (this.CustomerCreditMemoSalesLines.HasErrors()));
            }
        }

        /// <summary>
        /// Each line list adds its order-sensitive hash, and a null list adds 0. Null nullable
        /// fields fall back to empty, zero, MinValue or false, so a null FreightAmount hashes the
        /// same as 0.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode() +
                   (this.CustomerReference ?? String.Empty).GetHashCode() +
                   (this.SalesRepresentativeReference ?? String.Empty).GetHashCode() +
                   (this.AmountDue ?? decimal.Zero).GetHashCode() +
                   (this.CustomerNote ?? String.Empty).GetHashCode() +
                   (this.CustomerPurchaseOrderNumber ?? String.Empty).GetHashCode() +
                   (this.DateDue ?? DateTime.MinValue).GetHashCode() +
                   (this.DiscountDate ?? DateTime.MinValue).GetHashCode() +
                   (this.FreightAccountReference ?? String.Empty).GetHashCode() +
                   (this.FreightAmount ?? decimal.Zero).GetHashCode() +
                   (this.PrintCustomerNoteAfterLineItems ?? false).GetHashCode() +
                   (this.ReturnAuthorization ?? String.Empty).GetHashCode() +
                   (this.SalesTaxAmount ?? decimal.Zero).GetHashCode() +
                   (this.SalesTaxCodeReference ?? String.Empty).GetHashCode() +
                   (this.StatementNote ?? String.Empty).GetHashCode() +
                   (this.CustomerCreditMemoInvoiceLines != null ? this.CustomerCreditMemoInvoiceLines.GetHashCode() : 0) +
                   (this.CustomerCreditMemoSalesLines != null ? this.CustomerCreditMemoSalesLines.GetHashCode() : 0);
        }
    }
}
