using System;
using System.Collections.Generic;
using Quaberia.ERP.SageEvolutionV7.Interface;

namespace Quaberia.ERP.SageEvolutionV7.Model
{
    /// <summary>
    /// A sales or purchase line. Every value is nullable, so null means "not supplied", which is
    /// different from zero. There is no override of GetFriendlyIdentifier, so a line is identified
    /// by ExternalId, then Id, then type name. Errors are written out only when the list has items.
    /// ExternalId is written out only when it is non-empty.
    /// </summary>
    [Serializable]
    public class OrderItem : BaseSageEvolutionObject , ICustomFieldObject
    {
        #region Properties
        /// <summary>
        /// The branch of this ordered item
        /// </summary>
        public LookupByCodeObject Branch { get; set; }
        /// <summary>
        /// Line Item Description
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// All Discounts for line item
        /// </summary>
        public double? Discount { get; set; }
        /// <summary>
        /// Percentage Discount
        /// </summary>
        public double? DiscountPercent { get; set; }
        /// <summary>
        /// GL Account Only if not tracking Inventory
        /// </summary>
        public LookupByCodeObject GlAccount { get; set; }
        /// <summary>
        /// Link to purchase Line Just a reference ID
        /// Use the api/Supplier/Inventory/OrderAndReceive
        /// </summary>
        public long? GrvLineId { get; set; }
        /// <summary>
        /// The index
        /// </summary>
        public int? Index { get; set; }
        /// <summary>
        /// Inventory Item code, If not tracking Inventory then use GlAccount
        /// </summary>
        public LookupByCodeObject InventoryItem { get; set; }
        /// <summary>
        /// Job Id
        /// </summary>
        public int? JobId { get; set; }
        /// <summary>
        /// Last Process Quantity
        /// </summary>
        public double? LastProcess { get; set; }
        /// <summary>
        /// Sub Inventory Location
        /// </summary>
        public LookupByCodeObject Lot { get; set; }
        /// <summary>
        /// The module this line item is process against for each module type, used for listing
        /// </summary>
        public Pastel.Evolution.Module? Module { get; set; }
        /// <summary>
        /// Any additional Information you require
        /// Is stored against each line item.
        /// </summary>
        public string Note { get; set; }
        /// <summary>
        /// This is the outstanding Quantity of this line item
        /// Set it here for the total needed to process
        /// </summary>
        public double? Outstanding { get; set; }
        /// <summary>
        /// Override purchase Account
        /// </summary>
        public LookupByCodeObject OverrideCostOfSalesAccount { get; set; }
        /// <summary>
        /// Override Purchase Account
        /// </summary>
        public LookupByCodeObject OverridePurchaseAccount { get; set; }
        /// <summary>
        /// Override the sales account
        /// </summary>
        public LookupByCodeObject OverrideSalesAccount { get; set; }
        /// <summary>
        /// Override Stock Account
        /// </summary>
        public LookupByCodeObject OverrideStockAccount { get; set; }
        /// <summary>
        /// Price List
        /// </summary>
        public LookupByNameObject PriceList { get; set; }
        /// <summary>
        /// Processed Quantity Normally read only
        /// </summary>
        public double? Processed { get; set; }
        /// <summary>
        /// The project this row is running on
        /// </summary>
        public LookupByCodeObject Project { get; set; }
        /// <summary>
        /// The ordered/processed quantity  > 0
        /// Use this for purchases and sales
        /// </summary>
        public double? Quantity { get; set; }
        /// <summary>
        /// The Rep id
        /// </summary>
        public LookupByCodeObject Representative { get; set; }
        /// <summary>
        /// Reserved Quantity
        /// </summary>
        public double? Reserved { get; set; }
        /// <summary>
        /// Tax Mode. Good for Sales, Purchases only not for journals 
        /// </summary>
        public Pastel.Evolution.TaxMode? TaxMode { get; set; }
        /// <summary>
        /// The tax Type
        /// </summary>
        public LookupByCodeObject TaxType { get; set; }
        /// <summary>
        /// Outstanding Quantity = ordered - processed quantities
        /// </summary>
        public double? ToProcess { get; set; }
        /// <summary>
        /// Total including Additional costs 
        /// </summary>
        public double? TotalAdditionalCost { get; set; }
        /// <summary>
        /// Foreign Amounts
        /// </summary>
        public double? TotalAdditionalCostForeign { get; set; }
        /// <summary>
        /// Total Amount  
        /// </summary>
        public double? TotalExcl { get; set; }
        /// <summary>
        /// Total before any discounts
        /// Normally CalculateTotal(LinkMethod.BeforeDiscount , LinkTotals.Total)
        /// </summary>
        public double? TotalExclBeforeDiscount { get; set; }
        /// <summary>
        /// Foreign Amount before Discount
        /// </summary>
        public double? TotalExclBeforeDiscountForeign { get; set; }
        /// <summary>
        /// Foreign Amount  to 6 decimals
        /// </summary>
        public double? TotalExclBeforeDiscountForeignRaw { get; set; }
        /// <summary>
        /// Total Raw
        /// </summary>
        public double? TotalExclBeforeDiscountRaw { get; set; }
        /// <summary>
        /// Foreign line item total
        /// </summary>
        public double? TotalExclForeign { get; set; }
        /// <summary>
        /// Raw
        /// </summary>
        public double? TotalExclRaw { get; set; }
        /// <summary>
        /// Total including Vat
        /// </summary>
        public double? TotalIncl { get; set; }
        /// <summary>
        /// Total including Vat before Discount
        /// </summary>
        public double? TotalInclBeforeDiscount { get; set; }
        /// <summary>
        /// Foreign Total before discount
        /// </summary>
        public double? TotalInclBeforeDiscountForeign { get; set; }
        /// <summary>
        /// Total Incl Foreign
        /// </summary>
        public double? TotalInclForeign { get; set; }
        /// <summary>
        /// Total of last process
        /// </summary>
        public double? TotalLastProcessExcl { get; set; }
        /// <summary>
        /// After document discount
        /// </summary>
        public double? TotalLastProcessExclAfterDocumentDiscount { get; set; }
        /// <summary>
        /// Total last process excl foreign
        /// </summary>
        public double? TotalLastProcessExclForeign { get; set; }
        /// <summary>
        /// Total last process excl foreign after document discount
        /// </summary>
        public double? TotalLastProcessExclForeignAfterDocumentDiscount { get; set; }
        /// <summary>
        /// Total last process incl
        /// </summary>
        public double? TotalLastProcessIncl { get; set; }
        /// <summary>
        /// Last process incl Foreigner
        /// </summary>
        public double? TotalLastProcessInclForeign { get; set; }
        /// <summary>
        /// Last prceoss tax
        /// </summary>
        public double? TotalLastProcessTax { get; set; }
        /// <summary>
        /// Last process Tax om document discount
        /// </summary>
        public double? TotalLastProcessTaxAfterDocumentDiscount { get; set; }
        /// <summary>
        /// Last process Tax forieng
        /// </summary>
        public double? TotalLastProcessTaxForeign { get; set; }
        /// <summary>
        /// Foreign Last process tax after document discount
        /// </summary>
        public double? TotalLastProcessTaxForeignAfterDocumentDiscount { get; set; }
        /// <summary>
        /// Total Excl outstanding
        /// </summary>
        public double? TotalOutstandingExcl { get; set; }
        /// <summary>
        /// Total ex foreign
        /// </summary>
        public double? TotalOutstandingExclForeign { get; set; }
        /// <summary>
        /// Total Incl Outstanding
        /// </summary>
        public double? TotalOutstandingIncl { get; set; }
        /// <summary>
        /// Foreign
        /// </summary>
        public double? TotalOutstandingInclForeign { get; set; }
        /// <summary>
        /// Tax outstanding
        /// </summary>
        public double? TotalOutstandingTax { get; set; }
        /// <summary>
        /// Foreign prosessed amounts
        /// </summary>
        public double? TotalOutstandingTaxForeign { get; set; }
        /// <summary>
        /// Processed Excl amount
        /// </summary>
        public double? TotalProcessedExcl { get; set; }
        /// <summary>
        /// Foreign
        /// </summary>
        public double? TotalProcessedExclForeign { get; set; }
        /// <summary>
        /// Proceseed Incl amount
        /// </summary>
        public double? TotalProcessedIncl { get; set; }
        /// <summary>
        /// Foreign
        /// </summary>
        public double? TotalProcessedInclForeign { get; set; }
        /// <summary>
        /// Tax processed
        /// </summary>
        public double? TotalProcessedTax { get; set; }
        /// <summary>
        /// Foreign
        /// </summary>
        public double? TotalProcessedTaxForeign { get; set; }
        /// <summary>
        /// Get/Set the totaql selling cost of this item.
        /// </summary>
        public double? TotalSalesCost { get; set; }
        /// <summary>
        /// Tax amount
        /// </summary>
        public double? TotalTax { get; set; }
        /// <summary>
        /// Tax before any discounts
        /// Want tax for whole document calculate (BeforeDiscount,TaxAmount)
         /// </summary>
        public double? TotalTaxBeforeDiscount { get; set; }
        /// <summary>
        /// Fore
        /// </summary>
        public double? TotalTaxBeforeDiscountForeign { get; set; }
        /// <summary>
        /// Foreign
        /// </summary>
        public double? TotalTaxForeign { get; set; }
        /// <summary>
        /// Foreign raw
        /// </summary>
        public double? TotalTaxForeignRaw { get; set; }
        /// <summary>
        /// Raw
        /// </summary>
        public double? TotalTaxRaw { get; set; }
        /// <summary>
        /// This Process So this is your basically your cash Transaction/Invoice amount excl
        /// </summary>
        public double? TotalToProcessExcl { get; set; }
        /// <summary>
        /// Before any disocunts
        /// </summary>
        public double? TotalToProcessExclBeforeDiscount { get; set; }
        /// <summary>
        /// Foreign 
        /// </summary>
        public double? TotalToProcessExclBeforeDiscountForeign { get; set; }
        /// <summary>
        /// Foriegn
        /// </summary>
        public double? TotalToProcessExclForeign { get; set; }
        /// <summary>
        /// Raw
        /// </summary>
        public double? TotalToProcessExclRaw { get; set; }
        /// <summary>
        /// This process including tax
        /// </summary>
        public double? TotalToProcessIncl { get; set; }
        /// <summary>
        /// Whole document discount including tax less discount
        /// </summary>
        public double? TotalToProcessInclBeforeDiscount { get; set; }
        /// <summary>
        /// Foreign
        /// </summary>
        public double? TotalToProcessInclBeforeDiscountForeign { get; set; }
        /// <summary>
        /// Foreign
        /// </summary>
        public double? TotalToProcessInclForeign { get; set; }
        /// <summary>
        /// Tax this process
        /// </summary>
        public double? TotalToProcessTax { get; set; }
        /// <summary>
        /// after discount - rmember tax will recalc
        /// </summary>
        public double? TotalToProcessTaxAfterDocumentDiscount { get; set; }
        /// <summary>
        /// Tax before discount
        /// </summary>
        public double? TotalToProcessTaxBeforeDiscount { get; set; }
        /// <summary>
        /// Foreign
        /// </summary>
        public double? TotalToProcessTaxBeforeDiscountForeign { get; set; }
        /// <summary>
        /// Foreign
        /// </summary>
        public double? TotalToProcessTaxForeign { get; set; }
        /// <summary>
        /// Foreign after document discount
        /// </summary>
        public double? TotalToProcessTaxForeignAfterDocumentDiscount { get; set; }
        /// <summary>
        /// Foreign raw
        /// </summary>
        public double? TotalToProcessTaxForeignRaw { get; set; }
        /// <summary>
        /// RAw
        /// </summary>
        public double? TotalToProcessTaxRaw { get; set; }
        /// <summary>
        /// Inventory Unit of measureure
        /// </summary>
        public LookupByCodeObject Unit { get; set; }
        /// <summary>
        /// Unit cost price
        /// </summary>
        public double? UnitCostPrice { get; set; }
        /// <summary>
        /// Unit selling Price excluding tax.
        /// </summary>
        public double? UnitSellingPrice { get; set; }
        /// <summary>
        /// Unit selling price after discount Excl tax
        /// </summary>
        public double? UnitSellingPriceAfterDiscount { get; set; }
        /// <summary>
        /// After document discount excluding tax
        /// </summary>
        public double? UnitSellingPriceAfterDocumentDiscountExcl { get; set; }
        /// <summary>
        /// Price excluding tax after line discount.
        /// </summary>
        public double? UnitSellingPriceExclAfterLineDiscount { get; set; }
        /// <summary>
        /// Selling price in foreign (usd, other currency)
        /// </summary>
        public double? UnitSellingPriceForeign { get; set; }
        /// <summary>
        /// The warehouse
        /// </summary>
        public LookupByCodeObject Warehouse { get; set; }

        /// <summary>
        /// Custom fields
        /// </summary>
        public List<CustomField> CustomFields { get; set; }
        #endregion
    }
}
