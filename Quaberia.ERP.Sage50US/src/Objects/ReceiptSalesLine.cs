/*
 * Represents an entry in a Receipt's sales line list, extending DocumentLine with inventory item
 * and job references, quantity, sales tax type and unit price. Its hash adds these five fields to
 * DocumentLine's hash, with null strings as empty and null numbers as 0, so an unset UnitPrice and
 * a UnitPrice of 0 hash the same.
 */
using System;

namespace Quaberia.ERP.Sage50US.Objects
{
    [Serializable]
    public class ReceiptSalesLine : DocumentLine
    {
        #region Properties
        public string InventoryItemReference { get; set; }
        public string JobReference { get; set; }
        public decimal? Quantity { get; set; }
        public int? SalesTaxType { get; set; }
        public decimal? UnitPrice { get; set; }
        #endregion

        public override int GetHashCode()
        {
            return base.GetHashCode() +
                (this.InventoryItemReference ?? string.Empty).GetHashCode() +
                (this.JobReference ?? string.Empty).GetHashCode() +
                (this.Quantity ?? 0).GetHashCode() +
                (this.SalesTaxType ?? 0).GetHashCode() +
                (this.UnitPrice ?? 0).GetHashCode();
        }
    }
}
