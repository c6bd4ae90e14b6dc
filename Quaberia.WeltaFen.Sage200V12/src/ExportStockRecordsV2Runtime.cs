/*
 * Turns Sage 200 stock items into Product records for an export task. GetNewFilters selects items
 * created at or after ExportSettings.DateTimeCreated. GetModifiedFilters adds left joins to child
 * tables and ORs each joined table's OpLock against the task's op-lock value, adding joins only
 * for the sections the Export flags switch on. ProcessRecord maps one item at a time and passes
 * the OpLock of most rows it reads, plus the item's creation time, to UpdateWorkingOpLock and
 * UpdateWorkingCreatedDate. Several values persist across records: cached analysis-code names,
 * cached price-band keys and the current BOM record. ProcessRecord sets that BOM record before
 * GetLocations reads it, so the call order inside ProcessRecord matters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using WeltaFen.Objects;
using WeltaFen.Sage200V12.Helpers;
using WeltaFen.Sage200V10.Helpers;
using Sage.Accounting.BillOfMaterials;
using Sage.Accounting.Stock;
using Sage.Manufacturing.BusinessObjects.BillOfMaterials;
using Sage.Manufacturing.BusinessObjects.BillOfMaterials.Factories;
using ItemType = WeltaFen.Objects.ItemType;
using Sage.Common.Data;
using Sage.ObjectStore;
using Quaberia.Database.SqlBuilder.Objects;
using Sage.Manufacturing.BusinessObjects;
using Sage.Accounting.PriceBook;
using Sage.Accounting.Contacts;
using Sage.Accounting.TradeLedger;
using Sage.Accounting.Common;
using Bin = WeltaFen.Objects.Bin;
using Quaberia.Core.Objects;
using AnalysisCodeCollection = WeltaFen.Objects.AnalysisCodeCollection;
using Join = Sage.ObjectStore.Join;
using SearchCategory = WeltaFen.Objects.SearchCategory;

namespace WeltaFen.Sage200V12
{
    /// <summary>
    /// Export runtime that reads Sage StockItem rows and produces Objects.Product records. The base
    /// class drives the query and calls GetCollection, the filter methods and ProcessRecord.
    /// </summary>
    public class ExportStockRecordsV2Runtime : BaseSdkExportTaskRuntime<StockItem, Objects.Product>
    {
        /// <summary>
        /// Cached key of the price band used for SalePrice. It stays null until GetPriceBand first
        /// resolves a band, and after that it is reused for every later record without querying
        /// again.
        /// </summary>
        private DbKey m_StandardPriceBand;

        /// <summary>
        /// Cached key of the price band used for RRPPrice. There is no fallback to the standard
        /// band here, so it stays null if no band matches RRPPrice, and the lookup then runs again
        /// for each record.
        /// </summary>
        private DbKey m_RRPPriceBand;
        /// <summary>
        /// Cast to string in GetStandardPriceBand and used as the price band name to search for. An
        /// empty name goes straight to the standard band.
        /// </summary>
        public QuaberiaObject StandardPrice { get; set; }
        public QuaberiaObject RRPPrice { get; set; }
        /// <summary>
        /// Controls both the warehouse, bin and traceable joins in GetModifiedFilters and the
        /// Locations output in GetLocations.
        /// </summary>
        public bool ExportLocations { get; set; }
        /// <summary>
        /// Besides the per-product and per-warehouse build quantities, this flag also switches on
        /// the BOM table joins in GetModifiedFilters, just as ExportBOMs does.
        /// </summary>
        public bool ExportMaximumBuildQty { get; set; }
        /// <summary>
        /// Only takes effect when ExportLocations is also set. Both the traceable joins and the
        /// batch output are nested inside the location branches.
        /// </summary>
        public bool ExportTracableItems { get; set; }
        /// <summary>
        /// Browsable(false) hides this property from designer property grids.
        /// </summary>
        [Browsable(false)]
        public bool ExportWebTab { get; set; }
        /// <summary>
        /// Controls the BomComponentLine output in GetBOMs. The BOM joins in GetModifiedFilters are
        /// added when either this flag or ExportMaximumBuildQty is set.
        /// </summary>
        public bool ExportBOMs { get; set; }
        public bool ExportUnitsOfSale { get; set; }
        public bool ExportSearchCategories { get; set; }
        public bool ExportSuppliers { get; set; }

        /// <summary>
        /// Slot-number to display-name map for the twenty analysis codes. It is loaded from the
        /// first item ProcessRecord sees and then shared by every later record.
        /// </summary>
        private Dictionary<int, string> _analysisCodeNames;

        /// <summary>
        /// Registers the Sage tables whose custom fields can be attached to each Product.
        /// AddCustomFieldCollectionToConnectObject, called near the end of ProcessRecord, attaches
        /// them.
        /// </summary>
        protected override void Initialise()
        {
            RegisterConnectObjectCustomFieldTables<Objects.Product>(
                           "StockItem",
                           "ProductGroup",
                           "StockItemNominalCode",
                           "StockItemPrice",
                           "SYSTaxRate",
                           "BomBuildProduct",
                           "BomRecord",
                           "BomBuildPackage");
        }

        /// <summary>
        /// Supplies the StockItems collection that the filters, including the joins added in
        /// GetModifiedFilters, are applied to.
        /// </summary>
        internal override Sage.ObjectStore.PersistentObjectCollection GetCollection()
        {
            return new StockItems(); ;
        }

        /// <summary>
        /// ProcessRecord also uses the same key property, item.Item, as the Product UniqueId.
        /// </summary>
        internal override string GetKeyFilterProperty()
        {
            return "Item";
        }

        /// <summary>
        /// Builds one WhereClause with a single condition: StockItem.DateTimeCreated greater than
        /// or equal to the task's stored creation time. For example, a stored time of 09:00 picks
        /// up items created at 09:00 or later, so an item created exactly at the boundary is
        /// included.
        /// </summary>
        internal override List<WhereClause> GetNewFilters(Sage.ObjectStore.PersistentObjectCollection collection)
        {
            var rtnVal = new List<WhereClause>();

            var pWhere = new WhereClause();

            pWhere.Where.Add(new Where
            {
                FieldName = "StockItem.DateTimeCreated",
                Comparison = Quaberia.Database.SqlBuilder.Enums.ComparisonEnum.GreaterThanOrEqual,
                LiteralValue = false,
                Value = ExportSettings.DateTimeCreated
            });

            rtnVal.Add(pWhere);

            return rtnVal;
        }

        /// <summary>
        /// Builds the filter for changed items and, as a side effect, adds joins to
        /// collection.Query. The result is one clause meaning StockItem.OpLock &gt; v OR any joined
        /// table's OpLock &gt; v. For example, with v = 1000, an item whose own OpLock is 900 is
        /// still selected if one of its StockItemPrice rows has OpLock 1005. All joins are left
        /// joins, so items without child rows can still match on their own OpLock.
        /// </summary>
        internal override List<WhereClause> GetModifiedFilters(Sage.ObjectStore.PersistentObjectCollection collection)
        {
            var rtnVal = new List<WhereClause>();
            // Read once and shared by every OpLock comparison below, so all tables are compared
            // against the same value.
            var opLockValue = GetTaskOpLockValueForQuery();

            var pWhere = new WhereClause();
            // The root condition on the item's own OpLock. Every child-table check below is
            // attached to it as an Or sub-clause, so they all combine into a single condition.
            var pStockItemOpLock = new Where
            {
                FieldName = "StockItem.OpLock",

                Comparison = Quaberia.Database.SqlBuilder.Enums.ComparisonEnum.GreaterThan,
                LiteralValue = true,
                Value = opLockValue
            };



            // Added unconditionally because ProcessRecord always reads prices and always records
            // each StockItemPrice OpLock.
            var stockItemPriceJoin = new Join("StockItem", "StockItemPrice", "ItemID", "ItemID")
            {
                Type = JoinType.Left
            };
            collection.Query.Joins.Add(stockItemPriceJoin);

            // Joins StockItem to StockItemSearchCatVal, and then that link table to both
            // SearchCategory and SearchValue. These are the same three tables whose OpLocks
            // GetSearchCategories records.
            if (ExportSearchCategories)
            {
                var stockItemSearchCatValJoin = new Join("StockItem", "StockItemSearchCatVal", "ItemID", "ItemID")
                {
                    Type = JoinType.Left
                };
                collection.Query.Joins.Add(stockItemSearchCatValJoin);
                var searchCategoryJoin = new Join("StockItemSearchCatVal", "SearchCategory", "SearchCategoryID", "SearchCategoryID")
                {
                    Type = JoinType.Left
                };
                collection.Query.Joins.Add(searchCategoryJoin);
                var searchValueJoin = new Join("StockItemSearchCatVal", "SearchValue", "SearchValueID", "SearchValueID")
                {
                    Type = JoinType.Left
                };
                collection.Query.Joins.Add(searchValueJoin);

                pStockItemOpLock.SubClauses.Add(
                   new SubWhere()
                   {
                       LogicOperator = Quaberia.Database.SqlBuilder.Enums.LogicOperatorEnum.Or,
                       FieldName = "StockItemSearchCatVal.OpLock",
                       Comparison = Quaberia.Database.SqlBuilder.Enums.ComparisonEnum.GreaterThan,
                       LiteralValue = true,
                       Value = opLockValue
                   });

                pStockItemOpLock.SubClauses.Add(
                  new SubWhere()
                  {
                      LogicOperator = Quaberia.Database.SqlBuilder.Enums.LogicOperatorEnum.Or,
                      FieldName = "SearchCategory.OpLock",
                      Comparison = Quaberia.Database.SqlBuilder.Enums.ComparisonEnum.GreaterThan,
                      LiteralValue = true,
                      Value = opLockValue
                  });

                pStockItemOpLock.SubClauses.Add(
                    new SubWhere()
                    {
                        LogicOperator = Quaberia.Database.SqlBuilder.Enums.LogicOperatorEnum.Or,
                        FieldName = "SearchValue.OpLock",
                        Comparison = Quaberia.Database.SqlBuilder.Enums.ComparisonEnum.GreaterThan,
                        LiteralValue = true,
                        Value = opLockValue
                    });
            }

            // Added regardless of ExportUnitsOfSale, so a changed unit row selects the item even
            // when units are not exported.
            var stockItemUnitJoin = new Join("StockItem", "StockItemUnit", "ItemID", "ItemID")
            {
                Type = JoinType.Left
            };
            collection.Query.Joins.Add(stockItemUnitJoin);

            pStockItemOpLock.SubClauses.Add(
                new SubWhere()
                {
                    LogicOperator = Quaberia.Database.SqlBuilder.Enums.LogicOperatorEnum.Or,
                    FieldName = "StockItemPrice.OpLock",
                    Comparison = Quaberia.Database.SqlBuilder.Enums.ComparisonEnum.GreaterThan,
                    LiteralValue = true,
                    Value = opLockValue
                });

            pStockItemOpLock.SubClauses.Add(
                new SubWhere()
                {
                    LogicOperator = Quaberia.Database.SqlBuilder.Enums.LogicOperatorEnum.Or,
                    FieldName = "StockItemUnit.OpLock",
                    Comparison = Quaberia.Database.SqlBuilder.Enums.ComparisonEnum.GreaterThan,
                    LiteralValue = true,
                    Value = opLockValue
                });

            // Joins from StockItem to WarehouseItem, and from WarehouseItem to both Warehouse and
            // BinItem. This mirrors the warehouse and bin walk in GetLocations.
            if (ExportLocations)
            {
                var warehouseItemJoin = new Join("StockItem", "WarehouseItem", "ItemID", "ItemID")
                {
                    Type = JoinType.Left
                };
                collection.Query.Joins.Add(warehouseItemJoin);
                var warehouseJoin = new Join("WarehouseItem", "Warehouse", "WarehouseID", "WarehouseID")
                {
                    Type = JoinType.Left
                };
                collection.Query.Joins.Add(warehouseJoin);
                var binItemJoin = new Join("WarehouseItem", "BinItem", "WarehouseItemID", "WarehouseItemID")
                {
                    Type = JoinType.Left
                };
                collection.Query.Joins.Add(binItemJoin);

                pStockItemOpLock.SubClauses.Add(
                   new SubWhere()
                   {
                       LogicOperator = Quaberia.Database.SqlBuilder.Enums.LogicOperatorEnum.Or,
                       FieldName = "Warehouse.OpLock",
                       Comparison = Quaberia.Database.SqlBuilder.Enums.ComparisonEnum.GreaterThan,
                       LiteralValue = true,
                       Value = opLockValue
                   });

                pStockItemOpLock.SubClauses.Add(
                  new SubWhere()
                  {
                      LogicOperator = Quaberia.Database.SqlBuilder.Enums.LogicOperatorEnum.Or,
                      FieldName = "WarehouseItem.OpLock",
                      Comparison = Quaberia.Database.SqlBuilder.Enums.ComparisonEnum.GreaterThan,
                      LiteralValue = true,
                      Value = opLockValue
                  });

                pStockItemOpLock.SubClauses.Add(
                    new SubWhere()
                    {
                        LogicOperator = Quaberia.Database.SqlBuilder.Enums.LogicOperatorEnum.Or,
                        FieldName = "BinItem.OpLock",
                        Comparison = Quaberia.Database.SqlBuilder.Enums.ComparisonEnum.GreaterThan,
                        LiteralValue = true,
                        Value = opLockValue
                    });

                // Extends the bin join to TraceableBinItem and TraceableItem. It must stay inside
                // the locations branch because it joins from BinItem, which is only joined there.
                if (ExportTracableItems)
                {
                    var traceableBinItemJoin = new Join("BinItem", "TraceableBinItem", "BinItemID", "BinItemID")
                    {
                        Type = JoinType.Left
                    };
                    collection.Query.Joins.Add(traceableBinItemJoin);
                    var traceableItemJoin = new Join("TraceableBinItem", "TraceableItem", "TraceableItemID", "TraceableItemID")
                    {
                        Type = JoinType.Left
                    };
                    collection.Query.Joins.Add(traceableItemJoin);

                    pStockItemOpLock.SubClauses.Add(
                       new SubWhere()
                       {
                           LogicOperator = Quaberia.Database.SqlBuilder.Enums.LogicOperatorEnum.Or,
                           FieldName = "TraceableItem.OpLock",
                           Comparison = Quaberia.Database.SqlBuilder.Enums.ComparisonEnum.GreaterThan,
                           LiteralValue = true,
                           Value = opLockValue
                       });

                    pStockItemOpLock.SubClauses.Add(
                      new SubWhere()
                      {
                          LogicOperator = Quaberia.Database.SqlBuilder.Enums.LogicOperatorEnum.Or,
                          FieldName = "TraceableBinItem.OpLock",
                          Comparison = Quaberia.Database.SqlBuilder.Enums.ComparisonEnum.GreaterThan,
                          LiteralValue = true,
                          Value = opLockValue
                      });
                }
            }

            // BOM tables are reached through MseStockItem, which is joined on StockItem.Code =
            // MseStockItem.StockCode rather than on ItemID. The chain then runs BomBuildProduct,
            // BomRecord, BomBuildPackage and BomComponentLine. These conditions use bracketed
            // column names, unlike the other sub-clauses.
            if (ExportBOMs || ExportMaximumBuildQty)
            {
                var mseStockItemItemJoin = new Join("StockItem", "MseStockItem", "Code", "StockCode")
                {
                    Type = JoinType.Left
                };
                collection.Query.Joins.Add(mseStockItemItemJoin);
                var bomBuildProductJoin = new Join("MseStockItem", "BomBuildProduct", "MseStockItemID", "MseStockItemID")
                {
                    Type = JoinType.Left
                };
                collection.Query.Joins.Add(bomBuildProductJoin);
                var bomrRecordJoin = new Join("BomBuildProduct", "BomRecord", "BomRecordID", "BomRecordID")
                {
                    Type = JoinType.Left
                };
                collection.Query.Joins.Add(bomrRecordJoin);
                var bomBuildPackageJoin = new Join("BomRecord", "BomBuildPackage", "BomRecordID", "BomRecordID")
                {
                    Type = JoinType.Left
                };
                collection.Query.Joins.Add(bomBuildPackageJoin);
                var bomComponentLineJoin = new Join("BomBuildPackage", "BomComponentLine", "BomBuildPackageID", "BomBuildPackageID")
                {
                    Type = JoinType.Left
                };
                collection.Query.Joins.Add(bomComponentLineJoin);

                pStockItemOpLock.SubClauses.Add(
                   new SubWhere()
                   {
                       LogicOperator = Quaberia.Database.SqlBuilder.Enums.LogicOperatorEnum.Or,
                       FieldName = "[BomBuildProduct].[OpLock]",
                       Comparison = Quaberia.Database.SqlBuilder.Enums.ComparisonEnum.GreaterThan,
                       LiteralValue = true,
                       Value = opLockValue
                   });

                pStockItemOpLock.SubClauses.Add(
                  new SubWhere()
                  {
                      LogicOperator = Quaberia.Database.SqlBuilder.Enums.LogicOperatorEnum.Or,
                      FieldName = "[BomRecord].[OpLock]",
                      Comparison = Quaberia.Database.SqlBuilder.Enums.ComparisonEnum.GreaterThan,
                      LiteralValue = true,
                      Value = opLockValue
                  });

                pStockItemOpLock.SubClauses.Add(new SubWhere()
                {
                    LogicOperator = Quaberia.Database.SqlBuilder.Enums.LogicOperatorEnum.Or,
                    FieldName = "[BomComponentLine].[OpLock]",
                    Comparison =
                            Quaberia.Database.SqlBuilder.Enums.ComparisonEnum.GreaterThan,
                    LiteralValue = true,
                    Value = opLockValue
                });
            }

            // Joins StockItemSupplier so that a change to any supplier link selects the item.
            // GetSuppliers records the same OpLock.
            if (ExportSuppliers)
            {
                var isJoin = new Join("StockItem", "StockItemSupplier", "ItemID", "ItemID")
                {
                    Type = JoinType.Left
                };
                collection.Query.Joins.Add(isJoin);

                pStockItemOpLock.SubClauses.Add(
                    new SubWhere()
                    {
                        LogicOperator = Quaberia.Database.SqlBuilder.Enums.LogicOperatorEnum.Or,
                        FieldName = "[StockItemSupplier].[OpLock]",
                        Comparison = Quaberia.Database.SqlBuilder.Enums.ComparisonEnum.GreaterThan,
                        LiteralValue = true,
                        Value = opLockValue
                    });
            }
            // Attached only after every optional sub-clause has been added, so the root condition
            // already carries the full Or list when it joins the clause.
            pWhere.Where.Add(pStockItemOpLock);

            rtnVal.Add(pWhere);

            return rtnVal;
        }

        /// <summary>
        /// Name of the element that groups the exported records.
        /// </summary>
        internal override string GetElementName()
        {
            return "Products";
        }
        /// <summary>
        /// BOM record of the item currently being processed. It is set through the out parameter of
        /// StockHelper.IsBomProduct, read by GetLocations for per-warehouse build quantities, and
        /// disposed at the start of the next ProcessRecord call.
        /// </summary>
        BomRecord _bomRecord;
        /// <summary>
        /// Maps one StockItem to a Product. It fills the scalar fields, computes the optional
        /// maximum build quantity, derives the external Id from the Sku, and then fills nominal
        /// codes, locations, search categories, analysis codes, units, BOMs, suppliers and custom
        /// fields. Finally it records op-lock and creation-time values for the task.
        /// </summary>
        internal override Objects.Product ProcessRecord(StockItem item)
        {
            Objects.Product rtnVal;

            // The first item supplies the analysis-code name mapping. Every later record reuses
            // it.
            if (_analysisCodeNames == null)
            {
                _analysisCodeNames = GeneralHelper.GetAnalysisCodeNameMappings(item);
            }

            // Releases the previous item's BOM record. Without this, a stale record from the prior
            // item could feed its build quantities into this item's locations when the new item is
            // not a BOM product.
            if (_bomRecord != null)
            {
                _bomRecord.Dispose();
                _bomRecord = null;
            }

            // Status is "1" only when StockItemStatus is Current and "0" for every other status.
            // SalePrice and RRPPrice come from the cached price bands through GetPrice, and each
            // is 0.0 when the item has no price in that band. BOMItemType uses the enum's
            // Description attribute when it has one.
            rtnVal = new Objects.Product
            {
                UniqueId = item.Item.ToString(),

                AllowSalesOrder = item.AllowSalesOrder,
                AverageCostPrice = (double)item.AverageBuyingPrice,
                StandardCostPrice = (double)item.StandardCost,
                Barcode = item.Barcode,
                CommodityCode = item.CommodityCode,
                Description = item.Description,
                GroupCode = item.ProductGroup.Code,
                GroupName = item.ProductGroup.Description,
                ItemType = ItemType.Stock,
                BOMItemType = GetDescription(item.BOMItemType),
                Manufacturer = item.Manufacturer,
                ManufacturerPartNo = item.PartNumber,
                Name = item.Name,
                QtyInStock = (double)item.Holding.QuantityInStock,
                QtyOnOrder = (double)item.Holding.QuantityOnPOPOrder,
                QtyAllocated = (double)item.Holding.QuantityAllocated,
                Status = item.StockItemStatus == StockItemStatusEnum.Current ? "1" : "0",

                // Item using own description on docs
                DefaultDespatchNoteComment = item.DefaultDespatchNoteComment,
                DefaultPickingListComment = item.DefaultPickingListComment,
                UseDescriptionOnDocs = item.UseDescriptionOnDocs,

                // Pricing fields
                RRPPrice = GetRRPPrice(item),
                SalePrice = GetStandardPrice(item),

                Sku = item.Code,
                TaxCode = (int)item.TaxCode.Code,
                UnitOfSale = item.StockUnitName,
                UnitWeight = (double)item.Weight,
                FulfilmentMethod = StockHelper.GetQuaberiaFulfilmentType((int)item.SOPOrderFulfilmentMethod)


            };

            // The && short-circuits, so when ExportMaximumBuildQty is off, IsBomProduct is never
            // called. _bomRecord then stays null, which also makes GetLocations skip its
            // per-warehouse build quantities.
            if ((ExportMaximumBuildQty) && StockHelper.IsBomProduct(item.Code, item.BOMItemType, out _bomRecord))
            {
                rtnVal.MaximumBuildQty = StockHelper.GetMaximumBuildQtyFromMaximumBuildCoordinator(
                StockHelper.GetMaximumBuild(_bomRecord));
            }

            // Computed after the initializer so that Sku is already set. The external Id depends
            // on the Sku and the parent task's Id.
            rtnVal.Id = Quaberia.Core.RunTime.Truth.GetExternalId(rtnVal, rtnVal.Sku, Parent.Id);

            // Both checks are needed. DateTime.MinValue is 0001-01-01 00:00, so it fails the outer
            // test. Any other year-1 value, such as 0001-06-01, passes the outer test but fails
            // the inner one, and InactiveDate is then left unset.
            if (item.InactiveDate != DateTime.MinValue)
            {
                if (item.InactiveDate.Year != 1)
                {
                    rtnVal.InactiveDate = item.InactiveDate;
                }
            }

            // GetLocations must run after the maximum-build block, because it reads the _bomRecord
            // that block may have set.
            PopulateQuaberiaProductReportingCategories(item, rtnVal);

            GetLocations(item, rtnVal);

            GetSearchCategories(item, rtnVal);

            rtnVal.AnalysisCodes = GetAnalysisCodes(item);

            GetUnitsOfSale(item, rtnVal);

            GetBOMs(item, rtnVal);

            GetSuppliers(item, rtnVal);

            AddCustomFieldCollectionToConnectObject(item, rtnVal);

            // The item's own OpLock and the OpLock of every price row are always recorded. This
            // matches the price join that GetModifiedFilters always adds.
            UpdateWorkingOpLock(item.OpLock);
            foreach (Sage.Accounting.Stock.StockItemPrice stockPrice in item.StockItemPrices)
            {
                UpdateWorkingOpLock(stockPrice.OpLock);
            }
            // The creation time is passed on for every record, alongside the op-lock values above.
            UpdateWorkingCreatedDate(item.DateTimeCreated);

            return rtnVal;
        }
        /// <summary>
        /// Sorts each nominal link into a slot by usage type. Only the Stock usage also fills the
        /// flat NominalCode, CostCentre and Department fields. If two links share a usage type, the
        /// later one overwrites the earlier. Usage types without a case are not mapped.
        /// </summary>
        private void PopulateQuaberiaProductReportingCategories(Sage.Accounting.Stock.StockItem item, Objects.Product rtnVal)
        {
            foreach (Sage.Accounting.Stock.StockItemNominalCode stockItemNominal in item.NominalCodes)
            {
                // Built from the nominal account's reference, cost centre and department codes.
                var zynknominalCode = new ReportingCategory(stockItemNominal.NominalCode.Reference, stockItemNominal.NominalCode.CostCentreCode,
                    stockItemNominal.NominalCode.DepartmentCode);

                switch (stockItemNominal.NominalUsageType)
                {
                    case NominalUsageTypeEnum.Stock:
                        rtnVal.StockNominal = zynknominalCode;
                        rtnVal.NominalCode = zynknominalCode.Code;
                        rtnVal.CostCentre = zynknominalCode.CostCentre;
                        rtnVal.Department = zynknominalCode.Department;
                        break;
                    case NominalUsageTypeEnum.Sales:
                        rtnVal.RevenueNominal = zynknominalCode;
                        break;
                    case NominalUsageTypeEnum.Purchases:
                        rtnVal.AccruedReceiptsNominal = zynknominalCode;
                        break;
                    case NominalUsageTypeEnum.Issues:
                        rtnVal.IssuesNominal = zynknominalCode;
                        break;
                }
                // Recorded for every nominal link, including those whose usage type matched no
                // case.
                UpdateWorkingOpLock(stockItemNominal.OpLock);
            }

        }

        /// <summary>
        /// Builds one Location per warehouse link when ExportLocations is set. Each Location holds
        /// its bins, and each bin holds its batches when ExportTracableItems is set. It records the
        /// OpLock of every warehouse, warehouse link, bin, traceable bin item and batch attribute
        /// it visits.
        /// </summary>
        private void GetLocations(Sage.Accounting.Stock.StockItem item, Objects.Product rtnVal)
        {
            if (ExportLocations)
            {
                // Walks every warehouse the item is linked to.
                foreach (WarehouseItem warehouseItem in item.Warehouses)
                {
                    // QtyOnOrder is read from the warehouse link itself, while QtyAllocated and
                    // QtyInStock come from its Holding.
                    var connectLocation = new Objects.Location
                    {
                        Name = warehouseItem.Warehouse.Name,
                        AllowSalesTrading = warehouseItem.Warehouse.UseForSalesTrading,
                        QtyAllocated = (double)warehouseItem.Holding.QuantityAllocated,
                        QtyInStock = (double)warehouseItem.Holding.QuantityInStock,
                        QtyOnOrder = (double)warehouseItem.QuantityOnPOPOrder,
                        MinimumLevel = warehouseItem.MinimumLevel,
                        MaximumLevel = warehouseItem.MaximumLevel,
                        ReorderLevel = warehouseItem.ReorderLevel,
                    };

                    // Reuses the BOM record that ProcessRecord loaded, limiting the build
                    // calculation to this one warehouse by passing a single-name array.
                    if ((ExportMaximumBuildQty) && _bomRecord != null)
                    {
                        connectLocation.MaximumBuildQty = StockHelper.GetMaximumBuildQtyFromMaximumBuildCoordinator(
                          StockHelper.GetMaximumBuild(_bomRecord, new string[] { warehouseItem.Warehouse.Name }));
                    }

                    // Bins
                    foreach (BinItem binItem in warehouseItem.Bins)
                    {
                        // Stock and allocated quantities come from the bin's Holding.
                        var connectBin = new Bin
                        {
                            Name = binItem.BinName,
                            QtyInStock = (double)binItem.Holding.QuantityInStock,
                            QtyAllocated = (double)binItem.Holding.QuantityAllocated,
                            AllocationPriority = binItem.AllocationPriority,
                            AllocationPriorityText = binItem.AllocationPriorityText
                        };

                        // Batches
                        if (ExportTracableItems)
                        foreach (TraceableBinItem traceableBinItem in binItem.TraceableBinItems)
                        {
                            // Only a Batch traceable type maps to Batch. Every other traceable
                            // type is exported as Serial.
                            var connectBatch = new Objects.Batch
                            {
                                IdentificationNo = traceableBinItem.TraceableItem.IdentificationNo,
                                QuantityAllocated = traceableBinItem.AllocatedQuantity,
                                QuantityDespatched = traceableBinItem.GoodsOutQuantity,
                                Type = traceableBinItem.TraceableItem.TraceableType == Sage.Accounting.Stock.TraceableTypeEnum.Batch ? Objects.TraceableTypeEnum.Batch : Objects.TraceableTypeEnum.Serial
                            };

                            // Batch attributes
                            foreach (STKTraceItemBatchAttribute attribute in traceableBinItem.TraceableItem.STKTraceItemBatchAttributes)
                            {
                                // Each batch attribute becomes a name and value pair taken from
                                // the attribute's Title and Value.
                                var connectAttribute = new Objects.Attribute
                                {
                                    Name = attribute.Title,
                                    Value = attribute.Value
                                };
                                connectBatch.Attributes.Add(connectAttribute);
                                UpdateWorkingOpLock(attribute.OpLock);
                            }
                            //Adding batch class to batches collection

                            connectBin.Batches.BatchCollection.Add(connectBatch);
                            // Recorded after the batch has been added to its bin.
                            UpdateWorkingOpLock(traceableBinItem.OpLock);
                        }
                        // The bin is added to the location only after all its batches are filled
                        // in.
                        connectLocation.Bins.Add(connectBin);
                        UpdateWorkingOpLock(binItem.OpLock);
                    }

                    // Both the Warehouse OpLock and the WarehouseItem OpLock are recorded,
                    // matching the two joins in GetModifiedFilters.
                    rtnVal.Locations.Add(connectLocation);
                    UpdateWorkingOpLock(warehouseItem.Warehouse.OpLock);
                    UpdateWorkingOpLock(warehouseItem.OpLock);
                }
            }
        }

        /// <summary>
        /// Adds one name and value pair per search-category link. It records the OpLocks of the
        /// link, its category and its value, which are the three tables joined for search
        /// categories in GetModifiedFilters.
        /// </summary>
        private void GetSearchCategories(Sage.Accounting.Stock.StockItem item, Objects.Product rtnVal)
        {
            if (ExportSearchCategories)
            {
                foreach (StockItemSearchCatVal searchCat in item.StockItemSearchCatVals)
                {
                    rtnVal.SearchCategories.Add(new SearchCategory
                    {
                        Name = searchCat.SearchCategory.Name,
                        Value = searchCat.ValueName
                    });
                    UpdateWorkingOpLock(searchCat.OpLock);
                    UpdateWorkingOpLock(searchCat.SearchCategory.OpLock);
                    UpdateWorkingOpLock(searchCat.SearchValue.OpLock);
                }
            }
        }

        /// <summary>
        /// Passes analysis-code slots 1 to 20 to GeneralHelper.AddAnalysisCode together with the
        /// cached name map. The slot number is the key used to find each code's display name.
        /// </summary>
        private AnalysisCodeCollection GetAnalysisCodes(Sage.Accounting.Stock.StockItem item)
        {
            var analysisCodes = new AnalysisCodeCollection();

            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 1, item.AnalysisCode1);
            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 2, item.AnalysisCode2);
            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 3, item.AnalysisCode3);
            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 4, item.AnalysisCode4);
            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 5, item.AnalysisCode5);
            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 6, item.AnalysisCode6);
            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 7, item.AnalysisCode7);
            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 8, item.AnalysisCode8);
            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 9, item.AnalysisCode9);
            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 10, item.AnalysisCode10);
            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 11, item.AnalysisCode11);
            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 12, item.AnalysisCode12);
            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 13, item.AnalysisCode13);
            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 14, item.AnalysisCode14);
            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 15, item.AnalysisCode15);
            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 16, item.AnalysisCode16);
            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 17, item.AnalysisCode17);
            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 18, item.AnalysisCode18);
            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 19, item.AnalysisCode19);
            GeneralHelper.AddAnalysisCode(analysisCodes, _analysisCodeNames, 20, item.AnalysisCode20);

            return analysisCodes;
        }

        /// <summary>
        /// One UnitOfMeasure per item unit, with Quantity set from MultipleOfStockUnit. For
        /// example, a unit worth 12 stock units gives Quantity 12.0.
        /// </summary>
        private void GetUnitsOfSale(Sage.Accounting.Stock.StockItem item, Objects.Product rtnVal)
        {
            if (ExportUnitsOfSale)
            {
                foreach (StockItemUnit stockItemUnit in item.Units)
                {
                    rtnVal.UnitsOfMeasure.Add(new UnitOfMeasure
                    {
                        Name = stockItemUnit.UnitName,
                        Quantity = (double)stockItemUnit.MultipleOfStockUnit
                    });
                    UpdateWorkingOpLock(stockItemUnit.OpLock);
                }
            }
        }

        /// <summary>
        /// Fetches the BOM records for the item's code. For each record, it exports only the
        /// component lines of its default build package. Each line's UniqueId is its
        /// BomComponentLineID.
        /// </summary>
        private void GetBOMs(Sage.Accounting.Stock.StockItem item, Objects.Product rtnVal)
        {
            if (ExportBOMs)
            {
                var bomRecords = BomRecordCollectionFactory.Factory.Fetch(item.Code);
                foreach (BomRecord record in bomRecords)
                {
                    foreach (BomComponentLine component in record.BuildPackageSelector.DefaultBuildPackage.BomComponentLineCollection)
                    {
                        var code = component.StockCode.ToString();
                        rtnVal.ProductBoms.Add(new ProductBom
                        {
                            UniqueId = component.BomComponentLineID.ToString(),
                            Sku = component.StockCode,
                            Quantity = (double)component.Quantity,
                            SequenceNumber = (double)component.SequenceNumber,
                            UnitOfMeasure = component.UnitOfMeasure
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Returns the text of the enum field's first DescriptionAttribute, or the enum name when
        /// there is none. For example, a member declared as Foo with [Description("Foo Bar")] gives
        /// "Foo Bar", while an undecorated member gives "Foo".
        /// </summary>
        private string GetDescription(System.Enum value)
        {
            var description = value.ToString();
            var descriptionAttribute = (DescriptionAttribute[])value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
            if ((descriptionAttribute != null) && (descriptionAttribute.Length > 0))
            {
                description = descriptionAttribute[0].Description;
            }
            return description;
        }

        /// <summary>
        /// Price from the band named by StandardPrice, falling back to the standard band.
        /// </summary>
        private double GetStandardPrice(Sage.Accounting.Stock.StockItem item)
        {
            return GetPrice(item, GetStandardPriceBand());
        }

        /// <summary>
        /// Price from the band named by RRPPrice, with no fallback band.
        /// </summary>
        private double GetRRPPrice(Sage.Accounting.Stock.StockItem item)
        {
            return GetPrice(item, GetRRPPriceBand());
        }

        /// <summary>
        /// useStandard is left at its default of true, so an empty or unmatched StandardPrice name
        /// resolves to the standard price band.
        /// </summary>
        private DbKey GetStandardPriceBand()
        {
            return GetPriceBand(ref m_StandardPriceBand, (string)StandardPrice);

        }

        /// <summary>
        /// Passes false, so an empty or unmatched RRPPrice name leaves the key null and the band is
        /// searched again on each call.
        /// </summary>
        private DbKey GetRRPPriceBand()
        {
            return GetPriceBand(ref m_RRPPriceBand, (string)RRPPrice, false);
        }

        /// <summary>
        /// Resolves a band name to a key once and caches it in the field passed by ref. Once the
        /// field is non-null, no further queries are made. For example, with name "Trade" and a
        /// matching band, the first call stores that band's key and later calls return it directly.
        /// When nothing matches and useStandard is true, the standard band's key is cached instead.
        /// </summary>
        private DbKey GetPriceBand(ref DbKey dbKey, string name, bool useStandard = true)
        {
            if (dbKey == null)
            {
                PriceBand priceBand = null;

                if (!string.IsNullOrEmpty(name))
                {
                    // The collection is disposed after its first match has been taken. If several
                    // bands share the name, only the first is used.
                    using (var priceBands = new PriceBands())
                    {
                        var pQuery = new Sage.ObjectStore.Query();
                        pQuery.Filters.Add(new Sage.ObjectStore.Filter("Name", name));
                        priceBands.Find(pQuery);
                        priceBand = priceBands.First;
                    }
                }


                // The fallback is used both when the name is empty and when the search finds no
                // band.
                if ((priceBand == null) && (useStandard))
                {
                    priceBand = PriceBands.ReturnStandardBand();
                }

                if (priceBand != null)
                {
                    dbKey = priceBand.PriceBand;
                }
            }

            return dbKey;
        }

        /// <summary>
        /// Filters the item's price rows down to the given band key and returns the first row's
        /// Price as a double. For example, if the item has a row priced 12.50 in that band, the
        /// result is 12.5. With no matching row, the result is 0.0.
        /// </summary>
        private double GetPrice(Sage.Accounting.Stock.StockItem item, DbKey priceBand)
        {
            double price = 0.0;

            var stockItemPriceColelction = GeneralHelper.ApplyFilters(() => new StockItemPrices(), item.StockItemPrices, new List<Filter>
            {
                new Filter("PriceBandDbKey", priceBand)
            });
            if (stockItemPriceColelction.First != null)
            {
                price = (double)stockItemPriceColelction.First.Price;
            }

            stockItemPriceColelction = null;

            return price;
        }

        /// <summary>
        /// One ProductSupplier per supplier link. Any list-price date equal to DateTime.MinValue is
        /// exported as null instead of year 1. The lead-time unit and pricing source are cast
        /// straight across to the export enums.
        /// </summary>
        private void GetSuppliers(Sage.Accounting.Stock.StockItem item, Objects.Product rtnVal)
        {
            if (ExportSuppliers)
            {
                foreach (Sage.Accounting.Stock.StockItemSupplier parentSupplier in item.Suppliers)
                {
                    var connectProductSupplier = new ProductSupplier
                    {
                        AccountReference = parentSupplier.Supplier.Reference,
                        DateListPriceChanged = parentSupplier.DateListPriceChanged == DateTime.MinValue ? null : (DateTime?)parentSupplier.DateListPriceChanged,
                        LeadTime = parentSupplier.LeadTime,
                        LeadTimeUnit = (TimeUnitEnum)parentSupplier.LeadTimeUnit,
                        ListPrice = parentSupplier.ListPrice,
                        ListPriceExpiryDate = parentSupplier.ListPriceExpiryDate == DateTime.MinValue ? null : (DateTime?)parentSupplier.ListPriceExpiryDate,
                        MinimumOrderQuantity = parentSupplier.MinimumOrderQuantity,
                        PostCode = parentSupplier.Supplier.MainAddress.PostCode,
                        Preferred = parentSupplier.Preferred,
                        PricingSource = (PricingSourceEnum)parentSupplier.PricingSource,
                        ShortName = parentSupplier.Supplier.ShortName,
                        SupplierStockCode = parentSupplier.SupplierStockCode,
                        UsualOrderQuantity = parentSupplier.UsualOrderQuantity
                    };

                    // The supplier's external Id comes from its account reference and the parent
                    // task Id, in the same way the product Id comes from its Sku.
                    connectProductSupplier.Id = Quaberia.Core.RunTime.Truth.GetExternalId(new Supplier(), connectProductSupplier.AccountReference, Parent.Id);
                    rtnVal.ProductSuppliers.Add(connectProductSupplier);

                    UpdateWorkingOpLock(parentSupplier.OpLock);
                }
            }
        }

        /// <summary>
        /// Logs an error naming the record's Sku. It does not rethrow the exception.
        /// </summary>
        protected override void CustomProcessSerializeError(Objects.Product record, Exception exception)
        {
            var error = string.Format("Stock record with code {0} could not be exported because it contains an invalid character", record.Sku);
            Parent.Log.Error(error);
        }
    }
}
