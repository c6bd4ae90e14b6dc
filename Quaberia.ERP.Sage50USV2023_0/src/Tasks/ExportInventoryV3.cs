/*
 * Reads Sage 50 inventory items through the COM export base and turns each one into an Inventory
 * object for XML output. ExportInventoryV3 holds the user-facing settings and, on each run, passes
 * them to a fresh ExportInventoryV3Runtime. The base drives that runtime by asking for the field
 * ids to read and then calling ProcessRecord once per item. ProcessRecord fills the fields common
 * to every item, derives the item type from its class number, and hands the object to one
 * type-specific method that adds only the fields that type carries. The custom field definitions
 * are fetched on the first record and cached on the runtime for the rest of the run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Attributes;
using Quaberia.ERP.Sage50USV2023_0.Extensions;
using Interop.PeachwServer;
using Quaberia.Core;
using Quaberia.ERP.Sage50USV2023_0.Objects;
using Quaberia.ERP.Sage50USV2023_0.Objects.COM;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    /// <summary>
    /// Export inventory from Sage to XML.
    /// </summary>
    [Task("Export Inventory", "Workflow")]
    [HelpLink("sage-50-us/export-inventory.html")]
    public class ExportInventoryV3 : BaseComExport<PAWItemFilterFieldEnum>
    {

        #region Properties

        /// <summary>
        /// RunInternal copies this to the runtime, where only CalculateQtyAvailable reads it: true
        /// adds the purchase-order quantity to on-hand minus sales-order quantity. It matters only
        /// for stock, assembly, serialized and sub-stock items, because the other item types never
        /// compute QtyAvailable.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Include POs in Qty Available")]
        [Description("Set to true to include the quantity on purchase order in the quantity available calculation. Ensure this matches the 'Include purchase orders when calculating quantity available' setting on the Maintain Inventory Item Defaults screen in Sage.")]
        public bool IncludePOsInQtyAvailable { get; set; }

        /// <summary>
        /// The converter attribute makes property editors handle this list through
        /// ComExportFilterListConverter, typed on the item filter field enum.
        /// </summary>
        [TypeConverter(typeof(ComExportFilterListConverter<PAWItemFilterFieldEnum>))]
        public override List<ComExportFilter<PAWItemFilterFieldEnum>> Filters { get; set; }

        #endregion Properties

        #region Public methods

        /// <summary>
        /// Initializes a new instance of the ExportInventory class.
        /// </summary>
        public ExportInventoryV3()
            : base()
        {
            Name = "Export Inventory";

            // Relies on the base constructor having already created OutputFile, since only its
            // Value is set here.
            OutputFile.Value = "sage_50_us_export_inventory.xml";
            // Purchase orders are left out of quantity available unless the user turns this on.
            IncludePOsInQtyAvailable = false;
        }

        /// <summary>
        /// Overrides implementation of base RunInternal to call export specific code
        /// </summary>
        /// <param name="progress"> IProgress object for the UI</param>
        /// <param name="log"> ILog object for the UI</param>
        /// <param name="input"> QuaberiaObject if it is chained to a task</param>
        /// <returns>Returns a list of the exported Inventory objects</returns>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // A new runtime is built for each run and given the current settings. The bool is
            // copied by value, so changing IncludePOsInQtyAvailable afterwards does not reach a
            // runtime that is already running.
            var runtime = new ExportInventoryV3Runtime
            {
                OutputFile = OutputFile,
                ExportType = ExportType,
                Filters = Filters,
                IncludePOsInQtyAvailable = IncludePOsInQtyAvailable
            };
            return runtime.Run(this, progress, log, input);
        }

        #endregion
    }

    /// <summary>
    /// Runtime driven by the COM export base: it supplies the object kind and the field ids to
    /// read, then maps each PAWItem to an Objects.Inventory.
    /// </summary>
    public class ExportInventoryV3Runtime : BaseComExportRuntime<PAWItem, PAWItemFilterFieldEnum, Objects.Inventory>
    {
        #region Properties
        /// <summary>
        /// Null until the first ProcessRecord call loads it from the company's inventory defaults;
        /// after that the same definitions are reused for every later item of this runtime.
        /// </summary>
        private Sage.Peachtree.API.CustomFieldDefinitionCollection _customFields;

        /// <summary>
        /// Tells the base which kind of record to read; the number is cast straight to PeachwIEObj.
        /// </summary>
        protected override PeachwIEObj ImportObject
        {
            get { return (PeachwIEObj)17; }
        }

        public bool IncludePOsInQtyAvailable { get; set; }

        #endregion Properties

        #region Public Methods

        /// <summary>
        /// Adds no behaviour and only delegates to the base.
        /// </summary>
        protected override QuaberiaObject RunSageInternal<T>(T task, IProgress progress, ILog log, QuaberiaObject input)
        {
            return base.RunSageInternal(task, progress, log, input);
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Returns a new list on each call, so the base always gets its own copy. The ids are
        /// passed through unchanged, in the order written.
        /// </summary>
        protected override IEnumerable<short> GetFieldIds()
        {
            return new List<short>
            {
                240,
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
                30,
                31,
                32,
                33,
                34,
                4,
                6,
                25,
                17,
                26,
                242,
                22,
                329,
                330,
                238,
                27,
                28,
                244,
                29,
                21,
                19,
                20,
                243
            };
        }

        protected override Objects.Inventory ProcessRecord(PAWItem item)
        {
            // The cast requires Connection.Company to be a Sage.Peachtree.API.Company when the
            // first record arrives; any other type makes the cast throw.
            if (_customFields == null)
            {
                _customFields = ((Sage.Peachtree.API.Company)Connection.Company).Defaults.Inventory.CustomFieldDefinitions;
            }

            // These fields apply to every item type. Key is null when GUID is null. SalePrice
            // comes from the first entry of the price level collection and is null if the
            // collection or that entry is null. SalesTaxType shifts TaxType up by one, so 0
            // becomes 1, and stays null when TaxType is null.
            Objects.Inventory rtnVal = new Objects.Inventory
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
                SalesTaxType = item.TaxType == null ? null : item.TaxType + 1,
                CustomFields = GetCustomFields(_customFields, item.CustomField1, item.CustomField2, item.CustomField3, item.CustomField4, item.CustomField5),
                DescriptionForSales = item.DescriptionForSales
            };

            // GetItemType only ever returns values listed here, so each item reaches exactly one
            // type method. A new value returned by GetItemType would need its own case, or the
            // item would keep only the common fields.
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
        /// Maps the numeric item class to InventoryTypeEnum. Null, 1 and any number not listed fall
        /// through to StockItem; for example, 3 gives AssemblyItem and 12 gives StockItem.
        /// </summary>
        private InventoryTypeEnum GetItemType(int? itemClass)
        {
            if (itemClass != null)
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
                }
            }

            return InventoryTypeEnum.StockItem;
        }

        /// <summary>
        /// Non-stock items get no quantities, costing method or reorder data. InventoryAccountID is
        /// written to SalaryAccountReference here, not to InventoryAccountReference.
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
        /// Shared by plain stock, assembly and both serialized kinds. Apart from sub-stock, this is
        /// the only branch that fills QtyAvailable, QtyOnHand, MinimumStock and ReorderQuantity.
        /// </summary>
        private void ProcessStockOrAssemblyItem(Objects.Inventory rtnVal, PAWItem item)
        {
            rtnVal.DescriptionForPurchases = item.DescriptionForPurchases;
            rtnVal.BuyerReference = item.BuyerID;
            rtnVal.COGSAccountReference = item.COGSAccountID;
            rtnVal.Location = item.Location;
            // QtyAvailable is computed from the raw quantities, not from the rounded QtyOnHand set
            // on the next line.
            rtnVal.QtyAvailable = CalculateQtyAvailable(
                item.QuantityOnHand,
                item.QuantityOnSalesOrders,
                item.QuantityOnPurchaseOrders);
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
        /// Description-only items add just the purchase description to the common fields.
        /// </summary>
        private void ProcessDescriptionOnlyItem(Objects.Inventory rtnVal, PAWItem item)
        {
            rtnVal.DescriptionForPurchases = item.DescriptionForPurchases;
        }

        /// <summary>
        /// Sets the same fields as non-stock items except buyer and weight, and again puts
        /// InventoryAccountID into SalaryAccountReference.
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
        /// Activity and charge items keep only the location, sales account, commission flag and
        /// UPC, with no purchase description or vendor.
        /// </summary>
        private void ProcessActivityOrChargeItem(Objects.Inventory rtnVal, PAWItem item)
        {
            rtnVal.Location = item.Location;
            rtnVal.SalesAccountReference = item.SalesAccountID;
            rtnVal.SubjectToCommission = item.SubjectToCommission;
            rtnVal.UPC = item.UPC_SKU;
        }

        /// <summary>
        /// Master stock items carry costing and account data like stock items, but no UPC,
        /// quantities, minimum stock or reorder quantity.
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
        /// Sets the same fields as stock items plus MasterItemID, which links the sub-stock item to
        /// its master.
        /// </summary>
        private void ProcessSubStockItem(Objects.Inventory rtnVal, PAWItem item)
        {
            rtnVal.DescriptionForPurchases = item.DescriptionForPurchases;
            rtnVal.BuyerReference = item.BuyerID;
            rtnVal.COGSAccountReference = item.COGSAccountID;
            rtnVal.Location = item.Location;
            rtnVal.QtyAvailable = CalculateQtyAvailable(
                item.QuantityOnHand,
                item.QuantityOnSalesOrders,
                item.QuantityOnPurchaseOrders);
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
        /// Shifts the Sage number up by one before casting, so 0 becomes enum value 1, and null
        /// stays null. The cast does not check that the result is a defined member.
        /// </summary>
        private InventoryCostingMethodEnum? GetCostingMethod(int? costingMethod)
        {
            if (costingMethod != null)
            {
                return (InventoryCostingMethodEnum)(costingMethod + 1);
            }
            return null;
        }

        /// <summary>
        /// Returns null only when all three inputs are null; otherwise a missing value counts as
        /// zero. Example: on hand 10, on sales orders 3 and on purchase orders 5 gives 7, or 12
        /// when IncludePOsInQtyAvailable is true. If only the purchase-order quantity is known and
        /// the flag is false, the result is 0, not null.
        /// </summary>
        private decimal? CalculateQtyAvailable(decimal? qtyOnHand, decimal? qtyOnSO, decimal? qtyOnPO)
        {
            if (qtyOnHand != null || qtyOnSO != null || qtyOnPO != null)
            {
                decimal rtnVal = 0;
                if (qtyOnHand != null)
                    rtnVal += qtyOnHand.Value;
                if (qtyOnSO != null)
                    rtnVal -= qtyOnSO.Value;
                if (IncludePOsInQtyAvailable)
                {
                    if (qtyOnPO != null)
                        rtnVal += qtyOnPO.Value;
                }
                // Math.Round with two digits uses banker's rounding, so 7.125 becomes 7.12.
                return Math.Round(rtnVal, 2);
            }
            return null;
        }

        #endregion Private Methods
    }
}
