/*
 * Exports Sage stock items as Inventory records, each holding one Location per warehouse item and
 * one Bin per bin item, with optional traceable batches and maximum build quantities for
 * bill-of-materials products. The new-record filter inner-joins StockItem to WarehouseItem and
 * matches on either table's created date; the modified filter matches on either table's OpLock
 * and, when ExportMaximumBuildQty is on, also on three bill-of-materials tables reached by left
 * joins. ProcessRecord stores the item's BOM record in _bomRecord before calling GetLocations,
 * which reads it for every warehouse. The OpLock and DateTimeCreated of each item and each of its
 * warehouse items go to UpdateWorkingOpLock and UpdateWorkingCreatedDate. The setting flags choose
 * which custom field tables Initialise registers and which parts of each record are filled.
 */
using WeltaFen.Objects;
using WeltaFen.Runtime;
using WeltaFen.Sage200V12.Helpers;
using WeltaFen.Sage200V10.Helpers;
using Quaberia.Core.Attributes;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Database.SqlBuilder.Objects;

using Sage.Accounting;
using Sage.Accounting.Stock;
using Sage.Common.Data;
using Sage.Manufacturing.BusinessObjects.BillOfMaterials;
using Sage.ObjectStore;

using System;
using System.Collections.Generic;
using Join = Sage.ObjectStore.Join;

namespace WeltaFen.Sage200V12
{
    [QuaberiaExport(OutputStreamType = typeof(Inventory))]
    public class ExportStockInventoryV2Runtime : BaseSdkExportTaskRuntime<StockItem, WeltaFen.Objects.Inventory>
    {
        //to save recreating the bom record, we set it on the first pass and on subsequent passes, dispose if needed and then set again
        private BomRecord _bomRecord;

        #region Settings

        /// <summary>
        /// When true, batch custom field tables are registered in Initialise and each bin gets
        /// Batch entries built from its traceable bin items.
        /// </summary>
        public bool ExportTraceable { get; set; }

        /// <summary>
        /// Only takes effect when ExportTraceable is true; it then includes every traceable bin
        /// item instead of only those with free stock.
        /// </summary>
        public bool ExportAllTraceable { get; set; }

        /// <summary>
        /// When true, the modified filter gains the bill-of-materials joins and OpLock conditions,
        /// and MaximumBuildQty is filled on the Inventory record and on each Location.
        /// </summary>
        public bool ExportMaximumBuildQty { get; set; }

        #endregion

        /// <summary>
        /// Table names come from the Sage type names; ExportTraceable is read here, so it must be
        /// set before Initialise runs or the Batch tables are not registered.
        /// </summary>
        protected override void Initialise()
        {
            RegisterConnectObjectCustomFieldTables<WeltaFen.Objects.Bin>
                (
                    typeof(BinItem).Name
                );

            RegisterConnectObjectCustomFieldTables<WeltaFen.Objects.Location>
                (
                    typeof(Warehouse).Name,
                    typeof(WarehouseItem).Name
                );

            RegisterConnectObjectCustomFieldTables<WeltaFen.Objects.Inventory>
                (
                    typeof(StockItem).Name
                );

            if (ExportTraceable)
            {
                RegisterConnectObjectCustomFieldTables<WeltaFen.Objects.Batch>
                (
                    typeof(TraceableItem).Name,
                    typeof(TraceableBinItem).Name
                );
            }
        }

        internal override PersistentObjectCollection GetCollection()
        {
            return new StockItems();
        }
        internal override string GetKeyFilterProperty()
        {
            return nameof(PersistentStockItem.Item);
        }

        #region SQL Builder

        internal override List<WhereClause> GetNewFilters(PersistentObjectCollection collection)
        {
            var whereClauses = new List<WhereClause>();
            // An inner join on ItemID, so items with no WarehouseItem row are left out, and the
            // join yields one row per matching warehouse item.
            var join = new Join(typeof(StockItem).Name, typeof(WarehouseItem).Name, nameof(PersistentStockItem.ItemID), nameof(PersistentStockItem.ItemID));
            join.Type = JoinType.InnerJoin;
            collection.Query.Joins.Add(join);
            var whereClause = new WhereClause();
            // The sub-clause is ORed with the main condition, so an older item qualifies when any
            // of its warehouse items was created on or after the configured date.
            whereClause.Where.Add(
                new Where
                {
                    FieldName = $"{typeof(StockItem).Name}.DateTimeCreated",
                    Comparison = ComparisonEnum.GreaterThanOrEqual,
                    LiteralValue = false,
                    Value = ExportSettings.DateTimeCreated,
                    SubClauses =
                    {
                        new SubWhere
                        {
                            LogicOperator = LogicOperatorEnum.OrOperator,
                            FieldName = $"{typeof(WarehouseItem).Name}.DateTimeCreated",
                            Comparison = ComparisonEnum.GreaterThanOrEqual,
                            LiteralValue = false,
                            Value = ExportSettings.DateTimeCreated
                        }
                    }
                }
            );
            whereClauses.Add(whereClause);
            return whereClauses;
        }

        internal override List<WhereClause> GetModifiedFilters(PersistentObjectCollection collection)
        {
            var whereClauses = new List<WhereClause>();
            // Read once so the main condition and every sub-clause compare against the same value.
            var opLock = GetTaskOpLockValueForQuery();
            var join = new Join(typeof(StockItem).Name, typeof(WarehouseItem).Name, nameof(PersistentStockItem.ItemID), nameof(PersistentStockItem.ItemID));
            join.Type = JoinType.InnerJoin;
            collection.Query.Joins.Add(join);
            var whereClause = new WhereClause();
            // Matches when the stock item or any joined warehouse item has an OpLock above the
            // stored task value.
            whereClause.Where.Add(
                new Where
                {
                    FieldName = $"{typeof(StockItem).Name}.{nameof(PersistentStockItem.OpLock)}",
                    Comparison = ComparisonEnum.GreaterThan,
                    LiteralValue = true,
                    Value = opLock,
                    SubClauses =
                    {
                        new SubWhere
                        {
                            LogicOperator = LogicOperatorEnum.OrOperator,
                            FieldName = $"{typeof(WarehouseItem).Name}.{nameof(PersistentWarehouseItem.OpLock)}",
                            Comparison = ComparisonEnum.GreaterThan,
                            LiteralValue = true,
                            Value = opLock
                        }
                    }
                }
            );
            whereClauses.Add(whereClause);
            // Left joins keep items with no bill of materials in the result; the chain runs
            // StockItem.Code to BomBuildProduct.StockCode, then to BomRecord and BomBuildPackage
            // on BomRecordID, then to BomComponentLine on BomBuildPackageID.
            if (ExportMaximumBuildQty)
            {
                var bomBuildProduct = new Join(typeof(StockItem).Name, typeof(BomBuildProduct).Name, nameof(PersistentStockItem.Code), nameof(BomBuildProduct.StockCode));
                bomBuildProduct.Type = JoinType.LeftJoin;
                collection.Query.Joins.Add(bomBuildProduct);
                var bomRecord = new Join(typeof(BomBuildProduct).Name, typeof(BomRecord).Name, nameof(BomRecord.BomRecordID), nameof(BomRecord.BomRecordID));
                bomRecord.Type = JoinType.LeftJoin;
                collection.Query.Joins.Add(bomRecord);
                var bomBuildPackage = new Join(typeof(BomRecord).Name, typeof(BomBuildPackage).Name, nameof(BomRecord.BomRecordID), nameof(BomRecord.BomRecordID));
                bomBuildPackage.Type = JoinType.LeftJoin;
                collection.Query.Joins.Add(bomBuildPackage);
                var bomLine = new Join(typeof(BomBuildPackage).Name, typeof(BomComponentLine).Name, nameof(BomBuildPackage.BomBuildPackageID), nameof(BomBuildPackage.BomBuildPackageID));
                bomLine.Type = JoinType.LeftJoin;
                collection.Query.Joins.Add(bomLine);
                // Added to the sub-clauses of Where[0] so each is ORed with the existing op lock
                // conditions; these field names are bracketed, unlike the unbracketed ones above.
                whereClause.Where[0].SubClauses.Add
                    (
                        new SubWhere
                        {
                            LogicOperator = LogicOperatorEnum.OrOperator,
                            FieldName = $"[{typeof(BomBuildProduct).Name}].[{nameof(BomBuildProduct.OpLock)}]",
                            Comparison = ComparisonEnum.GreaterThan,
                            LiteralValue = true,
                            Value = opLock
                        }
                    );
                whereClause.Where[0].SubClauses.Add
                    (
                        new SubWhere
                        {
                            LogicOperator = LogicOperatorEnum.OrOperator,
                            FieldName = $"[{typeof(BomRecord).Name}].[{nameof(BomRecord.OpLock)}]",
                            Comparison = ComparisonEnum.GreaterThan,
                            LiteralValue = true,
                            Value = opLock
                        }
                     );
                whereClause.Where[0].SubClauses.Add
                    (
                        new SubWhere
                        {
                            LogicOperator = LogicOperatorEnum.OrOperator,
                            FieldName = $"[{typeof(BomComponentLine).Name}].[{nameof(BomComponentLine.OpLock)}]",
                            Comparison = ComparisonEnum.GreaterThan,
                            LiteralValue = true,
                            Value = opLock
                        }
                     );
            }
            return whereClauses;
        }
        #endregion

        internal override string GetElementName()
        {
            return "Inventories";
        }

        internal override WeltaFen.Objects.Inventory ProcessRecord(StockItem item)
        {
            // The primary key text becomes UniqueId and the item Code becomes Sku.
            var stockReference = item.PrimaryKey.Value.ToString();

            var stockCode = item.Code;
            //Dispose and reset the BOM record
            if (_bomRecord != null)
            {
                _bomRecord.Dispose();
                _bomRecord = null;
            }

            // This must run before the object initializer below, because GetLocations reads
            // _bomRecord for each warehouse.
            var isBomProduct = StockHelper.IsBomProduct(item.Code, item.BOMItemType, out _bomRecord);

            var exportStock = new WeltaFen.Objects.Inventory
            {
                UniqueId = stockReference,
                Sku = stockCode,
                Barcode = item.Barcode,
                Locations = GetLocations(item),
            };

            // Both the setting and a true result from IsBomProduct are needed; the overall figure
            // takes no warehouse name, unlike the per-location one.
            if (ExportMaximumBuildQty && isBomProduct)
            {
                var maximumBuild = StockHelper.GetMaximumBuild(_bomRecord);
                exportStock.MaximumBuildQty = StockHelper.GetMaximumBuildQtyFromMaximumBuildCoordinator(maximumBuild);
            }

            //Add custom field collection
            AddCustomFieldCollectionToConnectObject(item, exportStock);

            //Update the working op lock
            UpdateWorkingOpLock(item.OpLock);

            UpdateWorkingCreatedDate(item.DateTimeCreated);

            return exportStock;
        }

        private LocationCollection GetLocations(StockItem item)
        {
            var locations = new LocationCollection();

            // Each warehouse item becomes one Location keyed by its warehouse's primary key.
            foreach (WarehouseItem warehouseItem in item.Warehouses)
            {
                var warehouse = warehouseItem.Warehouse;

                var connectLocation = new WeltaFen.Objects.Location
                {
                    UniqueId = warehouse.PrimaryKey.Value.ToString(),
                    Name = warehouse.Name,
                    MinimumLevel = warehouseItem.MinimumLevel,
                    MaximumLevel = warehouseItem.MaximumLevel,
                    ReorderLevel = warehouseItem.ReorderLevel,
                    QtyInStock = (double)warehouseItem.Holding.QuantityInStock,
                    QtyOnOrder = (double)warehouseItem.QuantityOnPOPOrder,
                    QtyAllocated = (double)warehouseItem.Holding.QuantityAllocated,
                    AllowSalesTrading = warehouse.UseForSalesTrading
                };

                // Checks _bomRecord for null rather than the IsBomProduct result, and passes the
                // warehouse name to get that warehouse's build quantity.
                if (ExportMaximumBuildQty && _bomRecord != null)
                {
                    var maximumBuild = StockHelper.GetMaximumBuild(_bomRecord, warehouse.Name);
                    connectLocation.MaximumBuildQty = StockHelper.GetMaximumBuildQtyFromMaximumBuildCoordinator(maximumBuild);
                }

                //Add custom field collection
                AddCustomFieldCollectionToConnectObject(warehouseItem, connectLocation);

                //Loop the bins
                foreach (BinItem bin in warehouseItem.Bins)
                {
                    var connectBin = new WeltaFen.Objects.Bin
                    {
                        UniqueId = bin.PrimaryKey.Value.ToString(),
                        Name = bin.BinName,
                        QtyInStock = (double)bin.Holding.QuantityInStock,
                        QtyAllocated = (double)bin.Holding.QuantityAllocated,
                        AllocationPriority = bin.AllocationPriority,
                        AllocationPriorityText = bin.AllocationPriorityText,
                    };

                    if (ExportTraceable)
                    {
                        foreach (TraceableBinItem item1 in bin.TraceableBinItems)
                        {
                            // On hand is goods in minus goods out: in 10 and out 3 gives 7, so
                            // with 4 allocated and 2 reserved, 7 > 6 and the batch is exported,
                            // while with 3 reserved, 7 > 7 fails and it is skipped.
                            var binOnHand = item1.GoodsInQuantity - item1.GoodsOutQuantity;
                            var allocated = item1.AllocatedQuantity;
                            var despatchedQuantity = item1.GoodsOutQuantity;
                            var reservedQuantity = item1.QuantityReserved;

                            //We only want the batch / lot where Qty in Stock > Qty allocated + reserved
                            if (ExportAllTraceable || binOnHand > (allocated + reservedQuantity))
                            {
                                var traceableItem = item1.TraceableItem;
                                var connectBatch = new WeltaFen.Objects.Batch
                                {
                                    UniqueId = traceableItem.PrimaryKey.Value.ToString(),
                                    IdentificationNo = traceableItem.IdentificationNo,
                                    Quantity = binOnHand,
                                    QuantityAllocated = allocated,
                                    QuantityDespatched = despatchedQuantity,
                                    Type = traceableItem.TraceableType == Sage.Accounting.Stock.TraceableTypeEnum.TraceableTypeBatch ? WeltaFen.Objects.TraceableTypeEnum.Batch : WeltaFen.Objects.TraceableTypeEnum.Serial
                                };
                                // Custom fields come from the traceable bin item, while UniqueId
                                // and IdentificationNo come from its parent traceable item.
                                AddCustomFieldCollectionToConnectObject(item1, connectBatch);
                                // Each batch attribute is copied across as a Title and Value pair.
                                foreach (STKTraceItemBatchAttribute attribute in traceableItem.STKTraceItemBatchAttributes)
                                {
                                    connectBatch.Attributes.Add(
                                        new WeltaFen.Objects.Attribute
                                        {
                                            Name = attribute.Title,
                                            Value = attribute.Value
                                        }
                                        );
                                }
                                connectBin.Batches.BatchCollection.Add(connectBatch);
                            }
                        }
                    }
                    // The bin is added whether or not any batches passed the check above.
                    connectLocation.Bins.Add(connectBin);
                }
                //Add combined wh to the collection
                locations.Add(connectLocation);

                //Update the working op lock
                UpdateWorkingOpLock(warehouseItem.OpLock);

                //Update the working created date
                UpdateWorkingCreatedDate(warehouseItem.DateTimeCreated);
            }

            return locations;
        }

        protected override void CustomProcessSerializeError(Inventory record, Exception exception)
        {
            // Only the Sku appears in the logged message; the exception passed in is not written
            // to the log.
            var errorMessage = $"Stock inventory for product with code {record.Sku} could not be exported because it contains an invalid character";
            Parent.Log.Error(errorMessage);
        }
    }
}
