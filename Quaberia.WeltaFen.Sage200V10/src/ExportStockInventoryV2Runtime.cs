using System;
using System.Collections.Generic;
using Sage.Accounting.Stock;
using Sage.Common.Data;
using Sage.ObjectStore;
using WeltaFen.Objects;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Database.SqlBuilder.Objects;
using Join = Sage.ObjectStore.Join;

namespace WeltaFen.Sage200V10
{
    /// <summary>
    /// Exports stock items with their stock levels by warehouse and bin under the "Inventories"
    /// element, picking up new items (or new warehouse links) by creation date and changed ones by
    /// OpLock.
    /// </summary>
    public class ExportStockInventoryV2Runtime : BaseSdkExportTaskRuntime<StockItem, Inventory>
    {
        protected override void Initialise()
        {
            RegisterConnectObjectCustomFieldTables<Bin>("BinItem");
            RegisterConnectObjectCustomFieldTables<Location>("Warehouse", "WarehouseItem");
            RegisterConnectObjectCustomFieldTables<Inventory>("StockItem");
        }

        internal override PersistentObjectCollection GetCollection()
        {
            return new StockItems();
        }

        internal override string GetKeyFilterProperty()
        {
            return "Item";
        }

        /// <summary>
        /// The inner join leaves out stock items with no warehouse; a new warehouse link on an
        /// older item counts as new.
        /// </summary>
        internal override List<WhereClause> GetNewFilters(PersistentObjectCollection collection)
        {
            var join = new Join("StockItem", "WarehouseItem", "ItemID", "ItemID");
            join.Type = JoinType.InnerJoin;
            collection.Query.Joins.Add(join);

            var whereClause = new WhereClause();
            whereClause.Where.Add(new Where
            {
                FieldName = "StockItem.DateTimeCreated",
                Comparison = ComparisonEnum.GreaterOrEquals,
                LiteralValue = false,
                Value = ExportSettings.DateTimeCreated,
                SubClauses =
                {
                    new SubWhere
                    {
                        LogicOperator = LogicOperatorEnum.Or,
                        FieldName = "WarehouseItem.DateTimeCreated",
                        Comparison = ComparisonEnum.GreaterOrEquals,
                        LiteralValue = false,
                        Value = ExportSettings.DateTimeCreated
                    }
                }
            });

            return new List<WhereClause> { whereClause };
        }

        /// <summary>
        /// An item counts as changed when the item or any of its warehouse rows has an OpLock above
        /// the stored value.
        /// </summary>
        internal override List<WhereClause> GetModifiedFilters(PersistentObjectCollection collection)
        {
            var opLock = GetTaskOpLockValueForQuery();
            var join = new Join("StockItem", "WarehouseItem", "ItemID", "ItemID");
            join.Type = JoinType.InnerJoin;
            collection.Query.Joins.Add(join);

            var whereClause = new WhereClause();
            whereClause.Where.Add(new Where
            {
                FieldName = "StockItem.OpLock",
                Comparison = ComparisonEnum.GreaterThan,
                LiteralValue = true,
                Value = opLock,
                SubClauses =
                {
                    new SubWhere
                    {
                        LogicOperator = LogicOperatorEnum.Or,
                        FieldName = "WarehouseItem.OpLock",
                        Comparison = ComparisonEnum.GreaterThan,
                        LiteralValue = true,
                        Value = opLock
                    }
                }
            });

            return new List<WhereClause> { whereClause };
        }

        internal override string GetElementName()
        {
            return "Inventories";
        }

        internal override Inventory ProcessRecord(StockItem item)
        {
            var inventory = new Inventory
            {
                UniqueId = item.PrimaryKey.Value.ToString(),
                Sku = item.Code,
                Barcode = item.Barcode,
                Locations = GetLocations(item)
            };

            AddCustomFieldCollectionToConnectObject(item, inventory);

            UpdateWorkingOpLock(item.OpLock);
            UpdateWorkingCreatedDate(item.DateTimeCreated);

            return inventory;
        }

        /// <summary>
        /// One location a warehouse of the item, with the quantities of its holding and of each bin.
        /// </summary>
        private LocationCollection GetLocations(StockItem item)
        {
            var locations = new LocationCollection();

            foreach (WarehouseItem warehouseItem in item.Warehouses)
            {
                var warehouse = warehouseItem.Warehouse;

                var location = new Location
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

                AddCustomFieldCollectionToConnectObject(warehouseItem, location);

                foreach (BinItem bin in warehouseItem.Bins)
                {
                    location.Bins.Add(new Bin
                    {
                        UniqueId = bin.PrimaryKey.Value.ToString(),
                        Name = bin.BinName,
                        QtyInStock = (double)bin.Holding.QuantityInStock,
                        QtyAllocated = (double)bin.Holding.QuantityAllocated,
                        AllocationPriority = bin.AllocationPriority,
                        AllocationPriorityText = bin.AllocationPriorityText
                    });
                }

                locations.Add(location);

                UpdateWorkingOpLock(warehouseItem.OpLock);
                UpdateWorkingCreatedDate(warehouseItem.DateTimeCreated);
            }

            return locations;
        }

        protected override void CustomProcessSerializeError(Inventory record, Exception exception)
        {
            Parent.Log.Error($"Stock inventory for product with code {record.Sku} could not be exported because it contains an invalid character");
        }
    }
}
