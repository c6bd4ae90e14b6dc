/*
 * Represents one receipt line applied to an invoice, adding the paid amount, discount and
 * references to DocumentLine. Its hash adds each field's hash to the base hash.
 */
using System;
using System.Collections.Generic;

namespace Quaberia.ERP.Sage50USV2023_0.Objects
{
    [Serializable]
    public class ReceiptInvoiceLine : DocumentLine
    {
        public decimal? AmountPaid { get; set; }

        public string DiscountAccountReference { get; set; }

        public decimal? DiscountAmount { get; set; }

        public string InvoiceReference { get; set; }

        public string JobReference { get; set; }

        public override int GetHashCode()
        {
            // A null AmountPaid or DiscountAmount hashes like 0, and a null reference hashes like
            // an empty string.
            return base.GetHashCode() +
                AmountPaid.GetValueOrDefault().GetHashCode() +
                (DiscountAccountReference ?? string.Empty).GetHashCode() +
                DiscountAmount.GetValueOrDefault().GetHashCode() +
                (InvoiceReference ?? string.Empty).GetHashCode() +
                (JobReference ?? string.Empty).GetHashCode();
        }
    }
}
