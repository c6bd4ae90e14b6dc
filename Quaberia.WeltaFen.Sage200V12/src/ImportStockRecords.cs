/*
 * Imports product records from InputCompany into Sage 200 stock items one record at a time, and
 * sorts each record into SuccessCompany or FailCompany. For each record it validates the data,
 * fetches or creates the stock item through StockHelper, and copies fields across only where the
 * incoming value is present. It then attaches warehouses and bins and saves in up to three
 * transactions. Existing items get their price set before the first save; new items are reloaded
 * and priced after it. AllowableWarnings entries are added around specific steps so named Sage
 * warnings are tolerated, then removed.
 */
using Sage.ObjectStore;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using WeltaFen.Objects;
using WeltaFen.Sage200V12.Helpers;
using WeltaFen.Sage200V10.Helpers;
using Sage200Company = WeltaFen.Sage200V12.Helpers.Sage200Company;
using WeltaFen.Sage200V12.OptionProviders;
using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace WeltaFen.Sage200V12
{
    using Sage.Accounting.Exceptions;
    using Sage.Accounting.Exceptions.Financials;
    using Ex20934Exception = Sage.Accounting.Exceptions.Commercials.Ex20934Exception;
    using Sage.Accounting.NominalLedger;
    using Sage.Accounting.PriceBook;
    using Sage.Accounting.Stock;
    using Sage.Accounting.TaxModule;
    using System.Linq;
    using static System.Math;

    /// <summary>
    /// Exposes two import settings through attributes and runs the import over BaseImportTask's
    /// company collections (InputCompany, SuccessCompany, FailCompany) and its counters.
    /// </summary>
    [Serializable]
    [Task("Import Stock Records", "Workflow")]
    [HelpLink("sage-200/import-stock-records.html")]
    public class ImportStockRecords : BaseImportTask<Objects.Product>
    {
        /// <summary>
        /// Read as a string at creation time and passed to StockHelper.GetProductGroup. It is only
        /// used for items that are new in Sage.
        /// </summary>
        [Category("Import Settings"), DisplayName("Default Category"), Description("The default product group for imported products")]
        [Editor(typeof(DynamicOptionTypeEditor<ProductGroupOptionProvider, Sage200Company>), typeof(UITypeEditor))]
        public QuaberiaObject DefaultCategory { get; set; }

        /// <summary>
        /// When false, a SKU that StockHelper reports as new is failed with a warning instead of
        /// being created, so only existing stock items are updated.
        /// </summary>
        [Category("Import Settings"), DisplayName("Auto Create Products"), Description("If a product is not found in the Sage 200 dataset, create the item within Sage. If disabled only existing products will be updated")]
        public bool AutoCreateProducts { get; set; }

        public ImportStockRecords() : base("stock_records")
        {
            this.Name = "Import Stock Records";
            // Defaults to an empty static value, so unless configured, an empty string is the
            // category handed to GetProductGroup for new items.
            this.DefaultCategory = new QuaberiaObject(QuaberiaObjectType.StaticValue, string.Empty);
            // This is a string-typed QuaberiaObject holding true, cast to bool, so auto-create is
            // on by default.
            this.AutoCreateProducts = (bool)new QuaberiaObject(QuaberiaObjectType.StaticValue, true);
        }

        /// <summary>
        /// A failure inside one record is caught per record: it is logged against that record, the
        /// record goes to FailCompany and the loop continues. Only an exception outside the loop
        /// marks the whole run as Fail.
        /// </summary>
        protected override void RunSageImportInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);

            try
            {
                // ---- Stock Import ----
                float inCount = InCount = InputCompany.Products.Count;
                var currentCount = 0;

                foreach (var item in InputCompany.Products)
                {
                    try
                    {
                        // Ensure the item has a SKU set
                        if (string.IsNullOrEmpty(item.Sku))
                        {
                            // Records without a SKU are failed before any Sage lookup, because the
                            // SKU is the only key used to find the stock item.
                            this.LogError(item, "No SKU specified", "Import Error");
                            FailCompany.Products.Add(item);
                            continue;
                        }

                        // Get or create product within Sage
                        var stockItem = StockHelper.GetStockItem(item.Sku);

                        // IsNew on the item returned by GetStockItem is the switch that the rest
                        // of the loop branches on: create-only fields, product group, default
                        // warehouse and price timing.
                        if (stockItem.IsNew && !this.AutoCreateProducts)
                        {
                            this.LogWarning(item, "The product does not exist in Sage, and it wasn't created because the Auto Create Products setting is not enabled.");
                            this.FailCompany.Products.Add(item);
                            continue;
                        }

                        // Runs after the auto-create check, so its name-required rule only bites
                        // for records that are about to be created. All validation errors are
                        // logged before the record is failed.
                        if (!this.PreValidateStockItem(item, stockItem.IsNew))
                        {
                            this.FailCompany.Products.Add(item);
                            continue;
                        }

                        bool updatePrice = false;

                        // Existing items have a first price row, so the sale price is set now and
                        // updatePrice is raised so the reload-and-price block after the first save
                        // is skipped.
                        if (!stockItem.IsNew)
                        {
                            updatePrice = true;
                            SetSalePrice(stockItem.StockItemPrices.First, item.SalePrice);
                        }

                        // Set the fields
                        if (stockItem.IsNew)
                        {
                            stockItem.Code = item.Sku;
                        }

                        // Names longer than 60 characters are cut. For example, a 75-character
                        // name keeps its first 60 characters; a null name leaves the current Sage
                        // name.
                        stockItem.Name = item.Name != null ? item.Name.Length > 60 ? item.Name.Substring(0, 60) : item.Name : stockItem.Name;
                        // Each of these fields uses the incoming value when it is non-null and
                        // otherwise reassigns the current Sage value, so missing columns never
                        // blank existing data.
                        stockItem.Manufacturer = item.Manufacturer ?? stockItem.Manufacturer;
                        stockItem.PartNumber = item.ManufacturerPartNo ?? stockItem.PartNumber;
                        stockItem.Weight = item.UnitWeight != null ? item.UnitWeight.ToDecimal() : stockItem.Weight;
                        stockItem.DefaultPickingListComment = item.DefaultPickingListComment ?? stockItem.DefaultPickingListComment;
                        stockItem.DefaultDespatchNoteComment = item.DefaultDespatchNoteComment ?? stockItem.DefaultDespatchNoteComment;
                        stockItem.AllowSalesOrder = item.AllowSalesOrder ?? stockItem.AllowSalesOrder;
                        stockItem.Barcode = item.Barcode ?? stockItem.Barcode;

                        if (!string.IsNullOrEmpty(item.Status))
                        {
                            // Only the exact string "1" means Active; any other non-empty value,
                            // such as "0" or "Active", sets Obsolete. A null or empty status
                            // leaves the status unchanged.
                            stockItem.StockItemStatus = item.Status == "1" ? StockItemStatusEnum.Active : StockItemStatusEnum.Obsolete;
                        }

                        if (stockItem.IsNew)
                        {
                            // Ensure the category is set
                            string category = (string)this.DefaultCategory;
                            // The product group is only chosen for new items.
                            // ProductGroupChangedException is tolerated just for this assignment
                            // and removed right after. stockItem is passed by ref, so the helper
                            // may replace the reference used from here on.
                            AllowableWarnings.Add(stockItem, typeof(ProductGroupChangedException));
                            var productGroup = StockHelper.GetProductGroup(InputCompany.ProductGroups, item, category, ref stockItem);
                            stockItem.ProductGroup = productGroup;
                            AllowableWarnings.Delete(stockItem, typeof(ProductGroupChangedException));
                        }

                        // For SOP products or standard costed items set the standard cost too
                        if (item.StandardCostPrice != null && (stockItem.IsSOPProduct || stockItem.CostingMethod == CostingMethodTypeEnum.Standard))
                        {
                            // Standard cost is written only when supplied and the item is either a
                            // SOP product or uses standard costing.
                            stockItem.StandardCost = (decimal)item.StandardCostPrice;
                        }

                        // other custom setters
                        SetDescriptionAndFlag(item, stockItem);

                        // The tax code is looked up by its code text. If none is supplied or none
                        // matches, the current tax code is reassigned and so kept.
                        var taxCodes = TaxCodesFactory.Factory.CreateNew();

                        if (item.TaxCode != null)
                        {
                            taxCodes.Query.Filters.Clear();
                            taxCodes.Query.Filters.Add(new Filter("Code", item.TaxCode.ToString()));
                            taxCodes.Query.Find();
                        }

                        if (item.TaxCode != null && taxCodes.First != null)
                        {
                            stockItem.TaxCode = taxCodes.First;
                        }
                        else
                        {
                            stockItem.TaxCode = stockItem.TaxCode;
                        }

                        // A unit is only set when the product group uses units. It is matched by
                        // name against UnitOfSale, and no match leaves the stock unit unchanged.
                        if (stockItem.ProductGroup.DoItemsUseUnits)
                        {
                            Sage.Accounting.Stock.Units units = new Units();
                            units.Query.Filters.Clear();
                            units.Query.Filters.Add(new Filter("Name", item.UnitOfSale));
                            units.Query.Find();

                            if (units.Count > 0)
                            {
                                stockItem.StockUnitOfMeasure.Unit = units.First;
                            }
                        }

                        if (item.Locations.Count > 0)
                        {
                            foreach (var location in item.Locations)
                            {
                                try
                                {
                                    // A location whose warehouse cannot be resolved is skipped
                                    // without an error.
                                    Sage.Accounting.Stock.Warehouse warehouse = StockHelper.GetWarehouse(location);
                                    WarehouseItem warehouseItem = null;

                                    if (warehouse != null)
                                    {
                                        foreach (WarehouseItem whi in stockItem.Warehouses)
                                        {
                                            // Warehouse items are matched by exact, case-sensitive
                                            // name against the incoming location name. A missing
                                            // one is added to the stock item below.
                                            if (whi.Warehouse.Name.Equals(location.Name))
                                            {
                                                warehouseItem = whi;
                                                break;
                                            }
                                        }

                                        if (warehouseItem == null)
                                        {
                                            warehouseItem = stockItem.AddWarehouse(warehouse);
                                        }

                                        if (warehouseItem != null)
                                        {
                                            // Each level keeps its current Sage value when the
                                            // incoming value is null.
                                            warehouseItem.MinimumLevel = location.MinimumLevel ?? warehouseItem.MinimumLevel;
                                            warehouseItem.MaximumLevel = location.MaximumLevel ?? warehouseItem.MaximumLevel;
                                            warehouseItem.ReorderLevel = location.ReorderLevel ?? warehouseItem.ReorderLevel;

                                            if (location.Bins != null && location.Bins.Count > 0)
                                            {
                                                foreach (var bin in location.Bins)
                                                {
                                                    BinItem binItem = null;

                                                    // Bins are matched by BinName within this warehouse
                                                    // only, so a bin of the same name in another
                                                    // warehouse is not reused here.
                                                    foreach (BinItem tbi in stockItem.Locations)
                                                    {
                                                        if (tbi.BinName == bin.Name && tbi.WarehouseItem.Warehouse.Name == warehouse.Name)
                                                        {
                                                            binItem = tbi;
                                                            break;
                                                        }
                                                    }
                                                    if (binItem == null)
                                                    {
                                                        binItem = stockItem.AddLocation(bin.Name, warehouse);
                                                    }

                                                    // Allocation priority resolves in order: the numeric
                                                    // value, then parseable text, then the bin's current
                                                    // Sage value. The incoming bin is updated to match.
                                                    // For example, text "5" with no number sets both to
                                                    // 5, while text "abc" copies Sage's priority back
                                                    // into the record.
                                                    if (bin.AllocationPriority != null)
                                                    {
                                                        binItem.AllocationPriority = bin.AllocationPriority.Value;
                                                        bin.AllocationPriorityText = bin.AllocationPriority.Value.ToString();
                                                    }
                                                    else
                                                    {
                                                        if (!string.IsNullOrEmpty(bin.AllocationPriorityText) && long.TryParse(bin.AllocationPriorityText, out long alocp))
                                                        {
                                                            binItem.AllocationPriority = alocp;
                                                            bin.AllocationPriority = alocp;
                                                        }
                                                        else
                                                        {
                                                            bin.AllocationPriority = binItem.AllocationPriority;
                                                        }
                                                    }

                                                }
                                            }
                                        }
                                    }
                                }
                                catch (Exception addLocEx)
                                {
                                    // The error is attached to the record and rethrown. The outer
                                    // per-record catch then logs it and fails the record, and the
                                    // remaining locations are not processed.
                                    item.Errors.Add(new Error("Import Error", addLocEx.ToString()));
                                    throw;
                                }
                            }
                        }
                        else
                        {
                            if (stockItem.IsNew)
                            {
                                // A new item with no locations still gets the default warehouse,
                                // so it is not saved without one.
                                Warehouse warehouse = StockHelper.GetDefaultWarehouse();
                                stockItem.AddWarehouse(warehouse);
                            }
                        }

                        // Ex20934Exception is tolerated across the saves below and removed after
                        // the final save.
                        AllowableWarnings.Add(stockItem, typeof(Ex20934Exception));
                        using (PersistentObjectTransaction trans = new PersistentObjectTransaction())
                        {
                            stockItem.Update(UpdateFlags.UpdatePrice);
                            trans.Commit();
                        }

                        // Custom fields are applied after the first commit, so a newly created
                        // item already exists in Sage when they are written.
                        GeneralHelper.SetFields(stockItem, item.CustomFields, log);

                        // Set the prices
                        if (!updatePrice)
                        {
                            // New items are reloaded by their code after the first save to get a
                            // price row to write to, then saved again.
                            stockItem = StockHelper.GetStockItem(stockItem.Code);
                            SetSalePrice(stockItem.StockItemPrices.First, item.SalePrice);

                            using (PersistentObjectTransaction trans = new PersistentObjectTransaction())
                            {
                                stockItem.Update(UpdateFlags.UpdatePrice);
                                trans.Commit();
                            }
                        }

                        // The first nominal code whose Reference matches the record's NominalCode
                        // is added; no match adds nothing.
                        var nomCode = NominalCodesFactory.Factory.CreateNew();
                        nomCode.Query.Filters.Clear();
                        nomCode.Query.Filters.Add(new Filter("Reference", item.NominalCode));
                        nomCode.Query.Find();

                        if (nomCode.First != null)
                        {
                            stockItem.NominalCodes.Add(nomCode.First);
                        }

                        // Each default nominal is set only when a non-blank code was supplied.
                        // PreValidateStockItem has already checked that the code, cost centre and
                        // department combination exists.
                        if (item.StockNominal != null && !string.IsNullOrWhiteSpace(item.StockNominal.Code))
                        {
                            StockHelper.SetDefaultNominal(stockItem, NominalUsageTypeEnum.Stock, item.StockNominal);
                        }

                        if (item.RevenueNominal != null && !string.IsNullOrWhiteSpace(item.RevenueNominal.Code))
                        {
                            StockHelper.SetDefaultNominal(stockItem, NominalUsageTypeEnum.Revenue, item.RevenueNominal);
                        }

                        if (item.AccruedReceiptsNominal != null && !string.IsNullOrWhiteSpace(item.AccruedReceiptsNominal.Code))
                        {
                            StockHelper.SetDefaultNominal(stockItem, NominalUsageTypeEnum.AccruedReceiptsAndLandedCosts, item.AccruedReceiptsNominal);
                        }

                        if (item.IssuesNominal != null && !string.IsNullOrWhiteSpace(item.IssuesNominal.Code))
                        {
                            StockHelper.SetDefaultNominal(stockItem, NominalUsageTypeEnum.Issues, item.IssuesNominal);
                        }

                        StockHelper.AddProductSuppliers(stockItem, item, this.Company.MMSApp, log);
                        if (item.FulfilmentMethod != null)
                        {
                            stockItem.SOPOrderFulfilmentMethod = StockHelper.GetSageFulfilmentType(item.FulfilmentMethod.Value);
                        }

                        if (!string.IsNullOrEmpty(item.CommodityCode))
                        {
                            stockItem.CommodityCode = item.CommodityCode;
                        }

                        StockHelper.SetSearchCategoryValueOnProduct(Company.MMSApp, item.SearchCategories, stockItem);

                        if (item.AnalysisCodes.Count > 0)
                        {
                            GeneralHelper.SetAnalysisCodes(stockItem, item.AnalysisCodes);
                        }

                        // Final save for the fields set after the earlier commits: nominals,
                        // suppliers, fulfilment, commodity code, search categories and analysis
                        // codes.
                        using (PersistentObjectTransaction trans = new PersistentObjectTransaction())
                        {
                            stockItem.Update(UpdateFlags.UpdatePrice);
                            trans.Commit();
                        }

                        AllowableWarnings.Delete(stockItem, typeof(Ex20934Exception));

                        this.SuccessCompany.Products.Add(item);
                    }
                    catch (Exception ex)
                    {
                        this.LogError(item, ex);
                        FailCompany.Products.Add(item);
                    }

                    // Progress uses the count before the increment. With 4 records it reports 0,
                    // 25, 50 and 75 after each record in turn.
                    progress.Update(Convert.ToInt32(((currentCount++ / inCount) * 100)));
                }

                OutCount = SuccessCompany.Products.Count;
                ErrorCount = FailCompany.Products.Count;

                // Success is set even when some records failed; per-record outcomes are carried by
                // OutCount and ErrorCount.
                LastResult = ResultCode.Success;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                LastResult = ResultCode.Fail;
            }
        }

        /// <summary>
        /// Checks every rule instead of stopping at the first failure, so all problems are logged
        /// on the record. Returns false if any check failed. It creates the Errors collection first
        /// if it is null.
        /// </summary>
        private bool PreValidateStockItem(Objects.Product item, bool isNew)
        {
            var validated = true;

            if (item.Errors == null)
            {
                item.Errors = new ErrorCollection();
            }

            if (isNew && string.IsNullOrEmpty(item.Name))
            {
                this.LogError(item, "New records must have a name", "Import Error");
                validated = false;
            }

            // A null ItemType passes; only a supplied type other than Stock, NonStock or
            // Miscellaneous fails the record.
            if (item.ItemType != null && item.ItemType != ItemType.Stock && item.ItemType != ItemType.NonStock && item.ItemType != ItemType.Miscellaneous)
            {
                this.LogError(item, "The task only supports creating items of type 'Stock', 'NonStock' and 'Miscellaneous'", "Import Error");
                validated = false;
            }

            // Ensure the specified tax code exists
            if (item.TaxCode.HasValue)
            {
                // Same lookup as the import loop uses later, so a supplied tax code that is
                // missing fails the record instead of being silently ignored.
                var taxCodes = TaxCodesFactory.Factory.CreateNew();
                taxCodes.Query.Filters.Clear();
                taxCodes.Query.Filters.Add(new Filter("Code", item.TaxCode.ToString()));
                taxCodes.Query.Find();

                if (taxCodes.First == null)
                {
                    this.LogError(item, $"The tax code {item.TaxCode} does not exist in Sage", "Import Error");
                    validated = false;
                }
            }

            if (!string.IsNullOrEmpty(item.NominalCode))
            {
                // Ensure the specified nominal code exists
                var nominalCodes = NominalCodesFactory.Factory.CreateNew();
                nominalCodes.Query.Filters.Clear();
                nominalCodes.Query.Filters.Add(new Filter("Reference", item.NominalCode));
                nominalCodes.Query.Find();

                if (nominalCodes.First == null)
                {
                    LogError(item, $"The nominal code {item.NominalCode} does not exist in Sage", "Import Error");
                    validated = false;
                }
            }

            // check if the default nominal code exists
            if (!ValidateNominalSpecification(item, item.StockNominal, "Stock"))
            {
                validated = false;
            }
            if (!ValidateNominalSpecification(item, item.RevenueNominal, "Revenue"))
            {
                validated = false;
            }
            if (!ValidateNominalSpecification(item, item.AccruedReceiptsNominal, "Accrued Receipts"))
            {
                validated = false;
            }
            if (!ValidateNominalSpecification(item, item.IssuesNominal, "Issues"))
            {
                validated = false;
            }

            if (item.StockNominal != null && !string.IsNullOrWhiteSpace(item.StockNominal.Code))
            {
                // Logs an error when the lookup finds nothing but leaves validated unchanged, so
                // by itself it does not fail the record. The Stock check above already returns
                // false for the same lookup.
                var nomSpec = GeneralHelper.GetNominalSpecification(Company.MMSApp, item.StockNominal.Code, item.StockNominal.CostCentre, item.StockNominal.Department);
                if (nomSpec == null)
                {
                    this.LogError(item, String.Format("The nominal code {0} does not exist in Sage", item.NominalCode), "Import Error");
                }
            }

            return validated;
        }

        /// <summary>
        /// Returns true when no code is supplied. Otherwise it looks up the full code, cost centre
        /// and department combination and logs it as, for example, "4000/CC1/D2" for the named
        /// usage when it is not found.
        /// </summary>
        private bool ValidateNominalSpecification(Objects.Product product, Objects.ReportingCategory nominalSpecification, string nominalUsage)
        {
            var validated = true;

            if (nominalSpecification != null && !string.IsNullOrWhiteSpace(nominalSpecification.Code))
            {
                // check if the default nominal code exists
                var nomSpec = GeneralHelper.GetNominalSpecification(this.Company.MMSApp, nominalSpecification.Code, nominalSpecification.CostCentre, nominalSpecification.Department);
                if (nomSpec == null)
                {
                    validated = false;
                    this.LogError(product, $"The nominal specification {nominalSpecification.Code}/{nominalSpecification.CostCentre}/{nominalSpecification.Department} provided for the {nominalUsage} default does not exist in Sage", "Import Error");
                }
            }

            return validated;
        }

        /// <summary>
        /// A null price keeps the current price but still rounds it to 5 decimals. For example,
        /// 12.3456789 becomes 12.34568. The free-of-charge warning is tolerated only while the
        /// price is assigned.
        /// </summary>
        private void SetSalePrice(StockItemPrice stockItemPrice, double? price)
        {
            AllowableWarnings.Add(stockItemPrice, typeof(PriceStructureStockItemFreeOfChargeException));
            stockItemPrice.Price = Round(price != null ? (decimal)price.Value : stockItemPrice.Price, 5);
            AllowableWarnings.Delete(stockItemPrice, typeof(PriceStructureStockItemFreeOfChargeException));
        }

        /// <summary>
        /// A null description leaves both fields untouched. An empty string clears the description
        /// and turns UseDescriptionOnDocs off. Any other text is stored and the record's flag is
        /// copied.
        /// </summary>
        private static void SetDescriptionAndFlag(Objects.Product item, StockItem stockItem)
        {
            if (string.Equals(item.Description, null) == false)
            {
                if (string.Equals(item.Description, string.Empty))
                {
                    stockItem.UseDescriptionOnDocs = false;
                    stockItem.Description = item.Description;
                }
                else
                {
                    stockItem.Description = item.Description;
                    stockItem.UseDescriptionOnDocs = item.UseDescriptionOnDocs;
                }
            }
        }

        /// <summary>
        /// Prefers the SKU, then the name, and falls back to the base identifier when both are
        /// empty.
        /// </summary>
        protected override string GetFriendlyRecordIdentifier(Objects.Product record)
        {
            if (!string.IsNullOrEmpty(record.Sku))
            {
                return $"product with SKU '{record.Sku}'";
            }
            else if (!string.IsNullOrEmpty(record.Name))
            {
                return $"product with name '{record.Name}'";
            }

            return base.GetFriendlyRecordIdentifier(record);
        }
    }
}
