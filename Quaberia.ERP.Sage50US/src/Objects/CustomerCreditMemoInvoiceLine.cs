/*
 * A credit memo line that refers back to an invoice and one of its lines. It adds item, job,
 * quantity and unit price to the account, amount and description of DocumentLine.
 */
using System;

namespace Quaberia.ERP.Sage50US.Objects
{
    [Serializable]
    public class CustomerCreditMemoInvoiceLine : DocumentLine
    {
        public string InventoryItemReference { get; set; }
        public string InvoiceReference { get; set; }
        public string JobReference { get; set; }
        public decimal? Quantity { get; set; }
        public string SalesInvoiceLineReference { get; set; }
        public decimal? UnitPrice { get; set; }

        /// <summary>
        /// Extends the DocumentLine hash; a null Quantity or UnitPrice hashes like zero, and null
        /// references hash like empty strings.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode() +
                    (this.InventoryItemReference ?? String.Empty).GetHashCode() +
                    (this.InvoiceReference ?? String.Empty).GetHashCode() +
                    (this.JobReference ?? String.Empty).GetHashCode() +
                    (this.Quantity ?? decimal.Zero).GetHashCode() +
                    (this.SalesInvoiceLineReference ?? String.Empty).GetHashCode() +
                    (this.UnitPrice ?? decimal.Zero).GetHashCode();

        }
    }
}
