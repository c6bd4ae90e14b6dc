/*
 * Exports Sage 50 inventory items over ODBC as Inventory objects and, when ExportType is Modified,
 * exports only items saved since the last successful run. RunSageInternal snapshots per-run state
 * before delegating to the base runtime; the BuildQuery, ProcessRow and ProcessBatch overrides
 * read that state. ProcessRow maps each LineItem row, fills in fields by item type and raises a
 * working watermark. ProcessBatch then adds on-hand and available quantities with extra queries
 * cut off at the run's snapshot time. The watermark moves into DateTimeCreated only after a
 * successful run.
 */
using System;
using Sage.Peachtree.API;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using System.Data.Odbc;
using Quaberia.ERP.Sage50USV2023_0.Objects;
using Quaberia.Core.Extensions;
using System.Linq;
using System.Collections.Generic;
using Quaberia.Database.SqlBuilder;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Database.SqlBuilder.Objects;
using ExportTypeEnum = Quaberia.Core.Objects.ExportTypeEnum;
using Company = Sage.Peachtree.API.Company;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    public class ExportInventoryV2Runtime : BaseOdbcExportRuntime<Objects.Inventory>
    {
        /// <summary>
        /// Watermark for incremental export: the latest LastSavedAt seen in the last successful
        /// run. BuildQuery filters on it, and RunSageInternal advances it.
        /// </summary>
        public DateTime DateTimeCreated { get; set; }

        /// <summary>
        /// Per-run copy of the watermark that ProcessRow raises row by row, so a failed run leaves
        /// DateTimeCreated unchanged.
        /// </summary>
        private DateTime WorkingDateTimeCreated;
        /// <summary>
        /// Timestamp taken once at the start of a run and used as the date cutoff in every quantity
        /// query, so all batches in one run count quantities as of the same moment.
        /// </summary>
        private string WorkingInventoryDate;
        /// <summary>
        /// Inventory custom field definitions loaded once per run and passed to GetCustomFields for
        /// each row, instead of being read from the company for every row.
        /// </summary>
        private CustomFieldDefinitionCollection CustomFields;
        /// <summary>
        /// When true, ProcessBatch adds the open quantities found by the qtyOnPO query to
        /// QtyAvailable; when false, that query is skipped.
        /// </summary>
        public bool IncludePOsInQtyAvailable { get; set; }

        /// <summary>
        /// Sets the working watermark, the quantity cutoff and the custom field definitions before
        /// calling the base run, because the overridden hooks read these fields during that call.
        /// </summary>
        protected override QuaberiaObject RunSageInternal<T>(T task, IProgress progress, ILog log, QuaberiaObject input)
        {
            WorkingDateTimeCreated = DateTimeCreated;
            WorkingInventoryDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            CustomFields = ((Company)this.Connection.Company).Defaults.Inventory.
                CustomFieldDefinitions;

            // The base run drives the query and row processing; WorkingDateTimeCreated may rise
            // during this call.
            QuaberiaObject rtnVal = base.RunSageInternal(task, progress, log, input);

            // The watermark is committed only on success, so after a failure the next Modified
            // export starts from the previous point and repeats the rows instead of skipping them.
            if (LastResult.Success())
            {
                DateTimeCreated = WorkingDateTimeCreated;
            }

            return rtnVal;
        }

        /// <summary>
        /// Builds the item query. Left joins keep items that have no vendor, account or employee;
        /// the joined columns are then null for those items.
        /// </summary>
        protected override SelectQuery BuildQuery()
        {
            SelectQuery sql = new SelectQuery();

            // Build a select statement.
            sql.Columns.Add("LineItem.GUID");
            // LineItem.GUID must stay the first column, because ProcessRow reads the key by
            // position as row[0].
            sql.Columns.Add("LineItem.ItemID");
            sql.Columns.Add("LineItem.ItemRecordNumber");
            sql.Columns.Add("LineItem.ItemDescription");
            sql.Columns.Add("LineItem.ItemIsInactive");
            sql.Columns.Add("LineItem.TaxFlag");
            sql.Columns.Add("LineItem.UPC_SKU");
            sql.Columns.Add("LineItem.ItemClass");
            sql.Columns.Add("LineItem.PartNumber");
            sql.Columns.Add("LineItem.Category");
            sql.Columns.Add("LineItem.Note");
            sql.Columns.Add("LineItem.PriceLevel1Amount");
            sql.Columns.Add("LineItem.CustomField1");
            sql.Columns.Add("LineItem.CustomField2");
            sql.Columns.Add("LineItem.CustomField3");
            sql.Columns.Add("LineItem.CustomField4");
            sql.Columns.Add("LineItem.CustomField5");
            sql.Columns.Add("LineItem.SalesDescription");
            sql.Columns.Add("LineItem.PurchaseDescription");
            sql.Columns.Add("LineItem.Location");
            sql.Columns.Add("LineItem.StockingUM");
            sql.Columns.Add("LineItem.HasCommission");
            sql.Columns.Add("LineItem.Weight");
            sql.Columns.Add("LineItem.CostMethod");
            sql.Columns.Add("LineItem.ReorderPoint");
            sql.Columns.Add("LineItem.OrderQty");
            sql.Columns.Add("LineItem.MasterItemID");
            sql.Columns.Add("LineItem.LastSavedAt");
            sql.Columns.Add("Vendors.VendorID");
            // Chart is joined three times under different aliases, so each GL account gets its own
            // column; the AS names here are the names ProcessRow reads.
            sql.Columns.Add("CogsAccount.AccountID AS CogsAccount");
            sql.Columns.Add("SalesAccount.AccountID AS SalesAccount");
            sql.Columns.Add("InventoryAccount.AccountID AS InventoryAccount");
            sql.Columns.Add("Employee.EmployeeID");
            sql.Tables.Add("LineItem");
            sql.Joins.Add(new Join
            {
                JoinType = JoinTypeEnum.LeftJoin,
                FromTable = "LineItem",
                FromColumn = "VendorRecordNumber",
                ToTable = "Vendors",
                ToColumn = "VendorRecordNumber"
            });
            sql.Joins.Add(new Join
            {
                JoinType = JoinTypeEnum.LeftJoin,
                FromTable = "LineItem",
                FromColumn = "COGSAcctRecordNumber",
                ToTable = "Chart",
                ToTableAlias = "CogsAccount",
                ToColumn = "GLAcntNumber"
            });
            sql.Joins.Add(new Join
            {
                JoinType = JoinTypeEnum.LeftJoin,
                FromTable = "LineItem",
                FromColumn = "SaleAcctRecordNumber",
                ToTable = "Chart",
                ToTableAlias = "SalesAccount",
                ToColumn = "GLAcntNumber"
            });
            sql.Joins.Add(new Join
            {
                JoinType = JoinTypeEnum.LeftJoin,
                FromTable = "LineItem",
                FromColumn = "InvAcctRecordNumber",
                ToTable = "Chart",
                ToTableAlias = "InventoryAccount",
                ToColumn = "GLAcntNumber"
            });
            sql.Joins.Add(new Join
            {
                JoinType = JoinTypeEnum.LeftJoin,
                FromTable = "LineItem",
                FromColumn = "EmpRecordNumber",
                ToTable = "Employee",
                ToColumn = "EmpRecordNumber"
            });

            // Any export type other than Modified gets no filter and returns every item.
            if (ExportType == ExportTypeEnum.Modified)
            {
                sql.WhereClause.Add(new WhereClause
                {
                    Where =
                    {
                        new Where
                        {
                            // The comparison is greater-or-equal, so an item saved exactly at the
                            // watermark time is exported again on the next run.
                            FieldName = "LineItem.LastSavedAt",
                            Comparison = ComparisonEnum.GreaterOrEquals,
                            LiteralValue = false,
                            Value = DateTimeCreated.ToString("yyyy-MM-dd HH:mm:ss")
                        }
                    }
                });
            }

            return sql;
        }

        protected override Inventory ProcessRow(OdbcDataReader row)
        {
            // Read once because it feeds both the LastSavedAt field and the watermark check at the
            // end.
            DateTime lastSavedAt = row.GetDateTime("LastSavedAt");
            // Fields common to all item types are set here; the switch below adds the fields that
            // depend on the type.
            Inventory rtnVal = new Inventory
            {
                Key = ReadGuid((byte[])row[0]),
                Id = row.GetString("ItemID"),
                RecordNumber = row.GetInt("ItemRecordNumber"),
                PartNumber = row.GetString("PartNumber"),
                Type = GetItemType(row.GetInt("ItemClass")),
                Description = row.GetString("ItemDescription"),
                Category = row.GetString("Category"),
                Note = row.GetString("Note"),
                SalePrice = Math.Round(row.GetDecimal("PriceLevel1Amount"), 2),
                IsInactive = row.GetBool("ItemIsInactive"),
                IsTaxable = ((Company)this.Connection.Company).Defaults.Receivables.SalesTaxTypeDefinitions.FirstOrDefault(t => t.Number == row.GetInt("TaxFlag") + 1)?.Taxable,
                SalesTaxType = row.GetInt("TaxFlag") + 1,
                CustomFields = GetCustomFields(CustomFields, row),
                DescriptionForSales = row.GetString("SalesDescription"),
                LastSavedAt = lastSavedAt
            };

            // Each branch copies only the columns that apply to that item type, so fields outside
            // a type's branch keep their default values.
            switch (rtnVal.Type)
            {
                case InventoryTypeEnum.NonStockItem:
                    ProcessNonStockItem(rtnVal, row);
                    break;
                case InventoryTypeEnum.StockItem:
                case InventoryTypeEnum.AssemblyItem:
                case InventoryTypeEnum.SerializedStockItem:
                case InventoryTypeEnum.SerializedAssemblyItem:
                    ProcessStockOrAssemblyItem(rtnVal, row);
                    break;
                case InventoryTypeEnum.DescriptionOnly:
                    ProcessDescriptionOnlyItem(rtnVal, row);
                    break;
                case InventoryTypeEnum.ServiceItem:
                case InventoryTypeEnum.LaborItem:
                    ProcessServiceOrLaborItem(rtnVal, row);
                    break;
                case InventoryTypeEnum.ActivityItem:
                case InventoryTypeEnum.ChargeItem:
                    ProcessActivityOrChargeItem(rtnVal, row);
                    break;
                case InventoryTypeEnum.MasterStockItem:
                    ProcessMasterStockItem(rtnVal, row);
                    break;
                case InventoryTypeEnum.SubStockItem:
                    ProcessSubStockItem(rtnVal, row);
                    break;
            }

            // Keeps the largest LastSavedAt seen so far. For example, rows saved at 09:00 and then
            // 11:30 leave the working watermark at 11:30, whatever order the rows arrive in.
            if (lastSavedAt > WorkingDateTimeCreated)
            {
                WorkingDateTimeCreated = lastSavedAt;
            }

            return rtnVal;
        }

        /// <summary>
        /// Maps the numeric ItemClass to an item type. Class 1 and any unlisted value, such as 12,
        /// fall through to StockItem.
        /// </summary>
        private InventoryTypeEnum GetItemType(int itemClass)
        {
            switch (itemClass)
            {
                case 0: return InventoryTypeEnum.NonStockItem;
                case 2: return InventoryTypeEnum.DescriptionOnly;
                case 3: return InventoryTypeEnum.AssemblyItem;
                case 4: return InventoryTypeEnum.ServiceItem;
                case 5: return InventoryTypeEnum.LaborItem;
                case 6: return InventoryTypeEnum.ActivityItem;
                case 7: return InventoryTypeEnum.ChargeItem;
                case 8: return InventoryTypeEnum.MasterStockItem;
                case 9: return InventoryTypeEnum.SubStockItem;
                case 10: return InventoryTypeEnum.SerializedStockItem;
                case 11: return InventoryTypeEnum.SerializedAssemblyItem;
                default: return InventoryTypeEnum.StockItem;
            }
        }

        /// <summary>
        /// Non-stock items take the InventoryAccount column as SalaryAccountReference, not
        /// InventoryAccountReference.
        /// </summary>
        private void ProcessNonStockItem(Inventory rtnVal, OdbcDataReader row)
        {
            rtnVal.DescriptionForPurchases = row.GetString("PurchaseDescription");
            rtnVal.BuyerReference = row.GetString("EmployeeID");
            rtnVal.COGSAccountReference = row.GetString("CogsAccount");
            rtnVal.Location = row.GetString("Location");
            rtnVal.StockingUnitOfMeasure = row.GetString("StockingUM");
            rtnVal.SalaryAccountReference = row.GetString("InventoryAccount");
            rtnVal.SalesAccountReference = row.GetString("SalesAccount");
            rtnVal.SubjectToCommission = row.GetBool("HasCommission");
            rtnVal.UPC = row.GetString("UPC_SKU");
            rtnVal.VendorReference = row.GetString("VendorID");
            rtnVal.Weight = Math.Round(row.GetDecimal("Weight"), 2);
        }

        /// <summary>
        /// CostMethod is shifted by one before the cast, so a stored 0 becomes the enum value 1.
        /// </summary>
        private void ProcessStockOrAssemblyItem(Inventory rtnVal, OdbcDataReader row)
        {
            rtnVal.DescriptionForPurchases = row.GetString("PurchaseDescription");
            rtnVal.BuyerReference = row.GetString("EmployeeID");
            rtnVal.COGSAccountReference = row.GetString("CogsAccount");
            rtnVal.Location = row.GetString("Location");
            rtnVal.StockingUnitOfMeasure = row.GetString("StockingUM");
            rtnVal.SalesAccountReference = row.GetString("SalesAccount");
            rtnVal.SubjectToCommission = row.GetBool("HasCommission");
            rtnVal.UPC = row.GetString("UPC_SKU");
            rtnVal.VendorReference = row.GetString("VendorID");
            rtnVal.Weight = Math.Round(row.GetDecimal("Weight"), 2);
            rtnVal.CostingMethod = (InventoryCostingMethodEnum)(row.GetInt("CostMethod") + 1);
            rtnVal.InventoryAccountReference = row.GetString("InventoryAccount");
            // MinimumStock and ReorderQuantity come from ReorderPoint and OrderQty, rounded to two
            // decimals like the other numeric fields.
            rtnVal.MinimumStock = Math.Round(row.GetDecimal("ReorderPoint"), 2);
            rtnVal.ReorderQuantity = Math.Round(row.GetDecimal("OrderQty"), 2);
        }

        /// <summary>
        /// Description-only items carry only the purchase description beyond the common fields.
        /// </summary>
        private void ProcessDescriptionOnlyItem(Inventory rtnVal, OdbcDataReader row)
        {
            rtnVal.DescriptionForPurchases = row.GetString("PurchaseDescription");
        }

        /// <summary>
        /// Service and labor items get no costing method, weight, buyer or reorder values, and,
        /// like non-stock items, take InventoryAccount as SalaryAccountReference.
        /// </summary>
        private void ProcessServiceOrLaborItem(Inventory rtnVal, OdbcDataReader row)
        {
            rtnVal.DescriptionForPurchases = row.GetString("PurchaseDescription");
            rtnVal.COGSAccountReference = row.GetString("CogsAccount");
            rtnVal.Location = row.GetString("Location");
            rtnVal.StockingUnitOfMeasure = row.GetString("StockingUM");
            rtnVal.SalaryAccountReference = row.GetString("InventoryAccount");
            rtnVal.SalesAccountReference = row.GetString("SalesAccount");
            rtnVal.SubjectToCommission = row.GetBool("HasCommission");
            rtnVal.UPC = row.GetString("UPC_SKU");
            rtnVal.VendorReference = row.GetString("VendorID");
        }

        /// <summary>
        /// Activity and charge items take only location, sales account, commission flag and UPC.
        /// </summary>
        private void ProcessActivityOrChargeItem(Inventory rtnVal, OdbcDataReader row)
        {
            rtnVal.Location = row.GetString("Location");
            rtnVal.SalesAccountReference = row.GetString("SalesAccount");
            rtnVal.SubjectToCommission = row.GetBool("HasCommission");
            rtnVal.UPC = row.GetString("UPC_SKU");
        }

        /// <summary>
        /// Master stock items skip UPC and the reorder fields that sub-stock items carry.
        /// </summary>
        private void ProcessMasterStockItem(Inventory rtnVal, OdbcDataReader row)
        {
            rtnVal.DescriptionForPurchases = row.GetString("PurchaseDescription");
            rtnVal.BuyerReference = row.GetString("EmployeeID");
            rtnVal.COGSAccountReference = row.GetString("CogsAccount");
            rtnVal.Location = row.GetString("Location");
            rtnVal.StockingUnitOfMeasure = row.GetString("StockingUM");
            rtnVal.SalesAccountReference = row.GetString("SalesAccount");
            rtnVal.SubjectToCommission = row.GetBool("HasCommission");
            rtnVal.VendorReference = row.GetString("VendorID");
            rtnVal.Weight = Math.Round(row.GetDecimal("Weight"), 2);
            rtnVal.CostingMethod = (InventoryCostingMethodEnum)(row.GetInt("CostMethod") + 1);
            rtnVal.InventoryAccountReference = row.GetString("InventoryAccount");
        }

        /// <summary>
        /// Sub-stock items also carry MasterItemID to reference their master item.
        /// </summary>
        private void ProcessSubStockItem(Inventory rtnVal, OdbcDataReader row)
        {
            rtnVal.DescriptionForPurchases = row.GetString("PurchaseDescription");
            rtnVal.BuyerReference = row.GetString("EmployeeID");
            rtnVal.COGSAccountReference = row.GetString("CogsAccount");
            rtnVal.Location = row.GetString("Location");
            rtnVal.StockingUnitOfMeasure = row.GetString("StockingUM");
            rtnVal.SalesAccountReference = row.GetString("SalesAccount");
            rtnVal.SubjectToCommission = row.GetBool("HasCommission");
            rtnVal.UPC = row.GetString("UPC_SKU");
            rtnVal.VendorReference = row.GetString("VendorID");
            rtnVal.Weight = Math.Round(row.GetDecimal("Weight"), 2);
            rtnVal.CostingMethod = (InventoryCostingMethodEnum)(row.GetInt("CostMethod") + 1);
            rtnVal.InventoryAccountReference = row.GetString("InventoryAccount");
            rtnVal.MinimumStock = Math.Round(row.GetDecimal("ReorderPoint"), 2);
            rtnVal.ReorderQuantity = Math.Round(row.GetDecimal("OrderQty"), 2);
            rtnVal.MasterItemID = row.GetString("MasterItemID");
        }

        /// <summary>
        /// Adds quantities to a batch of items. Only types that pass ItemTypeHasQuantity are
        /// queried, and their record numbers are joined into the IN lists of the quantity queries.
        /// </summary>
        protected override void ProcessBatch(List<Inventory> batch)
        {
            // Lazy query; Any and string.Join below each enumerate the batch again.
            IEnumerable<int?> recordNumbers = batch.Where(i => ItemTypeHasQuantity(i.Type)).Select(i => i.RecordNumber);
            if (recordNumbers.Any())
            {
                // Comma-separated record numbers, for example "12,15,40", placed directly into
                // each IN clause.
                string recordNumberValues = string.Join(",", recordNumbers);
                // For each item, takes the Quantity of its RecordType 50 row with the latest
                // TransDate on or before the snapshot time.
                Dictionary<int, decimal> qtyOnHand = RunQtyQuery(
                    $@"SELECT a.ItemRecNumber, a.Quantity
                FROM InventoryCosts a
                INNER JOIN (
                    SELECT ItemRecNumber, MAX(TransDate) AS TransDate
                    FROM InventoryCosts
                    WHERE ItemRecNumber IN ({recordNumberValues}) AND InventoryCosts.RecordType = 50 AND InventoryCosts.TransDate <= '{WorkingInventoryDate}'
                    GROUP BY ItemRecNumber
                ) b ON a.ItemRecNumber = b.ItemRecNumber AND a.TransDate = b.TransDate AND a.RecordType = 50",
                    "ItemRecNumber", "Quantity"
                );
                // Sums the remaining quantities (StockingQuantity minus StockingQtyReceived) on
                // open, posted Journal 11 rows up to the snapshot time. Headers with JournalEx 20
                // count only if ProposalAccepted is set.
                Dictionary<int, decimal> qtyOnSO = RunQtyQuery(
                    $@"SELECT JROW.ItemRecordNumber, SUM(JROW.StockingQuantity - JROW.StockingQtyReceived) AS QtyOnSo 
                FROM JrnlRow JROW 
                INNER JOIN JrnlHdr HDR ON JROW.PostOrder = HDR.PostOrder 
                WHERE JROW.ItemRecordNumber IN ({recordNumberValues}) AND HDR.TrxIsPosted = 1 AND 
                    (HDR.JournalEx != 20 OR HDR.ProposalAccepted = 1) AND HDR.POSOisClosed = 0 AND 
                    JROW.Journal = 11 AND JROW.RowDate <= '{WorkingInventoryDate}' 
                GROUP BY JROW.ItemRecordNumber",
                    "ItemRecordNumber", "QtyOnSo"
                );
                // Left empty when POs are excluded, so the lookups below find nothing and add
                // nothing.
                Dictionary<int, decimal> qtyOnPO = new Dictionary<int, decimal>();
                if (IncludePOsInQtyAvailable)
                {
                    qtyOnPO = RunQtyQuery(
                        $@"SELECT JROW.ItemRecordNumber, SUM(JROW.StockingQuantity - JROW.StockingQtyReceived) AS QtyOnPo 
                FROM JrnlRow JROW 
                    INNER JOIN JrnlHdr HDR ON JROW.PostOrder = HDR.PostOrder
                WHERE JROW.ItemRecordNumber IN ({recordNumberValues}) AND HDR.TrxIsPosted = 1 AND 
                    HDR.POSOisClosed = 0 AND JROW.Journal = 10 AND JROW.RowDate <= '{WorkingInventoryDate}' 
                GROUP BY JROW.ItemRecordNumber",
                        "ItemRecordNumber", "QtyOnPo"
                    );
                }
                // Loops over the whole batch. Items of non-quantity types find no entries, so they
                // end with QtyOnHand and QtyAvailable of 0. When no item in the batch needs
                // quantities, the method returns before this point and leaves both fields unset.
                foreach (Inventory item in batch)
                {
                    if (item.RecordNumber.HasValue)
                    {
                        // Worked example: on hand 10.456 is stored as 10.46; with 3 on qtyOnSO and
                        // 5 on qtyOnPO, QtyAvailable is 10.46 - 3 + 5 = 12.46.
                        decimal quantity = 0m;
                        if (qtyOnHand.ContainsKey(item.RecordNumber.Value))
                        {
                            item.QtyOnHand = Math.Round(qtyOnHand[item.RecordNumber.Value], 2);
                            quantity += item.QtyOnHand.Value;
                        }
                        else
                        {
                            // An item with no matching on-hand row counts as zero on hand, and
                            // QtyAvailable can then go negative from qtyOnSO.
                            item.QtyOnHand = 0m;
                        }
                        if (qtyOnSO.ContainsKey(item.RecordNumber.Value))
                        {
                            quantity -= qtyOnSO[item.RecordNumber.Value];
                        }
                        if (qtyOnPO.ContainsKey(item.RecordNumber.Value))
                        {
                            quantity += qtyOnPO[item.RecordNumber.Value];
                        }
                        item.QtyAvailable = Math.Round(quantity, 2);
                    }
                }
            }
        }

        /// <summary>
        /// Only StockItem, AssemblyItem, SubStockItem, SerializedStockItem, SerializedAssemblyItem
        /// and any type not listed here return true.
        /// </summary>
        private bool ItemTypeHasQuantity(InventoryTypeEnum type)
        {
            switch (type)
            {
                case InventoryTypeEnum.NonStockItem:
                case InventoryTypeEnum.DescriptionOnly:
                case InventoryTypeEnum.ServiceItem:
                case InventoryTypeEnum.LaborItem:
                case InventoryTypeEnum.ActivityItem:
                case InventoryTypeEnum.ChargeItem:
                case InventoryTypeEnum.MasterStockItem:
                    return false;
                default: return true;
            }
        }

        /// <summary>
        /// Runs a quantity query and maps each key column value to its decimal value. An empty
        /// result gives an empty dictionary, which ProcessBatch treats as zero for every item.
        /// </summary>
        private Dictionary<int, decimal> RunQtyQuery(string query, string keyfield, string valueField)
        {
            Dictionary<int, decimal> rtnVal = new Dictionary<int, decimal>();
            using (OdbcCommand cmd = CreateOdbcCommand((OdbcConnection)Connection.DbConnection, query))
            {
                using (OdbcDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // The indexer overwrites duplicate keys, so when several rows share one
                        // key (for example, two on-hand rows with the same latest TransDate) the
                        // last row read wins.
                        rtnVal[reader.GetInt(keyfield)] = reader.GetDecimal(valueField);
                    }
                }
            }
            return rtnVal;
        }
    }
}
