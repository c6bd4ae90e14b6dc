/*
 * Exports Sage 50 US inventory items to an XML file, by default "sage_50_us_export_inventory.xml".
 * The configured task copies its settings into a new runtime object for each run. The runtime
 * reads item records through the COM export base class, asking for the field ids in GetFieldIds.
 * ProcessRecord maps every item to an Inventory object and then picks a per-type handler that
 * fills in only the fields that apply to that item class. Custom field definitions are read once
 * from the connected company and kept for all later records.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using static Quaberia.Core.Consts;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50US.Extensions;
using Quaberia.ERP.Sage50US.Objects;
using Quaberia.ERP.Sage50US.Objects.COM;
using PeachwServer = Interop.PeachwServer;

namespace Quaberia.ERP.Sage50US.Tasks
{
    /// <summary>
    /// Workflow task that users configure. It holds the settings and hands them to
    /// ExportInventoryV3Runtime, which does the export.
    /// </summary>
    [Task("Export Inventory", TaskType.Workflow)]
    [HelpLink("sage-50-us/export-inventory.html")]
    public class ExportInventoryV3 : BaseComExport<PAWItemFilterFieldEnum>
    {
        /// <summary>
        /// Only affects CalculateQtyAvailable, where it decides whether quantity on purchase orders
        /// is added. The constructor sets it to false, so by default purchase orders are left out.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Include POs in Qty Available")]
        [Description("Set to true to include the quantity on purchase order in the quantity available calculation. Ensure this matches the 'Include purchase orders when calculating quantity available' setting on the Maintain Inventory Item Defaults screen in Sage.")]
        public bool IncludePOsInQtyAvailable { get; set; }

        /// <summary>
        /// The converter lets the filter list, keyed by PAWItemFilterFieldEnum, be edited through a
        /// type-converter-aware property editor.
        /// </summary>
        [TypeConverter(typeof(ComExportFilterListConverter<PAWItemFilterFieldEnum>))]
        public override List<ComExportFilter<PAWItemFilterFieldEnum>> Filters { get; set; }

        public ExportInventoryV3()
        {
            Name = "Export Inventory";
            OutputFile.Value = "sage_50_us_export_inventory.xml";
            IncludePOsInQtyAvailable = false;
        }

        /// <summary>
        /// Builds a new runtime for each run from the current property values, so changes made to
        /// the task during a run do not reach that runtime.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            return new ExportInventoryV3Runtime
            {
                OutputFile = OutputFile,
                ExportType = ExportType,
                Filters = Filters,
                IncludePOsInQtyAvailable = IncludePOsInQtyAvailable
            }.Run(this, progress, log, input);
        }
    }

    /// <summary>
    /// Per-run export logic. It turns PAWItem records into Objects.Inventory, and quantity fields
    /// are only filled for item types that carry stock.
    /// </summary>
    public class ExportInventoryV3Runtime : BaseComExportRuntime<PAWItem, PAWItemFilterFieldEnum, Objects.Inventory>
    {
        #region Variables

        /// <summary>
        /// Set lazily inside ProcessRecord on the first record, then reused for every later record
        /// of the same run.
        /// </summary>
        private Sage.Peachtree.API.CustomFieldDefinitionCollection _customFields;

        #endregion

        #region Properties

        public bool IncludePOsInQtyAvailable { get; set; }

        /// <summary>
        /// Tells the COM base class which import/export object to open: inventory items.
        /// </summary>
        protected override PeachwServer.PeachwIEObj ImportObject => PeachwServer.PeachwIEObj.peiObjInventItem;

        #endregion

        #region Methods

        /// <summary>
        /// Adds no behaviour of its own and returns whatever the base run produces.
        /// </summary>
        protected override QuaberiaObject RunSageInternal<T>(T task, IProgress progress, ILog log, QuaberiaObject input)
        {
            var returnValue = base.RunSageInternal(task, progress, log, input);

            return returnValue;
        }

        /// <summary>
        /// Field ids requested from the COM export; the order is the order in the list. Ids with no
        /// label are kept as they are, and editing this list changes which PAWItem properties can
        /// hold data.
        /// </summary>
        protected override IEnumerable<short> GetFieldIds()
        {
            return new List<short>
                {
                    // GUID
                    240,
                    // Item ID
                    0,
                    1,
                    3,
                    239,
                    24,
                    241,
                    2,
                    491,
                    18,
                    237,
                    7,
                    // Custom Fields: 1-5
                    30,
                    31,
                    32,
                    33,
                    34,
                    // Weight
                    4,
                    // Sales Price
                    6,
                    // COGS Account ID
                    25,
                    // Inventory Account ID
                    17,
                    // Sales Account ID
                    26,
                    // Costing Method
                    242,
                    // Qty On Hand
                    22,
                    // Qty On SO's
                    329,
                    // Qty On PO's
                    330,
                    // Minimum Stock
                    238,
                    // Reorder Quantity
                    27,
                    // Location
                    28,
                    // Stocking Unit
                    244,
                    // UPC / SKU
                    29,
                    // Preferred Vendor ID
                    21,
                    // Subject To Commission
                    19,
                    // Buyer ID
                    20,
                    // Master Stock Item ID
                    243,
                };
        }

        /// <summary>
        /// Maps one COM item to an Inventory object. The common fields are set first, then the
        /// switch on the derived type adds the type-specific fields.
        /// </summary>
        protected override Objects.Inventory ProcessRecord(PAWItem item)
        {
            // Needs to be called after the COM object has been "connected".  Found this location by trial and error
            if (_customFields == null)
                _customFields = ((Sage.Peachtree.API.Company)Connection.Company).Defaults.Inventory.CustomFieldDefinitions;

            // TaxType is shifted by one, so -1 becomes 0 and 0 becomes 1, and a null TaxType stays
            // null. If PriceLevelCollection or its first entry is null, SalePrice is null.
            // RoundNullableDecimal is called with a precision argument of 2.
            var rtnVal = new Objects.Inventory
            {
                Key = item.GUID?.ToString(),
                Id = item.ItemID,
                PartNumber = item.PartNumber,
                Type = GetItemType(item.ItemClass),
                Description = item.ItemDescription,
                Category = item.ItemType,
                Note = item.ItemNote,
                SalePrice = RoundNullableDecimal(item.PriceLevelCollection?[0]?.Price, 2),
                IsInactive = item.Inactive,
                IsTaxable = item.IsTaxable,
                SalesTaxType = item.TaxType == null ? null : item.TaxType + 1, // -1 is for none but this needs to start at 0 so the rest don't change
                CustomFields = GetCustomFields(_customFields, item.CustomField1, item.CustomField2, item.CustomField3, item.CustomField4, item.CustomField5),
                DescriptionForSales = item.DescriptionForSales
            };

            // Every value GetItemType can return has a case here, so each item gets exactly one
            // handler. Stock, assembly and the two serialized kinds share a handler, as do
            // service/labor and activity/charge.
            switch (rtnVal.Type)
            {
                case InventoryTypeEnum.NonStockItem:
                    ProcessNonStockItem(rtnVal, item);
                    break;
                case InventoryTypeEnum.StockItem:
                case InventoryTypeEnum.AssemblyItem:
                case InventoryTypeEnum.SerializedStockItem:
                case InventoryTypeEnum.SerializedAssemblyItem:
                    ProcessStockOrAssemblyItem(rtnVal, item);
                    break;
                case InventoryTypeEnum.DescriptionOnly:
                    ProcessDescriptionOnlyItem(rtnVal, item);
                    break;
                case InventoryTypeEnum.ServiceItem:
                case InventoryTypeEnum.LaborItem:
                    ProcessServiceOrLaborItem(rtnVal, item);
                    break;
                case InventoryTypeEnum.ActivityItem:
                case InventoryTypeEnum.ChargeItem:
                    ProcessActivityOrChargeItem(rtnVal, item);
                    break;
                case InventoryTypeEnum.MasterStockItem:
                    ProcessMasterStockItem(rtnVal, item);
                    break;
                case InventoryTypeEnum.SubStockItem:
                    ProcessSubStockItem(rtnVal, item);
                    break;
            }

            return rtnVal;
        }

        /// <summary>
        /// Maps the numeric ItemClass to an InventoryTypeEnum using the values listed in the cases.
        /// For example, 8 gives MasterStockItem and 10 gives SerializedStockItem.
        /// </summary>
        private InventoryTypeEnum GetItemType(int? itemClass)
        {
            switch (itemClass)
            {
                case 0:
                    return InventoryTypeEnum.NonStockItem;
                case 2:
                    return InventoryTypeEnum.DescriptionOnly;
                case 3:
                    return InventoryTypeEnum.AssemblyItem;
                case 4:
                    return InventoryTypeEnum.ServiceItem;
                case 5:
                    return InventoryTypeEnum.LaborItem;
                case 6:
                    return InventoryTypeEnum.ActivityItem;
                case 7:
                    return InventoryTypeEnum.ChargeItem;
                case 8:
                    return InventoryTypeEnum.MasterStockItem;
                case 9:
                    return InventoryTypeEnum.SubStockItem;
                case 10:
                    return InventoryTypeEnum.SerializedStockItem;
                case 11:
                    return InventoryTypeEnum.SerializedAssemblyItem;
                // Any unlisted class, such as 1 or a null ItemClass, falls through to StockItem.
                default:
                    return InventoryTypeEnum.StockItem;
            }
        }

        /// <summary>
        /// Non-stock items get purchase, account, location, unit, UPC, vendor and weight fields,
        /// but no quantities or costing method.
        /// </summary>
        private void ProcessNonStockItem(Objects.Inventory rtnVal, PAWItem item)
        {
            rtnVal.DescriptionForPurchases = item.DescriptionForPurchases;
            rtnVal.BuyerReference = item.BuyerID;
            rtnVal.COGSAccountReference = item.COGSAccountID;
            rtnVal.Location = item.Location;
            rtnVal.StockingUnitOfMeasure = item.StockingUnitOfMeasure;
            rtnVal.SalaryAccountReference = item.InventoryAccountID;
            rtnVal.SalesAccountReference = item.SalesAccountID;
            rtnVal.SubjectToCommission = item.SubjectToCommission;
            rtnVal.UPC = item.UPC_SKU;
            rtnVal.VendorReference = item.PreferredVendorID;
            rtnVal.Weight = RoundNullableDecimal(item.Weight, 2);
        }

        /// <summary>
        /// Stock-like items get the full set: quantities, costing method, inventory account,
        /// minimum stock and reorder quantity, alongside the shared purchase and sales fields.
        /// </summary>
        private void ProcessStockOrAssemblyItem(Objects.Inventory rtnVal, PAWItem item)
        {
            rtnVal.DescriptionForPurchases = item.DescriptionForPurchases;
            rtnVal.BuyerReference = item.BuyerID;
            rtnVal.COGSAccountReference = item.COGSAccountID;
            rtnVal.Location = item.Location;
            rtnVal.QtyAvailable = CalculateQtyAvailable(item.QuantityOnHand, item.QuantityOnSalesOrders, item.QuantityOnPurchaseOrders);
            rtnVal.QtyOnHand = RoundNullableDecimal(item.QuantityOnHand, 2);
            rtnVal.StockingUnitOfMeasure = item.StockingUnitOfMeasure;
            rtnVal.SalesAccountReference = item.SalesAccountID;
            rtnVal.SubjectToCommission = item.SubjectToCommission;
            rtnVal.UPC = item.UPC_SKU;
            rtnVal.VendorReference = item.PreferredVendorID;
            rtnVal.Weight = RoundNullableDecimal(item.Weight, 2);
            rtnVal.CostingMethod = GetCostingMethod(item.CostingMethod);
            rtnVal.InventoryAccountReference = item.InventoryAccountID;
            rtnVal.MinimumStock = RoundNullableDecimal(item.MinimumStock, 2);
            rtnVal.ReorderQuantity = RoundNullableDecimal(item.ReorderQuantity, 2);
        }

        /// <summary>
        /// Description-only items get just the purchase description on top of the common fields.
        /// </summary>
        private void ProcessDescriptionOnlyItem(Objects.Inventory rtnVal, PAWItem item)
        {
            rtnVal.DescriptionForPurchases = item.DescriptionForPurchases;
        }

        /// <summary>
        /// Same as the non-stock handler but without buyer and weight.
        /// </summary>
        private void ProcessServiceOrLaborItem(Objects.Inventory rtnVal, PAWItem item)
        {
            rtnVal.DescriptionForPurchases = item.DescriptionForPurchases;
            rtnVal.COGSAccountReference = item.COGSAccountID;
            rtnVal.Location = item.Location;
            rtnVal.StockingUnitOfMeasure = item.StockingUnitOfMeasure;
            rtnVal.SalaryAccountReference = item.InventoryAccountID;
            rtnVal.SalesAccountReference = item.SalesAccountID;
            rtnVal.SubjectToCommission = item.SubjectToCommission;
            rtnVal.UPC = item.UPC_SKU;
            rtnVal.VendorReference = item.PreferredVendorID;
        }

        /// <summary>
        /// Activity and charge items only carry location, sales account, commission flag and UPC.
        /// </summary>
        private void ProcessActivityOrChargeItem(Objects.Inventory rtnVal, PAWItem item)
        {
            rtnVal.Location = item.Location;
            rtnVal.SalesAccountReference = item.SalesAccountID;
            rtnVal.SubjectToCommission = item.SubjectToCommission;
            rtnVal.UPC = item.UPC_SKU;
        }

        /// <summary>
        /// Master stock items get costing and account data but no quantities, UPC, minimum stock or
        /// reorder quantity.
        /// </summary>
        private void ProcessMasterStockItem(Objects.Inventory rtnVal, PAWItem item)
        {
            rtnVal.DescriptionForPurchases = item.DescriptionForPurchases;
            rtnVal.BuyerReference = item.BuyerID;
            rtnVal.COGSAccountReference = item.COGSAccountID;
            rtnVal.Location = item.Location;
            rtnVal.StockingUnitOfMeasure = item.StockingUnitOfMeasure;
            rtnVal.SalesAccountReference = item.SalesAccountID;
            rtnVal.SubjectToCommission = item.SubjectToCommission;
            rtnVal.VendorReference = item.PreferredVendorID;
            rtnVal.Weight = RoundNullableDecimal(item.Weight, 2);
            rtnVal.CostingMethod = GetCostingMethod(item.CostingMethod);
            rtnVal.InventoryAccountReference = item.InventoryAccountID;
        }

        /// <summary>
        /// Matches the stock handler and also records MasterItemID, which links the sub item to its
        /// master stock item.
        /// </summary>
        private void ProcessSubStockItem(Objects.Inventory rtnVal, PAWItem item)
        {
            rtnVal.DescriptionForPurchases = item.DescriptionForPurchases;
            rtnVal.BuyerReference = item.BuyerID;
            rtnVal.COGSAccountReference = item.COGSAccountID;
            rtnVal.Location = item.Location;
            rtnVal.QtyAvailable = CalculateQtyAvailable(item.QuantityOnHand, item.QuantityOnSalesOrders, item.QuantityOnPurchaseOrders);
            rtnVal.QtyOnHand = RoundNullableDecimal(item.QuantityOnHand, 2);
            rtnVal.StockingUnitOfMeasure = item.StockingUnitOfMeasure;
            rtnVal.SalesAccountReference = item.SalesAccountID;
            rtnVal.SubjectToCommission = item.SubjectToCommission;
            rtnVal.UPC = item.UPC_SKU;
            rtnVal.VendorReference = item.PreferredVendorID;
            rtnVal.Weight = RoundNullableDecimal(item.Weight, 2);
            rtnVal.CostingMethod = GetCostingMethod(item.CostingMethod);
            rtnVal.InventoryAccountReference = item.InventoryAccountID;
            rtnVal.MinimumStock = RoundNullableDecimal(item.MinimumStock, 2);
            rtnVal.ReorderQuantity = RoundNullableDecimal(item.ReorderQuantity, 2);
            rtnVal.MasterItemID = item.MasterStockItemID;
        }

        /// <summary>
        /// Adds one to the COM value because the enum starts with a leading null entry. For
        /// example, a costing method of 0 casts to enum value 1, and null returns null.
        /// </summary>
        private InventoryCostingMethodEnum? GetCostingMethod(int? costingMethod)
        {
            if (costingMethod.HasValue)
                // Leading null value pushes all the others up by 1
                return (InventoryCostingMethodEnum)(costingMethod.Value + 1);

            return null;
        }

        /// <summary>
        /// Computes on hand minus on sales orders, plus on purchase orders when
        /// IncludePOsInQtyAvailable is set, with missing values skipped. With 10 on hand, 3 on SO
        /// and 5 on PO the result is 7, or 12 with the flag set. With only 4 on SO it is -4.
        /// </summary>
        private decimal? CalculateQtyAvailable(decimal? qtyOnHand, decimal? qtyOnSO, decimal? qtyOnPO)
        {
            // If all three quantities are null, the method returns null rather than 0, so "no
            // data" stays different from a real zero.
            if (qtyOnHand != null || qtyOnSO != null || qtyOnPO != null)
            {
                var rtnVal = 0M;

                if (qtyOnHand != null)
                    rtnVal += (qtyOnHand ?? 0M);

                if (qtyOnSO != null)
                    rtnVal -= (qtyOnSO ?? 0M);

                if (IncludePOsInQtyAvailable && qtyOnPO != null)
                    rtnVal += (qtyOnPO ?? 0M);

                // Math.Round on a decimal rounds half to even by default, so 2.345 becomes 2.34
                // and 2.355 becomes 2.36.
                return Math.Round(rtnVal, 2);
            }

            return null;
        }

        #endregion
    }
}
