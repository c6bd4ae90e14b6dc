/*
 * Exports stock levels as Inventory records. Each record holds its warehouses as Location objects,
 * each location holds its bins, and, when ExportTraceable is set, each bin holds its traceable
 * batches. Configure builds a single query that joins StockItem, WarehouseItem, Warehouse and
 * BinItem, plus left joins to the traceable tables when needed. The query is ordered by item code,
 * warehouse name and bin name, so all rows for one item, warehouse and bin arrive together.
 * ProcessRow walks this flat result, compares each row's code, warehouse name and bin name with
 * the previous row's to decide which levels to start afresh, and serializes an item's record when
 * the next item's first row arrives. The last* and current* fields carry that state from one call
 * to the next.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using WeltaFen.Objects;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Database.SqlBuilder;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Database.SqlBuilder.Objects;

namespace WeltaFen.Sage200V10
{
    [Serializable]
    [HelpLink("sage-200/export-stock-inventory.html")]
    public class ExportStockInventory : BaseExportTask<Inventory>
    {
        #region Properties

        /// <summary>
        /// Read both by Configure, to shape the query, and by ProcessRow, to decide whether to read
        /// the traceable columns.
        /// </summary>
        [Category("Export Settings"), DisplayName("Export Traceable"), Description("Set to true to export detailed inventory information for traceable items.")]
        public bool ExportTraceable { get; set; }

        /// <summary>
        /// Only has an effect when ExportTraceable is true. When set, batches are kept whatever
        /// their free quantity.
        /// </summary>
        [Category("Export Settings"), DisplayName("Export All Traceable"), Description("By default only traceable items with available quantities will be exported.")]
        public bool ExportAllTraceable { get; set; }

        [Category("Export Settings")]
        [DisplayName("Use Sales Trading Warehouse")]
        [Description("Use Warehouses Marked For Trading Sales.")]
        public bool UseSalesTradingWarehouse { get; set; }

        #endregion

        #region Private Variables

        /// <summary>
        /// These fields hold the grouping state between ProcessRow calls. [NonSerialized] keeps
        /// them out of the serialized task, so a deserialized task starts with them at their
        /// default null.
        /// </summary>
        [NonSerialized]
        private string currentSkuCode = null;
        [NonSerialized]
        private string lastSkuCode = null;

        [NonSerialized]
        private Location currentLocation = null;
        [NonSerialized]
        private string currentLocationName = null;
        [NonSerialized]
        private string lastLocationName = null;

        [NonSerialized]
        private Bin currentBin = null;
        [NonSerialized]
        private string currentBinName = null;
        [NonSerialized]
        private string lastBinName = null;

        /// <summary>
        /// Reassigned on every traceable row and never compared across rows.
        /// </summary>
        [NonSerialized]
        private string currentBatchNo = null;

        #endregion

        #region Overrides

        public ExportStockInventory()
            : base("Inventories", "stock_inventory")
        {
            Name = "Export Stock Inventory";
            ExportAll = false;
            ExportTraceable = false;
            ExportAllTraceable = false;
        }

        protected override void Configure()
        {
            // One clause compares the StockItem OpLock and one compares the WarehouseItem OpLock,
            // each against the same stored ExportSettings.OpLockQueryValue.
            _modifiedWhere = new System.Collections.Generic.List<WhereClause>()
            {
                new WhereClause()
                {
                    Where =
                    {
                        new Where() { FieldName = "CONVERT(bigint, [StockItem].[OpLock])", Comparison = ComparisonEnum.GreaterThan, LiteralValue = true, Value = ExportSettings.OpLockQueryValue }
                    }
                },
                new WhereClause()
                {
                    Where =
                    {
                        new Where() { FieldName = "CONVERT(bigint, [WarehouseItem].[OpLock])", Comparison = ComparisonEnum.GreaterThan, LiteralValue = true, Value = ExportSettings.OpLockQueryValue }
                    }
                }
            };
            // As with the OpLock clauses, one creation-time clause covers StockItem and one covers
            // WarehouseItem, both compared with ExportSettings.DateTimeCreated.
            _newWhere = new System.Collections.Generic.List<WhereClause>()
            {
                new WhereClause()
                {
                    Where =
                    {
                        new Where() { FieldName = " [StockItem].[DateTimeCreated]", Comparison = ComparisonEnum.GreaterOrEquals, LiteralValue = false, Value = ExportSettings.DateTimeCreated }
                    }
                },
                new WhereClause()
                {
                    Where =
                    {
                        new Where() { FieldName = " [WarehouseItem].[DateTimeCreated]", Comparison = ComparisonEnum.GreaterOrEquals, LiteralValue = false, Value = ExportSettings.DateTimeCreated }
                    }
                }
            };

            _selectQuery = new SelectQuery();
            //StockItem columns
            _selectQuery.Columns.Add("[StockItem].[Code]");
            _selectQuery.Columns.Add("[StockItem].[Barcode]");
            _selectQuery.Columns.Add("[StockItem].[ItemID]");
            // The OpLock and creation-time columns are aliased with a table prefix because
            // StockItem and WarehouseItem share these column names. ProcessRow reads them by these
            // aliases.
            _selectQuery.Columns.Add("CONVERT(bigint, [StockItem].[OpLock]) AS [StockOpLock]");
            _selectQuery.Columns.Add("[StockItem].[DateTimeCreated] AS [StockDateTimeCreated]");
            //Location (Warehouse) columns
            _selectQuery.Columns.Add("[Warehouse].[Name]");
            _selectQuery.Columns.Add("[Warehouse].[UseForSalesTrading]");
            _selectQuery.Columns.Add("[Warehouse].[WarehouseID]");
            // Warehouse stock is the confirmed plus the unconfirmed quantity. The allocated
            // quantity sums the BOM, SOP and stock allocations, so 2 + 5 + 1 gives 8.
            _selectQuery.Columns.Add("([WarehouseItem].[ConfirmedQtyInStock] + [WarehouseItem].[UnconfirmedQtyInStock]) AS [WarehouseQtyInStock]");
            _selectQuery.Columns.Add("([WarehouseItem].[QuantityOnPOPOrder]) AS [WarehouseQtyOnOrder]");
            _selectQuery.Columns.Add("([WarehouseItem].[QuantityAllocatedBOM] + [WarehouseItem].[QuantityAllocatedSOP] + [WarehouseItem].[QuantityAllocatedStock]) AS [WarehouseQtyAllocated]");
            _selectQuery.Columns.Add("CONVERT(bigint, [WarehouseItem].[OpLock]) AS [WarehouseOpLock]");
            _selectQuery.Columns.Add("[WarehouseItem].[DateTimeCreated] AS [WarehouseDateTimeCreated]");
            //BinItem columns
            _selectQuery.Columns.Add("[BinItem].[BinName]");
            _selectQuery.Columns.Add("[BinItem].[BinItemID]");
            _selectQuery.Columns.Add("([BinItem].[ConfirmedQtyInStock] + [BinItem].[UnconfirmedQtyInStock]) AS [BinQtyInStock]");
            _selectQuery.Columns.Add("([BinItem].[QuantityAllocatedBOM] + [BinItem].[QuantityAllocatedSOP] + [BinItem].[QuantityAllocatedStock]) AS [BinQtyAllocated]");
            //TraceableItem columns if required
            if (ExportTraceable)
            {
                _selectQuery.Columns.Add("[TraceableItem].[TraceableTypeID] AS [Type]");
                _selectQuery.Columns.Add("[TraceableItem].[TraceableItemID]");
                _selectQuery.Columns.Add("[TraceableItem].[IdentificationNo]");
                // A batch's stock in a bin is goods in less goods out, so 50 in and 12 out gives
                // 38.
                _selectQuery.Columns.Add("([TraceableBinItem].[GoodsInQuantity] - [TraceableBinItem].[GoodsOutQuantity]) AS [TraceableQtyInStock]");
                _selectQuery.Columns.Add("[TraceableBinItem].[AllocatedQuantity] AS [TraceableQtyAllocated]");
                _selectQuery.Columns.Add("[TraceableBinItem].[QuantityReserved] AS [TraceableQtyReserved]");
                _selectQuery.Columns.Add("[TraceableBinItem].[GoodsOutQuantity] AS [TraceableQtyDespatched]");
                _selectQuery.Columns.Add("[TraceableBinItem].[TraceableBinItemID]");
            }

            _selectQuery.Tables.Add("[StockItem]");

            // These inner joins drop items that have no warehouse item, and warehouse items that
            // have no bin item.
            _selectQuery.Joins.Add(new Join() { JoinType = JoinTypeEnum.InnerJoin, ToTable = "[WarehouseItem]", ToColumn = "[ItemID]", Comparison = ComparisonEnum.Equals, FromTable = "[StockItem]", FromColumn = "[ItemID]" });
            _selectQuery.Joins.Add(new Join() { JoinType = JoinTypeEnum.InnerJoin, ToTable = "[Warehouse]", ToColumn = "[WarehouseID]", Comparison = ComparisonEnum.Equals, FromTable = "[WarehouseItem]", FromColumn = "[WarehouseID]" });
            _selectQuery.Joins.Add(new Join() { JoinType = JoinTypeEnum.InnerJoin, ToTable = "[BinItem]", ToColumn = "[WarehouseItemID]", Comparison = ComparisonEnum.Equals, FromTable = "[WarehouseItem]", FromColumn = "[WarehouseItemID]" });

            if (ExportTraceable)
            {

                // Left joins keep bins that have no traceable records; the rows for such bins
                // carry null traceable columns.
                _selectQuery.Joins.Add(new Join() { JoinType = JoinTypeEnum.LeftJoin, ToTable = "[TraceableBinItem]", ToColumn = "[BinItemID]", Comparison = ComparisonEnum.Equals, FromTable = "[BinItem]", FromColumn = "[BinItemID]" });
                _selectQuery.Joins.Add(new Join() { JoinType = JoinTypeEnum.LeftJoin, ToTable = "[TraceableItem]", ToColumn = "[TraceableItemID]", Comparison = ComparisonEnum.Equals, FromTable = "[TraceableBinItem]", FromColumn = "[TraceableItemID]" });

                RegisterConnectObjectCustomFieldTables<Batch>("TraceableItem", "TraceableBinItem");
            }

            // This ordering is what lets ProcessRow group rows by comparing each one with the
            // previous row. Without it, the same item, warehouse or bin could arrive in separate
            // runs and be built more than once.
            _selectQuery.OrderBy.Add(new OrderBy() { FieldName = "[StockItem].[Code]" });
            _selectQuery.OrderBy.Add(new OrderBy() { FieldName = "[Warehouse].[Name]" });
            _selectQuery.OrderBy.Add(new OrderBy() { FieldName = "[BinItem].[BinName]" });

            RegisterConnectObjectCustomFieldTables<Bin>("BinItem");
            RegisterConnectObjectCustomFieldTables<Location>("Warehouse", "WarehouseItem");
            RegisterConnectObjectCustomFieldTables<Inventory>("StockItem");
        }

        protected override void ProcessRow(SqlDataReader row)
        {
            // The larger of the two OpLocks is passed on, so a stock OpLock of 500 and a warehouse
            // OpLock of 720 passes 720.
            UpdateWorkingOpLock(Math.Max(row.GetLong("StockOpLock"), row.GetLong("WarehouseOpLock")));
            DateTime StockDateTimeCreated = row.GetDateTime("StockDateTimeCreated");
            DateTime WarehouseDateTimeCreated = row.GetDateTime("WarehouseDateTimeCreated");
            // The later of the two creation times is passed on in the same way.
            UpdateWorkingDateTimeCreated(StockDateTimeCreated > WarehouseDateTimeCreated ? StockDateTimeCreated : WarehouseDateTimeCreated);

            currentSkuCode = row.GetString("Code");
            currentLocationName = row.GetString("Name");
            currentBinName = row.GetString("BinName");

            #region Product

            // When _record is null this is the first row, and short-circuiting skips lastSkuCode,
            // which is still null at that point.
            if (_record == null || !lastSkuCode.Equals(currentSkuCode))
            {
                if (_record != null)
                {
                    SerializeCurrentRecord();
                    // Clearing the location and bin forces both to be rebuilt for the new item,
                    // even if its first warehouse and bin share names with the previous item's
                    // last ones.
                    currentLocation = null;
                    currentBin = null;
                }

                _record = new Inventory();
                _record.UniqueId = row.GetString("ItemID");
                _record.Sku = currentSkuCode;
                _record.Barcode = row.GetString("Barcode");

                _record.CustomFields = GetCustomFieldCollectionForConnectObject(_record);
            }

            #endregion

            #region Location

            // Rows (A, W1, B1), (A, W1, B2), (A, W2, B1), (B, W1, B1) build item A with W1 holding
            // B1 and B2, and W2 holding B1. The fourth row then serializes A and starts B with a
            // fresh W1 and B1.
            if (currentLocation == null || !lastLocationName.Equals(currentLocationName))
            {
                // Clearing the bin makes the next block create a bin under the new location, even
                // when its name matches the previous location's last bin.
                currentBin = null;

                currentLocation = new Location();
                currentLocation.UniqueId = row.GetString("WarehouseID");
                currentLocation.Name = currentLocationName;
                currentLocation.AllowSalesTrading = row.GetBool("UseForSalesTrading");
                // Warehouse quantities come from the first row of each location group; later rows
                // in that group do not update them.
                currentLocation.QtyAllocated = row.GetDouble("WarehouseQtyAllocated");
                currentLocation.QtyInStock = row.GetDouble("WarehouseQtyInStock");
                currentLocation.QtyOnOrder = row.GetDouble("WarehouseQtyOnOrder");

                currentLocation.CustomFields = GetCustomFieldCollectionForConnectObject(currentLocation);

                _record.Locations.Add(currentLocation);
            }

            #endregion

            #region Bin

            // With traceable export, one bin yields a row for each traceable bin item. Because the
            // bin name matches, those rows reuse the existing bin and only add batches to it.
            if (currentBin == null || !lastBinName.Equals(currentBinName))
            {
                currentBin = new Bin();
                currentBin.UniqueId = row.GetString("BinItemID");
                currentBin.Name = currentBinName;
                currentBin.QtyAllocated = row.GetDouble("BinQtyAllocated");
                currentBin.QtyInStock = row.GetDouble("BinQtyInStock");

                currentBin.CustomFields = GetCustomFieldCollectionForConnectObject(currentBin);

                currentLocation.Bins.Add(currentBin);
            }

            #endregion

            #region Batch
            if (ExportTraceable)
            {
                currentBatchNo = row.GetString("IdentificationNo");
                var QtyInStock = row.GetDecimal("TraceableQtyInStock");
                var QtyAllocated = row.GetDecimal("TraceableQtyAllocated");
                var QtyReserved = row.GetDecimal("TraceableQtyReserved");

                // A batch is kept only if it has a non-empty identification number and, unless
                // ExportAllTraceable is set, free stock, meaning stock greater than allocated plus
                // reserved. With 6 allocated and 4 reserved, a stock of 10 is skipped and a stock
                // of 11 is kept.
                if (!string.IsNullOrEmpty(currentBatchNo) && ((ExportAllTraceable) || QtyInStock > (QtyAllocated + QtyReserved)))
                {
                    var batch = new Batch();
                    batch.UniqueId = row.GetString("TraceableItemID");
                    batch.IdentificationNo = currentBatchNo;
                    batch.Quantity = row.GetDecimal("TraceableQtyInStock");
                    batch.QuantityAllocated = row.GetDecimal("TraceableQtyAllocated");
                    batch.QuantityDespatched = row.GetDecimal("TraceableQtyDespatched");
                    // TraceableTypeID is cast directly to TraceableTypeEnum, so the enum's numeric
                    // values must match the stored IDs.
                    batch.Type = (TraceableTypeEnum)row.GetInt("Type");
                    batch.CustomFields = GetCustomFieldCollectionForConnectObject(batch);

                    currentBin.Batches.BatchCollection.Add(batch);
                }
            }
            #endregion            

            // These are updated after every row, including rows that add nothing, so the next call
            // compares against this row.
            lastSkuCode = currentSkuCode;
            lastLocationName = currentLocationName;
            lastBinName = currentBinName;
        }

        protected override void CustomProcessSerializeError(Exception exception)
        {
            // Logs only when both a log and a current record exist, naming the item by its Sku.
            // The exception's own text is not logged.
            if (_log != null && _record != null)
            {
                string Message = String.Format("Stock inventory for product with code {0} could not be exported because it contains an invalid character", _record.Sku);
                _log.Error(Message);
            }
        }

        #endregion
    }
}
