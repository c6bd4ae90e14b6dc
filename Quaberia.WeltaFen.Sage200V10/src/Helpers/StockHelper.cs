/*
 * Static helpers that read and write Sage 200 stock records for incoming products and order lines:
 * supplier links, stock items, warehouses and bins, prices, product groups, search categories,
 * bill-of-materials builds and fulfilment methods. Most lookups build a fresh collection, set
 * query filters, run Find and take First. A miss gives null or a new unsaved object, depending on
 * the method. Writes go through Update, often inside a PersistentObjectTransaction that is
 * committed after the update returns. CreateStockItem calls GetOrCreateProductGroup, the Location
 * overload of GetWarehouse and SetDefaultNominal in turn. GetMaximumBuild returns a coordinator
 * that GetMaximumBuildQtyFromMaximumBuildCoordinator reads and disposes.
 */
using System;
using s200 = Sage.Accounting;
using s200_Stock = Sage.Accounting.Stock;
using s200_TaxModule = Sage.Accounting.TaxModule;
using z = WeltaFen.Objects;
using s200_BillOfMaterials = Sage.Manufacturing.BusinessObjects.BillOfMaterials;
using s200_MSEStock = Sage.Manufacturing.BusinessObjects.Stock;
using WeltaFen.Sage200V10.Extensions;
using s200_PurchaseLedger = Sage.Accounting.PurchaseLedger;
using Sage.ObjectStore;

namespace WeltaFen.Sage200V10.Helpers
{
    /// <summary>
    /// Holds no state: every member is static and each call builds its own Sage collections.
    /// Results from one call are never cached for the next.
    /// </summary>
    public class StockHelper
    {
        /// <summary>
        /// Clears the Preferred flag on every supplier link of the item except the given supplier's
        /// link, saving each link with its own Update. The NotEqual filter on SupplierDbKey leaves
        /// the kept supplier untouched, so its flag survives even though the item key alone would
        /// also match it.
        /// </summary>
        private static void UnsetSuppliers(s200_Stock.StockItem stockItem, s200_PurchaseLedger.Supplier supplier)
        {
            var stockItemSuppliers = new s200_Stock.StockItemSuppliers();
            stockItemSuppliers.Query.Filters.Clear();
            stockItemSuppliers.Query.Filters.Add(new Filter("ItemDbKey", stockItem.PrimaryKey.Value));
            stockItemSuppliers.Query.Filters.Add(new Filter("SupplierDbKey", Sage.Common.Data.FilterOperator.NotEqual, supplier.PrimaryKey.Value));
            stockItemSuppliers.Query.Find();

            foreach (var stockItemSupplier in stockItemSuppliers)
            {
                stockItemSupplier.Preferred = false;
                stockItemSupplier.Update();
            }

        }

        /// <summary>
        /// Looks up the one link joining this item to this supplier, filtering on both keys. First
        /// is null when no link exists, and AddProductSuppliers uses that to decide whether to
        /// build a new link.
        /// </summary>
        private static s200_Stock.StockItemSupplier FetchExistingStockItemSupplier(s200_Stock.StockItem stockItem, s200_PurchaseLedger.Supplier supplier)
        {
            var supplierItems = new s200_Stock.StockItemSuppliers();
            supplierItems.Query.Filters.Clear();
            supplierItems.Query.Filters.Add(new Filter("SupplierDbKey", supplier.PrimaryKey.Value));
            supplierItems.Query.Filters.Add(new Filter("ItemDbKey", stockItem.PrimaryKey.Value));
            supplierItems.Query.Find();

            return supplierItems.First;
        }

        /// <summary>
        /// Links each supplier of the product (by account reference) to the stock item, updating an
        /// existing link; a preferred supplier clears the preferred flag of the item's others.
        /// </summary>
        public static void AddProductSuppliers(s200_Stock.StockItem stockItem, z.Product item, s200.Application mmsApp, Quaberia.Core.Interfaces.ILog log)
        {
            // Suppliers are handled in list order and each link is saved as soon as it is built.
            // No transaction surrounds the loop, so links saved before a later failure stay
            // stored.
            foreach (z.ProductSupplier productSupplier in item.ProductSuppliers)
            {
                // The supplier is found through the collection indexer by account reference. An
                // unknown reference throws and ends the loop at that supplier.
                var supplier = new s200_PurchaseLedger.Suppliers()[productSupplier.AccountReference];
                if (supplier == null)
                    throw new Exception(string.Format("The supplier {0} does not exist in Sage.", productSupplier.AccountReference));

                // An existing link is reused, so running the same product twice updates one link
                // rather than adding a second. Otherwise a new link is built that points at this
                // item and this supplier.
                var stockItemSupplier = FetchExistingStockItemSupplier(stockItem, supplier) ?? new s200_Stock.StockItemSupplier { Item = stockItem, Supplier = supplier };
                // Each field is merged with ??, so a null incoming value keeps what the link
                // already holds. On a new link it keeps the new object's own value. For example, a
                // null ListPrice on a link already priced 4.50 leaves 4.50 in place.
                stockItemSupplier.SupplierStockCode = productSupplier.SupplierStockCode ?? stockItemSupplier.SupplierStockCode;
                stockItemSupplier.ListPrice = productSupplier.ListPrice ?? stockItemSupplier.ListPrice;
                stockItemSupplier.MinimumOrderQuantity = productSupplier.MinimumOrderQuantity ?? stockItemSupplier.MinimumOrderQuantity;
                stockItemSupplier.UsualOrderQuantity = productSupplier.UsualOrderQuantity ?? stockItemSupplier.UsualOrderQuantity;
                stockItemSupplier.Preferred = productSupplier.Preferred ?? stockItemSupplier.Preferred;
                stockItemSupplier.Update();

                // This tests the merged flag after the save. A supplier whose stored link was
                // already preferred, and whose incoming Preferred is null, still clears the other
                // suppliers. The current link is stored before its siblings are reset.
                if (stockItemSupplier.Preferred)
                    UnsetSuppliers(stockItem, supplier);
                log.Debug(string.Format("Supplier {0} linked to stock item {1}.", supplier.Reference, stockItem.Code), Quaberia.Core.Objects.LogLevelEnum.Task);
            }
        }

        /// <summary>
        /// Fetches the item by code and narrows that item's own Suppliers collection to the given
        /// supplier key. The answer is true only when the narrowed collection has a first entry.
        /// </summary>
        public static bool IsSupplierAssignedToStockItem(string sku, s200_PurchaseLedger.Supplier supplier)
        {
            var assigned = false;
            var stockItem = GetStockItem(sku);
            stockItem.Suppliers.Query.Filters.Add(new Filter("SupplierDbKey", supplier.PrimaryKey.Value));
            stockItem.Suppliers.Query.Find();
            stockItem.Suppliers.Find(stockItem.Suppliers.Query);
            if (stockItem.Suppliers.First != null)
            {
                assigned = true;
            }
            return assigned;
        }

        /// <summary>
        /// Returns the first item whose Code equals the SKU exactly. When nothing matches, it
        /// returns a newly constructed StockItem that has never been saved, so this method never
        /// returns null for an unknown SKU.
        /// </summary>
        public static s200_Stock.StockItem GetStockItem(string sku)
        {
            var _return = new s200_Stock.StockItem();
            var items = new s200_Stock.StockItems();
            items.Query.Filters.Clear();
            items.Query.Filters.Add(new Filter("Code", sku));
            items.Query.Find();

            if (items.First != null)
            {
                _return = items.First;
            }

            return _return;
        }

        /// <summary>
        /// Takes the first warehouse whose Name equals the argument, or null when there is none,
        /// through the ClearFilters, Filter, ApplyFilters and FirstOrDefault extension chain. The
        /// using block disposes the collection after the match is taken. Unlike the Location
        /// overload further down, this overload never creates a warehouse.
        /// </summary>
        public static s200_Stock.Warehouse GetWarehouse(string warehouseName)
        {
            using (var warehouses = new s200_Stock.Warehouses())
            {
                return warehouses.ClearFilters()
                    .Filter(new Filter("Name", Sage.Common.Data.FilterOperator.Equal, warehouseName))
                    .ApplyFilters().FirstOrDefault();
            }
        }

        /// <summary>
        /// Only assembly, kit and disassembly item types are looked up. Any other type returns
        /// false with a null record and never calls the bill-of-materials factory.
        /// </summary>
        public static bool IsBomProduct(string code, s200_Stock.BOMItemTypeEnum bomItemType, out s200_BillOfMaterials.BomRecord selectedBomRecord)
        {
            if (bomItemType == s200_Stock.BOMItemTypeEnum.BOMItemTypeAssembly
                || bomItemType == s200_Stock.BOMItemTypeEnum.BOMItemTypeKit
                || bomItemType == s200_Stock.BOMItemTypeEnum.BOMItemTypeDisassembly)
            {
                // An exception from FetchLatestActive is swallowed and falls through to the false
                // result. A failed lookup and a code with no active record therefore look the same
                // to the caller.
                try
                {
                    selectedBomRecord = s200_BillOfMaterials.Factories.BomRecordFactory.Factory.FetchLatestActive(code);
                    // Returning inside the try hands out the fetched record. The assignment after
                    // the if covers every other path, which the language requires for an out
                    // parameter.
                    return selectedBomRecord != null;
                }
                catch
                {
                    // ignored
                }
            }
            selectedBomRecord = null;
            return false;
        }

        /// <summary>
        /// Maps a warehouse name to its manufacturing warehouse in two steps. The name first
        /// resolves to a stock Warehouse, whose Warehouse key is then matched against the
        /// WarehouseID column of the manufacturing collection. An unknown name and an unmatched key
        /// both give null.
        /// </summary>
        public static s200_MSEStock.MseWarehouse GetMseWarehouse(string warehouseName)
        {
            var swarehouse = GetWarehouse(warehouseName);
            if (swarehouse != null)
            {
                using (var mseWarehouses = s200_MSEStock.Factories.MseWarehouseCollectionFactory.Factory.CreateNew())
                {
                    return mseWarehouses.ClearFilters()
                        .Filter(new Filter("WarehouseID", Sage.Common.Data.FilterOperator.Equal, swarehouse.Warehouse))
                        .ApplyFilters().FirstOrDefault();
                }
            }

            return null;
        }

        /// <summary>
        /// Runs a maximum-build calculation for a saved bill-of-materials record, over either all
        /// manufacturing warehouses or only the named ones. A null or new record gives null, and so
        /// does a run where no warehouse could be added. Otherwise the coordinator is returned
        /// after PerformMaximumBuild has run.
        /// </summary>
        public static s200_BillOfMaterials.Coordinators.MaximumBuildCoordinator GetMaximumBuild(s200_BillOfMaterials.BomRecord bomRecord, params string[] warehouses)
        {

            if (bomRecord != null && !bomRecord.IsNew)
            {
                // The coordinator is disposed here only when it is not returned; a returned
                // coordinator is left for the caller to dispose.
                var coordinator = s200_BillOfMaterials.Factories.MaximumBuildCoordinatorFactory.Factory.CreateNew();
                {
                    // Records whether at least one warehouse went into the coordinator. This flag
                    // alone decides between running the build and disposing the coordinator.
                    var maximumBuildSuccess = false;
                    coordinator.BomRecord = bomRecord;
                    // A call that passes no names reaches this as an empty params array, and an
                    // explicit null array arrives as null. Both cases take the all-warehouses
                    // branch.
                    if (warehouses == null || warehouses.Length == 0)
                    {
                        // AllWarehouses is set and the full collection is still copied in one by
                        // one. The flag therefore turns true only if at least one manufacturing
                        // warehouse exists.
                        coordinator.AllWarehouses = true;
                        using (var mseWarehouses = s200_MSEStock.Factories.MseWarehouseCollectionFactory.Factory.CreateNew())
                        {
                            foreach (var mseWarehouse in mseWarehouses)
                            {
                                coordinator.Warehouses.Add(mseWarehouse);
                                maximumBuildSuccess = true;
                            }
                        }
                    }
                    else
                    {
                        coordinator.AllWarehouses = false;

                        // Names that do not resolve are skipped silently. For example, with names
                        // A and B where only B exists, the build runs on B alone. If neither
                        // resolves, the coordinator is disposed and null is returned.
                        foreach (var warehouse in warehouses)
                        {
                            var mseWarehouse = GetMseWarehouse(warehouse);

                            if (mseWarehouse != null)
                            {
                                coordinator.Warehouses.Add(mseWarehouse);
                                maximumBuildSuccess = true;
                            }
                            else
                            {
                                //ok the warehouse was not found!
                            }
                        }
                    }

                    if (maximumBuildSuccess)
                    {
                        coordinator.PerformMaximumBuild();
                        return coordinator;
                    }
                    coordinator.Dispose();
                }
            }

            return null;
        }

        /// <summary>
        /// Reads MaximumBuildQuantity and then disposes the coordinator, so the caller must not use
        /// that coordinator after this call. A null coordinator, which is what GetMaximumBuild
        /// gives on failure, comes back as a null quantity. Setting the parameter to null clears
        /// only this method's copy of the reference.
        /// </summary>
        public static decimal? GetMaximumBuildQtyFromMaximumBuildCoordinator(s200_BillOfMaterials.Coordinators.MaximumBuildCoordinator maximumBuildCoordinator)
        {
            if (maximumBuildCoordinator != null)
            {
                var returnedDecimal = maximumBuildCoordinator.MaximumBuildQuantity;
                maximumBuildCoordinator.Dispose();
                maximumBuildCoordinator = null;

                return returnedDecimal;
            }

            return null;
        }

        /// <summary>
        /// Picks the group code in order of precedence: the product's own GroupCode, then the code
        /// of the group already on the stock item, then the supplied default, then a fixed
        /// fallback. The result is cut to its first 20 characters, so a 25-character GroupCode
        /// keeps characters 1 to 20. The ref stock item is only read here.
        /// </summary>
        public static string GetProductGroupCode(z.Product item, string defaultGroupName, ref s200_Stock.StockItem stockItem)
        {
            string jobProductGroupCode;
            if (!string.IsNullOrEmpty(item.GroupCode))
            {
                jobProductGroupCode = item.GroupCode;
            }
            else if (!stockItem.ProductGroupDbKey.IsNull)
            {
                // The ProductGroupDbKey.IsNull test guards this navigation, so ProductGroup is
                // read only when the item already has a group key.
                jobProductGroupCode = stockItem.ProductGroup.Code;
            }
            else if (!string.IsNullOrEmpty(defaultGroupName))
            {
                jobProductGroupCode = defaultGroupName;
            }
            else
            {
                jobProductGroupCode = "NOGROUP000";
            }

            if (jobProductGroupCode.Length > 20)
            {
                jobProductGroupCode = jobProductGroupCode.Substring(0, 20);
            }

            return jobProductGroupCode;
        }

        /// <summary>
        /// Resolves the product group for an incoming product and keeps the group and item fields
        /// in step. The code comes from GetProductGroupCode. The stock item's current group is
        /// reused when its code matches; otherwise the group is searched for by code. A found group
        /// must agree with the item's type and then writes its code, description and type back onto
        /// the item. When no group is found, a new one is built from the item and saved.
        /// </summary>
        public static s200_Stock.ProductGroup GetProductGroup(z.ProductGroupCollection productGroups, z.Product item, string defaultGroupName, ref s200_Stock.StockItem stockItem)
        {
            s200_Stock.ProductGroup productGroup = null;
            var productGroupCode = GetProductGroupCode(item, defaultGroupName, ref stockItem);

            // Reusing the item's current group saves a query when its code already equals the
            // chosen one. The comparison is exact string equality on the truncated code.
            if (!stockItem.ProductGroupDbKey.IsNull && stockItem.ProductGroup.Code == productGroupCode)
            {
                productGroup = stockItem.ProductGroup;
            }
            else
            {
                var productGroups_AOS = new s200_Stock.ProductGroups();
                productGroups_AOS.Query.Filters.Clear();
                productGroups_AOS.Query.Filters.Add(new Filter("Code", productGroupCode));
                productGroups_AOS.Query.Find();
                if (productGroups_AOS.First != null)
                {
                    productGroup = productGroups_AOS.First;
                }
            }

            if (productGroup != null)
            {
                // A null ItemType passes this check. An item without a type therefore takes on the
                // group's type in the switch below, while a typed item that disagrees with the
                // group throws before any field is changed.
                if (!ItemTypeMatchesProductGroup(productGroup, item.ItemType))
                {
                    throw new Exception(string.Format("The product type associated with the product group {0} does not match the type specified on the item.", productGroupCode));
                }

                // The group's stored values overwrite the item. After this, item.GroupCode holds
                // the group's code even when the item supplied a longer code or none at all.
                item.GroupCode = productGroup.Code;
                item.GroupName = productGroup.Description;
                // A group type outside the three handled cases leaves ItemType unchanged. That can
                // only happen for an untyped item, because a typed item would already have failed
                // the match check.
                switch (productGroup.StockItemType)
                {
                    case s200_Stock.StockItemTypeEnum.StockItemTypeStock:
                        item.ItemType = z.ItemType.Stock;
                        break;
                    case s200_Stock.StockItemTypeEnum.StockItemTypeServiceLabour:
                        item.ItemType = z.ItemType.NonStock;
                        break;
                    case s200_Stock.StockItemTypeEnum.StockItemTypeMisc:
                        item.ItemType = z.ItemType.Miscellaneous;
                        break;
                }
            }
            else
            {
                productGroup = new s200_Stock.ProductGroup();
                // The description falls back to GroupCode when GroupName is empty. The Code saved
                // is the truncated code from GetProductGroupCode, which can be the default or
                // fallback when the item had no GroupCode.
                productGroup.Description = !string.IsNullOrEmpty(item.GroupName) ? item.GroupName : item.GroupCode;
                productGroup.Code = productGroupCode;

                // An item with no type defaults to Stock. The default is written back onto the
                // item as well as being used for the new group.
                if (!item.ItemType.HasValue)
                {
                    item.ItemType = z.ItemType.Stock;
                }

                switch (item.ItemType.Value)
                {
                    case z.ItemType.Stock:
                        productGroup.StockItemType = s200_Stock.StockItemTypeEnum.StockItemTypeStock;
                        break;
                    case z.ItemType.NonStock:
                        productGroup.StockItemType = s200_Stock.StockItemTypeEnum.StockItemTypeServiceLabour;
                        break;
                    case z.ItemType.Miscellaneous:
                        productGroup.StockItemType = s200_Stock.StockItemTypeEnum.StockItemTypeMisc;
                        break;
                    // Any ItemType other than the three mapped ones throws here, before the group
                    // has been saved.
                    default:
                        throw new Exception("Only items of type Stock, NonStock and Miscellaneous are supported.");
                }

                // Update runs with NoWarnings, and Commit follows only after it returns. An
                // exception from Update leaves the using block without reaching Commit.
                using (Sage.ObjectStore.PersistentObjectTransaction t = new Sage.ObjectStore.PersistentObjectTransaction())
                {
                    productGroup.Update(Sage.ObjectStore.UpdateFlags.NoWarnings);
                    t.Commit();
                }
            }

            return productGroup;
        }

        /// <summary>
        /// An item without a type matches any group. With a type, Stock pairs with the stock group
        /// type, NonStock with service/labour and Miscellaneous with misc. A group of any other
        /// type never matches a typed item.
        /// </summary>
        private static bool ItemTypeMatchesProductGroup(s200_Stock.ProductGroup productGroup, z.ItemType? itemType)
        {
            if (itemType.HasValue)
            {
                switch (productGroup.StockItemType)
                {
                    case s200_Stock.StockItemTypeEnum.StockItemTypeStock:
                        return itemType == z.ItemType.Stock;
                    case s200_Stock.StockItemTypeEnum.StockItemTypeServiceLabour:
                        return itemType == z.ItemType.NonStock;
                    case s200_Stock.StockItemTypeEnum.StockItemTypeMisc:
                        return itemType == z.ItemType.Miscellaneous;
                    default:
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Maps a line type name and an item type name, both compared as exact case-sensitive
        /// strings, onto an item type. For standard items, the enum-style and display spellings are
        /// both accepted, undefined counts as miscellaneous, and any unrecognised name becomes
        /// Stock. For example, ("Standard item", "Service/Labour") gives Service and ("Standard
        /// item", "Kit") gives Stock. A line type name outside the four listed returns the value
        /// cast from -1.
        /// </summary>
        public static z.ItemType GetItemTypeFromLineTypeNameAndItemTypeName(string lineTypeName, string itemTypeName)
        {
            var returnedItemType = (z.ItemType)(-1);

            switch (lineTypeName)
            {
                case "Standard item":
                    switch (itemTypeName)
                    {
                        case "EnumStockItemTypeMisc":
                        case "EnumStockItemTypeUndefined":
                        case "Miscellaneous":
                        case "Undefined":
                            returnedItemType = z.ItemType.Miscellaneous;
                            break;
                        case "EnumStockItemTypeServiceLabour":
                        case "Service/Labour":
                            returnedItemType = z.ItemType.Service;
                            break;
                        case "EnumStockItemTypeStock":
                            returnedItemType = z.ItemType.Stock;
                            break;
                        default:
                            returnedItemType = z.ItemType.Stock;
                            break;
                    }
                    break;
                case "Free text item":
                    returnedItemType = z.ItemType.FreeText;
                    break;
                case "Comment line":
                    returnedItemType = z.ItemType.CommentLine;
                    break;
                case "Additional charge":
                    returnedItemType = z.ItemType.ChargeLine;
                    break;
            }

            return returnedItemType;
        }

        /// <summary>
        /// Points the item's nominal code for one usage type at the code resolved from the
        /// reporting category. Any exception from the indexer is treated the same as a missing
        /// entry. In that case a new nominal record is built for this usage type and saved on its
        /// own.
        /// </summary>
        public static void SetDefaultNominal(s200_Stock.StockItem stockItem, s200_Stock.NominalUsageTypeEnum nominalUsageType, z.ReportingCategory nominalSpecification)
        {
            s200_Stock.StockItemNominalCode itemNominal = null;
            try
            {
                itemNominal = stockItem.NominalCodes[nominalUsageType];
            }
            catch
            {
                itemNominal = null;
            }

            // The code is resolved once, before the branch, and both the new-record and
            // existing-record paths use it.
            var nominalCode = GeneralHelper.GetNominalCode(nominalSpecification);

            if (itemNominal == null)
            {
                itemNominal = new s200_Stock.StockItemNominalCode();
                itemNominal.NominalUsageType = nominalUsageType;
                itemNominal.NominalCode = nominalCode;
                itemNominal.Item = stockItem;
                // A new nominal record is saved through its own Update. An existing one is changed
                // in place and saved by updating the stock item with NoWarnings.
                itemNominal.Update();
            }
            else
            {
                itemNominal.NominalCode = nominalCode;
                stockItem.Update(Sage.ObjectStore.UpdateFlags.NoWarnings);
            }
        }

        /// <summary>
        /// Creates and saves a new stock item from an incoming item, then optionally sets its price
        /// and a nominal code. The order is fixed: fields and tax code, group, units, warehouse
        /// link, a committed save, a reload by SKU to set the price, then SetDefaultNominal. A
        /// missing warehouse throws before the first save, although a group created by
        /// GetOrCreateProductGroup stays stored.
        /// </summary>
        public static s200_Stock.StockItem CreateStockItem(z.Item item, string groupCode, bool fromSalesOrder, Quaberia.Core.Interfaces.ILog log)
        {
            var soStockItem = new s200_Stock.StockItem(); // For use when we create sales orders

            soStockItem.Code = item.Sku;
            // A null or empty name becomes an empty string, and longer names are capped at 60
            // characters, so a 75-character name keeps its first 60.
            soStockItem.Name = string.IsNullOrEmpty(item.Name) ? "" :
                                item.Name.Length > 60 ? item.Name.Substring(0, 60) : item.Name;
            soStockItem.Description = item.Description;

            // The tax code is matched on the text form of the item's value. With no match, the
            // item keeps whatever tax code it had when it was constructed.
            if (item.TaxCode.HasValue)
            {
                s200_TaxModule.TaxCodes tc = s200_TaxModule.TaxCodesFactory.Factory.CreateNew();
                tc.Query.Filters.Add(new Filter("Code", item.TaxCode.ToString()));
                if (tc.First != null) soStockItem.TaxCode = tc.First;
            }

            soStockItem.ProductGroup = GetOrCreateProductGroup(groupCode);
            // Units are looked up only when the group's items use units. The unit is chosen by
            // name from UnitOfSale and is assigned only when the count shows a match.
            if (soStockItem.ProductGroup.DoItemsUseUnits)
            {
                s200_Stock.Units tmpUnits = new s200_Stock.Units();
                tmpUnits.Query.Filters.Add(new Filter("Name", item.UnitOfSale));
                if (tmpUnits.Count > 0)
                    soStockItem.StockUnitOfMeasure.Unit = tmpUnits.First;
            }

            // Uses the Location overload, so whether an unknown warehouse is created depends on
            // IsInsert for the new location. A null result leads to the exception below.
            var warehouse = GetWarehouse(new z.Location() { Name = item.Location });
            if (warehouse != null)
            {
                s200_Stock.WarehouseItem warehouseItem = soStockItem.AddWarehouse(warehouse);
                // The new warehouse link starts with reorder, minimum and maximum levels all at
                // zero.
                warehouseItem.ReorderLevel = 0;
                warehouseItem.MinimumLevel = 0;
                warehouseItem.MaximumLevel = 0;
            }
            else
            {
                throw new Exception(string.Format("The specified warehouse '{0}' does not exist.", item.Location));
            }

            // This first commit stores the item with its group, tax code, unit and warehouse link.
            // The price step below depends on the item already being findable by SKU.
            using (var ts = new Sage.ObjectStore.PersistentObjectTransaction())
            {
                soStockItem.Update(Sage.ObjectStore.UpdateFlags.NoWarnings);
                ts.Commit();
            }

            // The price is set only after the first commit. The item is read back by SKU and its
            // first price record is edited. The free-of-charge warning is added as allowable for
            // that record beforehand. From here on, soStockItem is the reloaded object, and that
            // object is what the nominal step uses and what the method returns.
            if (item.UnitPrice.HasValue)
            {
                var items = new s200_Stock.StockItems();
                items.Query.Filters.Clear();
                items.Query.Filters.Add(new Filter("Code", item.Sku));
                items.Query.Find();
                s200.Application.AllowableWarnings.Add(items.First.StockItemPrices.First, typeof(Sage.Accounting.Exceptions.PriceStructureStockItemFreeOfChargeException));
                soStockItem = items.First;

                // HasValue was checked above, so the conversion always receives a value here.
                soStockItem.StockItemPrices.First.Price = Convert.ToDecimal(item.UnitPrice);

                using (var t = new Sage.ObjectStore.PersistentObjectTransaction())
                {
                    soStockItem.Update(Sage.ObjectStore.UpdateFlags.NoWarnings);
                    t.Commit();
                }
            }
            else
            {
                log.Warning("No unit price was provided for the item '" + item.Sku + "', so it's price will be 0 in Sage.");
            }

            // A nominal code is set only when one is given. The usage type is Sales when the item
            // comes from a sales order and Purchase otherwise, and the cost centre and department
            // travel inside the reporting category.
            if (!string.IsNullOrEmpty(item.NominalCode))
            {
                if (fromSalesOrder)
                {
                    SetDefaultNominal(soStockItem, Sage.Accounting.Stock.NominalUsageTypeEnum.NominalUsageTypeSales, new z.ReportingCategory(item.NominalCode, item.CostCentre, item.Department));
                }
                else
                {
                    SetDefaultNominal(soStockItem, Sage.Accounting.Stock.NominalUsageTypeEnum.NominalUsageTypePurchase, new z.ReportingCategory(item.NominalCode, item.CostCentre, item.Department));
                }
            }

            return soStockItem;
        }

        /// <summary>
        /// Finds a group by its code cut to 20 characters, or creates one. A new group saves the
        /// truncated code but keeps the full text as its description. For example, a 24-character
        /// code is stored as its first 20 characters, with all 24 in Description. The changed-group
        /// warning is allowable only around this save and is deleted after the commit.
        /// </summary>
        public static s200_Stock.ProductGroup GetOrCreateProductGroup(string productGroupCode)
        {
            var productGroup_AOS = new s200_Stock.ProductGroups();
            productGroup_AOS.Query.Filters.Clear();
            productGroup_AOS.Query.Filters.Add(new Filter("Code", productGroupCode.Length > 20 ? productGroupCode.Substring(0, 20) : productGroupCode));
            productGroup_AOS.Query.Find();
            if (productGroup_AOS.First != null)
            {
                return productGroup_AOS.First;
            }
            else
            {
                var productGroup = new s200_Stock.ProductGroup();
                s200.Application.AllowableWarnings.Add(productGroup, typeof(Sage.Accounting.Exceptions.ProductGroupChangedException));
                productGroup.Code = productGroupCode.Length > 20 ? productGroupCode.Substring(0, 20) : productGroupCode;
                productGroup.Description = productGroupCode;
                using (var ts = new Sage.ObjectStore.PersistentObjectTransaction())
                {
                    productGroup.Update(Sage.ObjectStore.UpdateFlags.NoWarnings);
                    ts.Commit();
                }
                s200.Application.AllowableWarnings.Delete(productGroup, typeof(Sage.Accounting.Exceptions.ProductGroupChangedException));
                return productGroup;
            }
        }

        /// <summary>
        /// Returns every warehouse view row for the item, filtered by the item key, with no sort
        /// applied here. Callers read stock levels per warehouse from the returned collection.
        /// </summary>
        public static s200_Stock.Views.WarehouseStockItemViews CheckWarehouseStock(s200_Stock.StockItem soStockItem)
        {
            var whwh = new s200_Stock.Views.WarehouseStockItemViews();
            whwh.Query.Filters.Add(new Filter("Item", soStockItem.Item));
            whwh.Query.Find();
            return whwh;
        }

        /// <summary>
        /// Chooses the item's warehouse. A given name is matched exactly; with no name, the method
        /// takes the first row of the sales-trading list ordered by sortMethod. When nothing
        /// matches, it returns the new unsaved Warehouse created at the start, not null.
        /// </summary>
        public static s200_Stock.Warehouse GetWarehouseForStockItemByName(s200_Stock.StockItem oStockItem, string warehouseName, z.WarehouseSortType sortMethod, bool useTradeSalesWarehouses)
        {
            var soWarehouse = new s200_Stock.Warehouse();
            var whwv = new s200_Stock.Views.WarehouseStockItemView();
            if (!string.IsNullOrEmpty(warehouseName))
            {
                whwv = GetWarehouseForStockItem(oStockItem, warehouseName);
            }
            else
            {
                // The first row of the sorted list: HighestQuantity gives the warehouse with the
                // most confirmed stock, and LowestQuantity the one with the least.
                whwv = GetWarehouseUsedForSalesTrading(oStockItem, sortMethod, useTradeSalesWarehouses).First;
            }

            if (whwv != null)
            {
                soWarehouse = whwv.WarehouseItem.Warehouse;
            }

            whwv = null;

            return soWarehouse;
        }

        /// <summary>
        /// Lists the item's warehouse rows, optionally restricted to those flagged for sales
        /// trading, and orders them by ConfirmedQtyInStock. The Sort flag is false for
        /// HighestQuantity and true for LowestQuantity. Any other sort type leaves the query's
        /// sorts as they are.
        /// </summary>
        public static s200_Stock.Views.WarehouseStockItemViews GetWarehouseUsedForSalesTrading(s200_Stock.StockItem soStockItem, z.WarehouseSortType sortMethod, bool useTradeSalesWarehouses)
        {
            var whwh = new s200_Stock.Views.WarehouseStockItemViews();
            whwh.Query.Filters.Clear();
            whwh.Query.Filters.Add(new Filter("Item", soStockItem.Item));
            if (useTradeSalesWarehouses)
            {
                whwh.Query.Filters.Add(new Filter("UseForSalesTrading", true));
            }

            switch (sortMethod)
            {
                case z.WarehouseSortType.HighestQuantity:
                    whwh.Query.Sorts.Clear();
                    whwh.Query.Sorts.Add(new Sort("ConfirmedQtyInStock", false));
                    break;
                case z.WarehouseSortType.LowestQuantity:
                    whwh.Query.Sorts.Clear();
                    whwh.Query.Sorts.Add(new Sort("ConfirmedQtyInStock", true));
                    break;
            }

            whwh.Query.Find();
            return whwh;
        }

        /// <summary>
        /// Matches a row by item key and exact warehouse name. The result is null when the item is
        /// not stocked in that warehouse.
        /// </summary>
        public static s200_Stock.Views.WarehouseStockItemView GetWarehouseForStockItem(s200_Stock.StockItem soStockItem, string warehouseName)
        {
            var whwh = new s200_Stock.Views.WarehouseStockItemViews();
            whwh.Query.Filters.Clear();
            whwh.Query.Filters.Add(new Filter("Item", soStockItem.Item));
            whwh.Query.Filters.Add(new Filter("WarehouseName", warehouseName));
            whwh.Query.Find();
            return whwh.First;
        }

        /// <summary>
        /// Returns the first sales-trading warehouse row for the item, with no sort set here, or
        /// null when the item has none. GetBinForStockTransaction uses this row when no bin name is
        /// given.
        /// </summary>
        public static s200_Stock.Views.WarehouseStockItemView GetFirstWarehouseUsedForSalesTrading(s200_Stock.StockItem soStockItem)
        {
            var whwh = new s200_Stock.Views.WarehouseStockItemViews();
            whwh.Query.Filters.Clear();
            whwh.Query.Filters.Add(new Filter("Item", soStockItem.Item));
            whwh.Query.Filters.Add(new Filter("UseForSalesTrading", true));
            whwh.Query.Find();
            return whwh.First;
        }

        /// <summary>
        /// Looks a warehouse up by name and creates it only when IsInsert is true for the location.
        /// A failure while creating is rethrown as a new exception whose message carries the
        /// warehouse name and the original message. With no match and no insert, the result is
        /// null.
        /// </summary>
        public static s200_Stock.Warehouse GetWarehouse(z.Location warehouse)
        {
            s200_Stock.Warehouse returnWarehouse = null;
            var warehouses = new s200_Stock.Warehouses();
            warehouses.Query.Filters.Add(new Filter("Name", warehouse.Name));
            warehouses.Find(warehouses.Query);

            if (warehouses.Count > 0)
            {
                returnWarehouse = warehouses.First;
            }
            else if (warehouse.IsInsert())
            {
                try
                {
                    // AddNew's result is cast to Warehouse, and only the name is set before
                    // Update.
                    returnWarehouse = (s200_Stock.Warehouse)warehouses.AddNew();
                    returnWarehouse.Name = warehouse.Name;
                    returnWarehouse.Update();
                }
                catch (Exception ex)
                {
                    var errMessage = "The following error occurred while attempting to automatically create the Warehouse with name '" + warehouse.Name + "': " + ex.Message;
                    throw new Quaberia.Core.Exceptions.QuaberiaException(errMessage);
                }
            }

            warehouses = null;
            return returnWarehouse;
        }

        /// <summary>
        /// Returns the warehouse at index 0 of an unfiltered collection. The default is therefore
        /// whichever record the collection lists first.
        /// </summary>
        public static s200_Stock.Warehouse GetDefaultWarehouse()
        {
            s200_Stock.Warehouse returnWarehouse;
            var warehouses = new s200_Stock.Warehouses();

            returnWarehouse = warehouses[0];
            return returnWarehouse;
        }

        /// <summary>
        /// True when GetWarehouse finds a warehouse with this name. The location is passed with
        /// RecordOperation NotSet rather than as an insert.
        /// </summary>
        public static bool WarehouseValid(string warehouseName)
        {
            var returnThis = false;

            var warehouse = GetWarehouse(new z.Location()
            {
                Name = warehouseName,
                RecordOperation = z.RecordOperationEnum.NotSet
            });

            if (warehouse != null)
            {
                returnThis = true;
            }

            return returnThis;
        }

        /// <summary>
        /// Without a bin name, the method takes the item's first sales-trading warehouse and picks
        /// a bin there by allocation priority. With a name, it looks the bin up by name alone,
        /// across every warehouse and item. When nothing is found, the result is a new unsaved
        /// BinItem. The exception is a warehouse found with no bins, where the result is
        /// GetSortedBin's First.
        /// </summary>
        public static s200_Stock.BinItem GetBinForStockTransaction(s200_Stock.StockItem oStockItem, string BinName, bool sortAsc)
        {
            s200_Stock.BinItem returnBin = new s200_Stock.BinItem();

            if (string.IsNullOrEmpty(BinName))
            {
                s200_Stock.Views.WarehouseStockItemView oWarehouse = new s200_Stock.Views.WarehouseStockItemView();
                oWarehouse = GetFirstWarehouseUsedForSalesTrading(oStockItem);
                if (oWarehouse != null)
                {
                    returnBin = GetSortedBin(oWarehouse.WarehouseItem.Bins, sortAsc);
                }
                oWarehouse = null;
            }
            else
            {
                returnBin = GetBin(BinName);
            }

            return returnBin;
        }

        /// <summary>
        /// Replaces the sorts on the passed collection and runs its query again, so the caller's
        /// Bins collection is reordered as well. With sortAsc true, the bin with the lowest
        /// AllocationPriority comes first.
        /// </summary>
        public static s200_Stock.BinItem GetSortedBin(s200_Stock.BinItems Bins, bool sortAsc)
        {
            s200_Stock.BinItems bins_AOS = Bins;

            bins_AOS.Query.Sorts.Clear();
            bins_AOS.Query.Sorts.Add(new Sort("AllocationPriority", sortAsc));
            bins_AOS.Query.Find();

            return bins_AOS.First;
        }

        /// <summary>
        /// Filters only on the bin name. When several warehouses share a bin name, the first row
        /// returned wins.
        /// </summary>
        public static s200_Stock.BinItem GetBin(string binName)
        {
            s200_Stock.BinItem returnBin = new s200_Stock.BinItem();

            s200_Stock.Views.BinItemWarehouseViews b_AOS = new s200_Stock.Views.BinItemWarehouseViews();
            b_AOS.Query.Filters.Clear();
            b_AOS.Query.Filters.Add(new Filter("BinName", binName));
            b_AOS.Query.Find();
            if (b_AOS.First != null)
            {
                returnBin = b_AOS.First.BinItem;
            }

            return returnBin;
        }

        /// <summary>
        /// Passes the item's Item key on to the key-based overload.
        /// </summary>
        public static s200_Stock.Views.BinItemWarehouseView GetBinItemWarehouseView(s200_Stock.StockItem oStockItem, string warehouse, string bin)
        {
            return GetBinItemWarehouseView(oStockItem.Item, warehouse, bin);
        }

        /// <summary>
        /// Filters are layered: the item key always, the warehouse name when one is given, and the
        /// bin name only when a warehouse is also given. A bin without a warehouse is ignored, so
        /// (key, "", "A1") returns the item's first bin row in any warehouse.
        /// </summary>
        public static s200_Stock.Views.BinItemWarehouseView GetBinItemWarehouseView(Sage.Common.Data.DbKey stockItemId, string warehouse, string bin)
        {
            s200_Stock.Views.BinItemWarehouseViews b_AOS = new s200_Stock.Views.BinItemWarehouseViews();
            // A separate Query object is built and handed to Find, so the view collection's own
            // Query is not changed.
            Sage.ObjectStore.Query byQuery = new Sage.ObjectStore.Query();
            byQuery.Filters.Add(new Filter("ItemDbKey", stockItemId));

            if (!string.IsNullOrEmpty(warehouse))
            {
                byQuery.Filters.Add(new Filter("Name", warehouse));
                if (!string.IsNullOrEmpty(bin))
                {
                    byQuery.Filters.Add(new Filter("BinName", bin));
                }
            }

            b_AOS.Find(byQuery);
            return b_AOS.First;
        }

        /// <summary>
        /// Returns the item's price in the named band as a double, or 0 when the item has no price
        /// row in that band. The band name is resolved to a key first through GetPriceBand, and the
        /// price rows are then filtered on that key and the item key.
        /// </summary>
        internal static double GetProductPrice(s200_Stock.StockItem stockItem, string priceBand)
        {
            double productPrice = 0;
            var filter = new Sage.ObjectStore.Query();
            filter.Filters.Add(new Filter("PriceBand", GetPriceBand(priceBand)));
            filter.Filters.Add(new Filter("ItemDbKey", stockItem.PrimaryKey.GetDbKey()));
            stockItem.StockItemPrices.Find(filter);
            if (stockItem.StockItemPrices.First != null)
            {
                var stockItemPrice = stockItem.StockItemPrices.First;
                productPrice = Convert.ToDouble(stockItemPrice.Price);
            }
            return productPrice;
        }

        /// <summary>
        /// Takes the key of the first price band with exactly this name. The 0 fallback in
        /// GetProductPrice applies only when the band exists but the item has no price in it.
        /// </summary>
        private static Sage.Common.Data.DbKey GetPriceBand(string priceBandName)
        {
            Sage.Accounting.PriceBook.PriceBands priceBands_AOS = new Sage.Accounting.PriceBook.PriceBands();
            Sage.ObjectStore.Query byQuery = new Sage.ObjectStore.Query();
            byQuery.Filters.Add(new Filter("Name", priceBandName));
            priceBands_AOS.Find(byQuery);
            return priceBands_AOS.First.PrimaryKey.GetDbKey();
        }

        /// <summary>
        /// Resolves a group through the passed collection first. When GroupCode is not in that
        /// collection, the code is tried against the stock product groups through the indexer, and
        /// a group found there is returned unchanged. Failing that, a group named by the default or
        /// fallback is used. The chosen name is then looked up by code, and the group is created if
        /// missing or saved again if it exists.
        /// </summary>
        public static s200_Stock.ProductGroup getProductGroup(z.ProductGroupCollection productGroups, z.Product item, string defaultGroupName)
        {
            bool productGroupExistsInQuaberia = !String.IsNullOrEmpty(item.GroupCode);
            z.ProductGroup jobProductGroup = null;
            var productGroups_AOS = new s200_Stock.ProductGroups();
            var productGroup = new s200_Stock.ProductGroup();

            if (productGroupExistsInQuaberia)
            {
                // A hit in the passed collection skips the indexer path below. The method then
                // goes straight to the lookup by that entry's Name.
                jobProductGroup = productGroups.FindByReference(item.GroupCode);
            }


            if (jobProductGroup == null)
            {
                // An indexer exception is logged when logging is available and otherwise ignored.
                // productGroup then remains the new object created above, and the empty-code test
                // below decides the next step.
                try
                {
                    if (productGroupExistsInQuaberia)
                        productGroup = productGroups_AOS[item.GroupCode.ToString()];

                }
                catch (Exception e)
                {
                    if (Quaberia.Core.RunTime.CanLog) Quaberia.Core.RunTime.ActiveWorkflow.Log.Error(e);
                }

                if (string.IsNullOrEmpty(productGroup.Code))
                {
                    jobProductGroup = new z.ProductGroup();
                    jobProductGroup.Name = string.IsNullOrEmpty(defaultGroupName) ? "NOGROUP000" : defaultGroupName;
                }
                else
                {
                    return productGroup;
                }
            }

            productGroups_AOS.Query.Filters.Clear();
            productGroups_AOS.Query.Filters.Add(new Filter("Code", jobProductGroup.Name));
            productGroups_AOS.Find(productGroups_AOS.Query);
            productGroup = productGroups_AOS.First;

            if (productGroups_AOS.First == null)
            {
                productGroup = new s200_Stock.ProductGroup();
                // The Code is the name cut to 20 characters, while the Description keeps the full
                // name.
                if (jobProductGroup.Name.Length > 20)
                {
                    productGroup.Code = jobProductGroup.Name.Substring(0, 20);
                }
                else
                {
                    productGroup.Code = jobProductGroup.Name;
                }
                productGroup.Description = jobProductGroup.Name;
                using (var ts = new Sage.ObjectStore.PersistentObjectTransaction())
                {
                    productGroup.Update(Sage.ObjectStore.UpdateFlags.NoWarnings);
                    ts.Commit();
                }
            }
            else
            {
                // For an existing group, the code is rewritten from the name. The stored
                // description is kept, falling back to the name when it is null.
                if (jobProductGroup.Name.Length > 20)
                {
                    productGroup.Code = jobProductGroup.Name.Substring(0, 20);
                }
                else
                {
                    productGroup.Code = jobProductGroup.Name;
                }
                productGroup.Description = productGroups_AOS.First.Description ?? jobProductGroup.Name;
                using (var ts = new Sage.ObjectStore.PersistentObjectTransaction())
                {
                    productGroup.Update(Sage.ObjectStore.UpdateFlags.NoWarnings);
                    ts.Commit();
                }
            }
            return productGroup;
        }

        //add sKU-described search category values to the product and product group, creating them if they don't exist
        public static void SetSearchCategoryValueOnProduct(s200.Application mmsApp, z.SearchCategoryCollection searchCategories, s200_Stock.StockItem stockItem)
        {
            // One try surrounds the whole loop. An exception in any category ends the processing
            // of all later categories and is only logged, so the caller never sees it.
            try
            {
                foreach (z.SearchCategory searchCat in searchCategories)
                {
                    bool changed = false;
                    // A category created here is also added to the product group's candidate
                    // categories. That new candidate is used below instead of the indexer lookup.
                    Sage.Accounting.Stock.SearchCategory searchCategory = ReturnSearchCategory(searchCat.Name);
                    s200_Stock.CandidateProductGroupSearchCategory newCandSearchCat = null;

                    if (searchCategory == null)
                    {
                        //search category doesn't exist, so let's create it
                        searchCategory = new s200_Stock.SearchCategory();
                        searchCategory.Name = searchCat.Name;
                        searchCategory.Update();

                        newCandSearchCat = (s200_Stock.CandidateProductGroupSearchCategory)stockItem.ProductGroup.CandidateSearchCategories.AddNew();
                        newCandSearchCat.SearchCategory = searchCategory;
                    }

                    //now let's look for a corresponding search value
                    s200_Stock.SearchValue searchValue = SearchCategoryForValue(searchCategory, searchCat.Value);
                    // Values are matched by exact name within this category only. A missing value
                    // is created under the category and used from then on.
                    if (searchValue == null)
                    {
                        //value not found, so let's create it
                        s200_Stock.SearchValue newSearchValue = new s200_Stock.SearchValue();
                        newSearchValue.Name = searchCat.Value;
                        newSearchValue.SearchCategory = searchCategory;
                        newSearchValue.Update();

                        searchValue = newSearchValue;
                        changed = true;
                    }

                    var prodGroupSearchCategorys = stockItem.ProductGroup.CandidateSearchCategories;
                    // For an existing category, the group's candidate is read through the indexer
                    // keyed by the category's SearchCategory value.
                    var productGroupSearchCategory = newCandSearchCat ?? prodGroupSearchCategorys[searchCategory.SearchCategory];
                    // Selected is switched on and saved only when it was off. The collection is
                    // then saved again in either case.
                    if (!productGroupSearchCategory.Selected)
                    {
                        productGroupSearchCategory.Selected = true;
                        prodGroupSearchCategorys.Update();
                    }

                    prodGroupSearchCategorys.Update();
                    var changedRecord = false;

                    // Only the first candidate value whose name equals the wanted value is ticked,
                    // and the loop stops at that match. Other values that are already ticked stay
                    // ticked.
                    foreach (s200_Stock.CandidateProductGroupSearchValue searchValues in productGroupSearchCategory.Values)
                    {
                        if (searchValues.SearchValueName == searchCat.Value)
                        {
                            //this is our search value and we want it ticked
                            if (!searchValues.Selected)
                            {
                                searchValues.Selected = true;
                                changedRecord = true;
                            }
                            break;
                        }
                    }

                    if (changedRecord)
                    {
                        prodGroupSearchCategorys.Update();
                    }


                    //now we add it to the product
                    stockItem.StockItemSearchCatVals.Query.Filters.Clear();
                    stockItem.StockItemSearchCatVals.Query.Filters.Add(new Filter("ItemDbKey", stockItem.PrimaryKey.Value));
                    stockItem.StockItemSearchCatVals.Query.Filters.Add(new Filter("SearchCategory", searchCategory.PrimaryKey.Value));
                    stockItem.StockItemSearchCatVals.Query.Find();
                    stockItem.StockItemSearchCatVals.Find(stockItem.StockItemSearchCatVals.Query);

                    // The item's entry for this category is changed only when one already exists.
                    // An item without an entry gets no value here, but the group-side selections
                    // made above stay saved.
                    if (stockItem.StockItemSearchCatVals.First != null)
                    {
                        stockItem.StockItemSearchCatVals.First.SearchValue = searchValue;
                        stockItem.Update(Sage.ObjectStore.UpdateFlags.NoWarnings);
                    }
                }
            }
            catch (Exception e)
            {
                if (Quaberia.Core.RunTime.CanLog)
                    Quaberia.Core.RunTime.ActiveWorkflow.Log.Error(e);
            }
        }

        /// <summary>
        /// Returns the first value with this exact name under the given category's key, or null.
        /// SetSearchCategoryValueOnProduct creates the value when it gets null.
        /// </summary>
        private static s200_Stock.SearchValue SearchCategoryForValue(s200_Stock.SearchCategory SearchCategory, string value)
        {
            s200_Stock.SearchValue searchValue = null;
            s200_Stock.SearchValues searchValues = new s200_Stock.SearchValues();
            searchValues.Query.Filters.Clear();
            searchValues.Query.Filters.Add(new Filter("SearchCategoryDbKey", SearchCategory.PrimaryKey.Value));
            searchValues.Query.Filters.Add(new Filter("Name", value));
            searchValues.Query.Find();
            searchValues.Find(searchValues.Query);
            if (searchValues.First != null)
            {
                searchValue = searchValues.First;
            }
            return searchValue;
        }

        /// <summary>
        /// Returns the first search category with exactly this name, or null.
        /// SetSearchCategoryValueOnProduct creates the category when it gets null.
        /// </summary>
        private static s200_Stock.SearchCategory ReturnSearchCategory(string category)
        {
            s200_Stock.SearchCategory searchCategory = null;
            s200_Stock.SearchCategories searchCategories = new s200_Stock.SearchCategories();
            searchCategories.Query.Filters.Clear();
            searchCategories.Query.Filters.Add(new Filter("Name", category));
            searchCategories.Query.Find();
            searchCategories.Find(searchCategories.Query);
            if (searchCategories.First != null)
            {
                searchCategory = searchCategories.First;
            }
            return searchCategory;
        }

        /// <summary>
        /// Adds a category-key filter to the caller's collection without clearing it first. Any
        /// filters already on s still apply to this lookup.
        /// </summary>
        private static s200_Stock.ProdGroupSearchCat ReturnProductGroupSearchCategory(s200_Stock.ProdGroupSearchCats s, s200_Stock.SearchCategory category)
        {
            s200_Stock.ProdGroupSearchCat prodGroupSearchCategory = null;
            s200_Stock.ProdGroupSearchCats prodGroupSearchCategories = s;
            prodGroupSearchCategories.Query.Filters.Add(new Filter("SearchCategoryDbKey", category.PrimaryKey.Value));
            prodGroupSearchCategories.Query.Find();
            prodGroupSearchCategories.Find(s.Query);
            if (prodGroupSearchCategories.First != null)
            {
                prodGroupSearchCategory = prodGroupSearchCategories.First;
            }
            return prodGroupSearchCategory;
        }

        /// <summary>
        /// Two-step lookup: first the category by name, then the value by name inside that
        /// category. The result is null if either step finds nothing.
        /// </summary>
        private static s200_Stock.SearchValue GetSearchValue(string category, string value)
        {
            s200_Stock.SearchValue searchValue = null;

            //get the category
            s200_Stock.SearchCategories searchCategories = new s200_Stock.SearchCategories();
            searchCategories.Query.Filters.Clear();
            searchCategories.Query.Filters.Add(new Filter("Name", category));
            searchCategories.Query.Find();
            searchCategories.Find(searchCategories.Query);
            if (searchCategories.First != null)
            {
                //get the value
                s200_Stock.SearchValues searchValues = new s200_Stock.SearchValues();
                searchValues.Query.Filters.Clear();
                searchValues.Query.Filters.Add(new Filter("SearchCategoryDbKey", searchCategories.First.PrimaryKey.Value));
                searchValues.Query.Filters.Add(new Filter("Name", value));
                searchValues.Query.Find();
                searchValues.Find(searchValues.Query);

                if (searchValues.First != null)
                {
                    searchValue = searchValues.First;
                }
            }
            return searchValue;
        }

        /// <summary>
        /// True when the item has an entry for the category. A fresh collection is queried, so the
        /// item's own StockItemSearchCatVals query is left untouched.
        /// </summary>
        private static bool DoesSearchCategoryExistOnProduct(s200_Stock.StockItem stockItem, s200_Stock.SearchCategory category)
        {
            bool retVal = false;
            s200_Stock.StockItemSearchCatVals stockSearchCats = new s200_Stock.StockItemSearchCatVals();
            stockSearchCats.Query.Filters.Clear();
            stockSearchCats.Query.Filters.Add(new Filter("ItemDbKey", stockItem.PrimaryKey.Value));
            stockSearchCats.Query.Filters.Add(new Filter("SearchCategory", category.PrimaryKey.Value));
            stockSearchCats.Query.Find();
            stockSearchCats.Find(stockSearchCats.Query);
            if (stockSearchCats.First != null)
            {
                retVal = true;
            }
            return retVal;
        }

        /// <summary>
        /// Delivery maps to delivery and Collection to by hand. Every other value, None included,
        /// maps to not applicable.
        /// </summary>
        public static s200_Stock.SOPOrderFulfilmentMethodEnum GetSageFulfilmentType(z.FulfilmentMethod quaberiaFulfilmentMethod)
        {
            s200_Stock.SOPOrderFulfilmentMethodEnum sageFulfilmentType;

            switch (quaberiaFulfilmentMethod)
            {
                case z.FulfilmentMethod.Delivery:
                    sageFulfilmentType = s200_Stock.SOPOrderFulfilmentMethodEnum.FulfilmentMethodDelivery;
                    break;
                case z.FulfilmentMethod.Collection:
                    sageFulfilmentType = s200_Stock.SOPOrderFulfilmentMethodEnum.FulfilmentMethodByHand;
                    break;
                default:
                    sageFulfilmentType = s200_Stock.SOPOrderFulfilmentMethodEnum.FulfilmentMethodNotApplicable;
                    break;
            }

            return sageFulfilmentType;
        }

        /// <summary>
        /// Enum.ToObject accepts any integer, so an id with no named member falls into the default
        /// case and maps to None. Delivery and by hand reverse GetSageFulfilmentType; not
        /// applicable and unknown ids both come back as None.
        /// </summary>
        public static z.FulfilmentMethod GetQuaberiaFulfilmentType(int sageFulfilmentMethodId)
        {
            z.FulfilmentMethod quaberiaFulfilmentType;
            var sageFulfilmentType = (s200_Stock.SOPOrderFulfilmentMethodEnum)Enum.ToObject(typeof(s200_Stock.SOPOrderFulfilmentMethodEnum), sageFulfilmentMethodId);

            switch (sageFulfilmentType)
            {
                case s200_Stock.SOPOrderFulfilmentMethodEnum.FulfilmentMethodDelivery:
                    quaberiaFulfilmentType = z.FulfilmentMethod.Delivery;
                    break;
                case s200_Stock.SOPOrderFulfilmentMethodEnum.FulfilmentMethodByHand:
                    quaberiaFulfilmentType = z.FulfilmentMethod.Collection;
                    break;
                default:
                    quaberiaFulfilmentType = z.FulfilmentMethod.None;
                    break;
            }

            return quaberiaFulfilmentType;
        }
    }
}
