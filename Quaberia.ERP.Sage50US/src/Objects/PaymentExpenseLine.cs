/*
 * Represents an entry in a Payment's expense line list, extending DocumentLine with inventory item
 * and job references, quantity, sales tax type and unit price. Its hash adds these five fields to
 * DocumentLine's hash, with null strings as empty and null numbers as 0, so an unset Quantity and
 * a Quantity of 0 hash the same.
 */
using System;

namespace Quaberia.ERP.Sage50US.Objects
{
    [Serializable]
    public class PaymentExpenseLine : DocumentLine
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
