/*
 * Serves as the base line item for transaction documents, with an account, amount, description,
 * used flag, inventory item and job references, quantity and unit price, all optional. Several
 * line types, such as QuoteLine and SalesOrderLine, derive from it and add their own fields to
 * this hash.
 */
using System;
using System.Xml.Serialization;

namespace Quaberia.ERP.Sage50US.Objects
{
    [Serializable]
    public class Line : BaseObject
    {
        #region Properties
        public string AccountReference { get; set; }
        public decimal? Amount { get; set; }
        public string Description { get; set; }
        public bool? IsUsed { get; set; }
        public string InventoryItemReference { get; set; }
        public string JobReference { get; set; }
        public decimal? Quantity { get; set; }
        public decimal? UnitPrice { get; set; }
        #endregion

        public override int GetHashCode()
        {
            // Nulls become empty, false or 0 before hashing, so a null Amount and an Amount of 0
            // hash alike, and the same holds for Quantity and UnitPrice.
            return base.GetHashCode() +
                (this.AccountReference ?? string.Empty).GetHashCode() +
                (this.Amount ?? 0).GetHashCode() +
                (this.Description ?? string.Empty).GetHashCode() +
                (this.IsUsed ?? false).GetHashCode() +
                (this.InventoryItemReference ?? string.Empty).GetHashCode() +
                (this.JobReference ?? string.Empty).GetHashCode() +
                (this.Quantity ?? 0).GetHashCode() +
                (this.UnitPrice ?? 0).GetHashCode();
        }
    }
}
