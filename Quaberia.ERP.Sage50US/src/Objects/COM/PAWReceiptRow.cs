/*
 * Carries one distribution line of a receipt. PAWReceipt writes each row as a Distribution element
 * and builds rows while reading; every field starts null and stays null unless ReadFrom finds its
 * element.
 */
using System;

namespace Quaberia.ERP.Sage50US.Objects.COM
{
    public class PAWReceiptRow
    {
        public string InvoicePaid { get; set; }
        public decimal? DiscountAmount { get; set; }
        public decimal? Quantity { get; set; }
        public string ItemID { get; set; }
        public string Description { get; set; }
        public string GLAccount { get; set; }
        public decimal? UnitPrice { get; set; }
        /// <summary>
        /// Read with ReadElementContentAsInt in PAWReceipt.ReadFrom, so a Tax_Type element with
        /// non-integer or empty content makes that read throw.
        /// </summary>
        public int? TaxType { get; set; }
        public string UnitOfMeasureID { get; set; }
        public decimal? UMStockingUnits { get; set; }
        public decimal? UMStockingQuantity { get; set; }
        public decimal? UMStockingUnitPrice { get; set; }
        public decimal? Weight { get; set; }
        public string UPC_SKU { get; set; }
        public string InventoryAccount { get; set; }
        public string CostOfSalesAccount { get; set; }
        public decimal? CostOfSalesAmount { get; set; }
        public string SalesTaxAuthority { get; set; }
        public string JobID { get; set; }
        public decimal? Amount { get; set; }
        public DateTime? GLDateClearedInBankReconciliation { get; set; }
        public DateTime? InventoryDateClearedInBankReconciliation { get; set; }
        public DateTime? CostOfSalesDateClearedInBankReconciliation { get; set; }
        public DateTime? DiscountDateClearedInBankReconciliation { get; set; }
        public string SerialNumber { get; set; }

        public PAWReceiptRow()
        { }

    }
}
