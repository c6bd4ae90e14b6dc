/*
 * A credit memo line that is not tied to an invoice, adding item, job, quantity, tax type and unit
 * price to DocumentLine.
 */
using System;

namespace Quaberia.ERP.Sage50US.Objects
{
    [Serializable]
    public class CustomerCreditMemoSalesLine : DocumentLine
    {
        public string InventoryItemReference { get; set; }
        public string JobReference { get; set; }
        public decimal? Quantity { get; set; }
        public int? SalesTaxType { get; set; }
        public decimal? UnitPrice { get; set; }

        /// <summary>
        /// SalesTaxType is added as its plain integer value rather than hashed, and a null tax type
        /// counts as 0.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode() +
                    (this.InventoryItemReference ?? String.Empty).GetHashCode() +
                    (this.JobReference ?? String.Empty).GetHashCode() +
                    (this.Quantity ?? decimal.Zero).GetHashCode() +
                    (this.SalesTaxType ?? 0) +
                    (this.UnitPrice ?? decimal.Zero).GetHashCode();
        }
    }
}
