/*
 * Represents one direct-sale line of a receipt, with item, job, quantity, tax type and unit price
 * added to DocumentLine. Its hash is the base hash plus one hash per field.
 */
using System;
using System.Collections.Generic;

namespace Quaberia.ERP.Sage50USV2023_0.Objects
{
    [Serializable]
    public class ReceiptSalesLine : DocumentLine
    {
        public string InventoryItemReference { get; set; }

        public string JobReference { get; set; }

        public decimal? Quantity { get; set; }

        public int? SalesTaxType { get; set; }

        public decimal? UnitPrice { get; set; }

        public override int GetHashCode()
        {
            // Null Quantity, UnitPrice and SalesTaxType each hash like 0, so clearing a zero value
            // leaves the total unchanged.
            return base.GetHashCode() +
                (InventoryItemReference ?? string.Empty).GetHashCode() +
                (JobReference ?? string.Empty).GetHashCode() +
                Quantity.GetValueOrDefault().GetHashCode() +
                SalesTaxType.GetValueOrDefault().GetHashCode() +
                UnitPrice.GetValueOrDefault().GetHashCode();
        }
    }
}
