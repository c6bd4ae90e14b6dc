/*
 * Represents an entry in a Receipt's invoice line list, extending DocumentLine with the amount
 * paid, discount account and discount amount, the invoice reference and a job reference.
 * GetHashCode adds these five fields to DocumentLine's hash, mapping null text to empty and null
 * amounts to 0, so an unset AmountPaid and 0 hash alike.
 */
using System;

namespace Quaberia.ERP.Sage50US.Objects
{
    [Serializable]
    public class ReceiptInvoiceLine : DocumentLine
    {
        #region Properties
        public decimal? AmountPaid { get; set; }
        public string DiscountAccountReference { get; set; }
        public decimal? DiscountAmount { get; set; }
        public string InvoiceReference { get; set; }
        public string JobReference { get; set; }
        #endregion

        public override int GetHashCode()
        {
            return base.GetHashCode() +
                (this.AmountPaid ?? 0).GetHashCode() +
                (this.DiscountAccountReference ?? string.Empty).GetHashCode() +
                (this.DiscountAmount ?? 0).GetHashCode() +
                (this.InvoiceReference ?? string.Empty).GetHashCode() +
                (this.JobReference ?? string.Empty).GetHashCode();
        }
    }
}
