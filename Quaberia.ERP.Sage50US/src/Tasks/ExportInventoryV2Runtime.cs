/*
 * Reads Sage 50 inventory items over ODBC, turns each row into an Inventory object, then fills in
 * stock quantities for each batch of items. BuildQuery supplies the item query, ProcessRow maps
 * one reader row and fills the fields that apply to its item type, and ProcessBatch runs extra
 * quantity queries keyed by record number. RunSageInternal sets up the shared state these hooks
 * rely on: a working copy of the last-saved watermark, a fixed cutoff time for the quantity
 * queries, and the company's custom field definitions. DateTimeCreated is only advanced once the
 * base run has reported success.
 */
using Sage.Peachtree.API;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Linq;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Database.SqlBuilder;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Database.SqlBuilder.Objects;
using Quaberia.Core.Extensions;
using Quaberia.ERP.Sage50US.Objects;

namespace Quaberia.ERP.Sage50US.Tasks
{
    public class ExportInventoryV2Runtime : BaseOdbcExportRuntime<Inventory>
    {
        /// <summary>
        /// Running maximum of LastSavedAt over the rows read in this run. It is copied back to
        /// DateTimeCreated only on success, so a failed run leaves the watermark where it was and
        /// the next Modified export reads the same rows again.
        /// </summary>
        private DateTime WorkingDateTimeCreated;
        /// <summary>
        /// Help us know what date to use for determining inventory levels
        /// </summary>
        private string WorkingInventoryDate;
        /// <summary>
        /// Read once per run from the company defaults and passed to GetCustomFields for every row,
        /// so custom fields are not looked up again for each item.
        /// </summary>
        private CustomFieldDefinitionCollection CustomFields;
        /// <summary>
        /// Watermark for Modified exports: BuildQuery keeps only items whose LastSavedAt is
        /// strictly later than this value.
        /// </summary>
        public DateTime DateTimeCreated { get; set; }

        /// <summary>
        /// QuantityAvailable should include amount open on Purchase Order
        /// </summary>
        public bool IncludePOsInQtyAvailable { get; set; } = false;

        /// <summary>
        /// Sets up the per-run state before calling the base run, because the overridden hooks
        /// below read these fields.
        /// </summary>
        protected override QuaberiaObject RunSageInternal<T>(T task, IProgress progress, ILog log, QuaberiaObject input)
        {
            // Starts the working watermark from the saved value, so ProcessRow can only move it
            // forward.
            WorkingDateTimeCreated = DateTimeCreated;
            // The cutoff is captured once, so every quantity query in every batch measures stock
            // at the same moment. The yyyy-MM-dd HH:mm:ss format is what the queries in
            // ProcessBatch compare against TransDate and RowDate.
            WorkingInventoryDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            CustomFields = Connection.Company.Defaults.Inventory.CustomFieldDefinitions;

            var rtnVal = base.RunSageInternal(task, progress, log, input);

            // If the run did not succeed, the watermark is left unchanged, so the rows it read are
            // not skipped next time.
            if (LastResult.Success())
            {
                DateTimeCreated = WorkingDateTimeCreated;
            }

            return rtnVal;
        }

        protected override SelectQuery BuildQuery()
        {
            // GUID must stay the first column, because ProcessRow reads the key by position
            // (row[0]) rather than by name.
            var rtnVal = new SelectQuery();
            // select columns to return
            rtnVal.Columns.Add("LineItem.GUID");
            rtnVal.Columns.Add("LineItem.ItemID");
            rtnVal.Columns.Add("LineItem.ItemRecordNumber");
            rtnVal.Columns.Add("LineItem.ItemDescription");
            rtnVal.Columns.Add("LineItem.ItemIsInactive");
            rtnVal.Columns.Add("LineItem.TaxFlag");
            rtnVal.Columns.Add("LineItem.UPC_SKU");
            rtnVal.Columns.Add("LineItem.ItemClass");
            rtnVal.Columns.Add("LineItem.PartNumber");
            rtnVal.Columns.Add("LineItem.Category");
            rtnVal.Columns.Add("LineItem.Note");
            rtnVal.Columns.Add("LineItem.PriceLevel1Amount");
            rtnVal.Columns.Add("LineItem.CustomField1");
            rtnVal.Columns.Add("LineItem.CustomField2");
            rtnVal.Columns.Add("LineItem.CustomField3");
            rtnVal.Columns.Add("LineItem.CustomField4");
            rtnVal.Columns.Add("LineItem.CustomField5");
            rtnVal.Columns.Add("LineItem.SalesDescription");
            rtnVal.Columns.Add("LineItem.PurchaseDescription");
            rtnVal.Columns.Add("LineItem.Location");
            rtnVal.Columns.Add("LineItem.StockingUM");
            rtnVal.Columns.Add("LineItem.HasCommission");
            rtnVal.Columns.Add("LineItem.Weight");
            rtnVal.Columns.Add("LineItem.CostMethod");
            rtnVal.Columns.Add("LineItem.ReorderPoint");
            rtnVal.Columns.Add("LineItem.OrderQty");
            rtnVal.Columns.Add("LineItem.MasterItemID");
            rtnVal.Columns.Add("LineItem.LastSavedAt");
            rtnVal.Columns.Add("Vendors.VendorID");
            // The chart table is joined three times under different aliases. The AS names
            // (CogsAccount, SalesAccount, InventoryAccount) are the column names ProcessRow and
            // the type-specific methods read, so renaming them here breaks those reads.
            rtnVal.Columns.Add("CogsAccount.AccountID AS CogsAccount");
            rtnVal.Columns.Add("SalesAccount.AccountID AS SalesAccount");
            rtnVal.Columns.Add("InventoryAccount.AccountID AS InventoryAccount");
            rtnVal.Columns.Add("Employee.EmployeeID");

            // select table to return recs from
            rtnVal.Tables.Add("LineItem");

            // Join to Vendor
            rtnVal.Joins.Add(new Join
            {
                JoinType = JoinTypeEnum.LeftJoin,
                FromTable = "LineItem",
                FromColumn = "VendorRecordNumber",
                ToTable = "Vendors",
                ToColumn = "VendorRecordNumber"
            });

            // Join to cogs Account
            rtnVal.Joins.Add(new Join
            {
                JoinType = JoinTypeEnum.LeftJoin,
                FromTable = "LineItem",
                FromColumn = "COGSAcctRecordNumber",
                ToTable = "Chart",
                ToTableAlias = "CogsAccount",
                ToColumn = "GLAcntNumber"
            });

            // Join to Sales Account
            rtnVal.Joins.Add(new Join
            {
                JoinType = JoinTypeEnum.LeftJoin,
                FromTable = "LineItem",
                FromColumn = "SaleAcctRecordNumber",
                ToTable = "Chart",
                ToTableAlias = "SalesAccount",
                ToColumn = "GLAcntNumber"
            });

            // Join to Inventory Account
            rtnVal.Joins.Add(new Join
            {
                JoinType = JoinTypeEnum.LeftJoin,
                FromTable = "LineItem",
                FromColumn = "InvAcctRecordNumber",
                ToTable = "Chart",
                ToTableAlias = "InventoryAccount",
                ToColumn = "GLAcntNumber"
            });

            // Join to Buyer
            rtnVal.Joins.Add(new Join
            {
                JoinType = JoinTypeEnum.LeftJoin,
                FromTable = "LineItem",
                FromColumn = "EmpRecordNumber",
                ToTable = "Employee",
                ToColumn = "EmpRecordNumber"
            });

            // Only Modified exports are filtered. Every other export type returns all items,
            // including inactive ones. The comparison is strict, so an item saved at exactly the
            // watermark time is not exported again.
            if (ExportType == ExportTypeEnum.Modified)
            {
                var whereGroup = new WhereClause();
                whereGroup.Where.Add(new Where
                {
                    FieldName = "LineItem.LastSavedAt",
                    Comparison = ComparisonEnum.GreaterThan,
                    LiteralValue = false,
                    Value = DateTimeCreated.ToString("yyyy-MM-dd HH:mm:ss")
                });
                rtnVal.WhereClause.Add(whereGroup);
            }

            return rtnVal;
        }

        /// <summary>
        /// Maps one reader row into an Inventory. Fields common to all items are set here, the
        /// type-specific fields are added by one of the Process methods, and the row's LastSavedAt
        /// may raise the working watermark.
        /// </summary>
        protected override Inventory ProcessRow(OdbcDataReader row)
        {
            // Read before the object is built, because the same value also feeds the watermark
            // check at the end.
            var createdAt = row.GetDateTime("LastSavedAt");

            // TaxFlag is zero-based in the row, while sales tax type definitions are matched on
            // Number, so 1 is added. For example, TaxFlag 0 becomes type 1. IsTaxable stays null
            // when no definition has that number. SalePrice is rounded to two decimal places.
            var rtnVal = new Inventory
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
                IsTaxable = Connection.Company.Defaults.Receivables.SalesTaxTypeDefinitions.FirstOrDefault(t => t.Number == row.GetInt("TaxFlag") + 1)?.Taxable,
                SalesTaxType = row.GetInt("TaxFlag") + 1,
                CustomFields = GetCustomFields(CustomFields, row),
                DescriptionForSales = row.GetString("SalesDescription"),
                LastSavedAt = createdAt
            };

            // Each group of item types reads a different subset of columns. Fields that are not
            // read for a type stay at their defaults on the Inventory object.
            var type = rtnVal.Type;
            switch (type)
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

            // Raises the high-water mark. RunSageInternal copies it back to DateTimeCreated only
            // on success.
            if (createdAt > WorkingDateTimeCreated)
                WorkingDateTimeCreated = createdAt;

            return rtnVal;
        }

        /// <summary>
        /// Maps the numeric ItemClass onto the enum. Class 1, and any value not listed, falls to
        /// the default and becomes StockItem.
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
        /// Non-stock items take the purchase, buyer, account, location, vendor and weight fields.
        /// The value from the InventoryAccount alias is stored here as SalaryAccountReference, not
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
        /// Shared by stock, assembly and both serialized types. CostMethod is zero-based in the row
        /// and is shifted by one before the cast, so 0 becomes enum value 1. Reorder point and
        /// order quantity are rounded to two decimal places.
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
            rtnVal.MinimumStock = Math.Round(row.GetDecimal("ReorderPoint"), 2);
            rtnVal.ReorderQuantity = Math.Round(row.GetDecimal("OrderQty"), 2);
        }

        /// <summary>
        /// Description-only items take just the purchase description on top of the common fields.
        /// </summary>
        private void ProcessDescriptionOnlyItem(Inventory rtnVal, OdbcDataReader row)
        {
            rtnVal.DescriptionForPurchases = row.GetString("PurchaseDescription");
        }

        /// <summary>
        /// Service and labor items get no buyer, weight, costing or reorder fields. As with
        /// non-stock items, the InventoryAccount value goes into SalaryAccountReference.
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
        /// Master stock items get costing and account fields but no UPC, reorder point or order
        /// quantity.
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
        /// Sub-stock items take the same fields as stock items, plus MasterItemID, which links each
        /// one to its master item.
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
        /// Runs after a batch of rows has been mapped. Up to three grouped queries are sent per
        /// batch, keyed by record number, instead of one query per item.
        /// </summary>
        protected override void ProcessBatch(List<Inventory> batch)
        {
            // Use the batch of inventory items to lookup QOH from InventoryCosts table
            var recNumbers = batch.Where(i => ItemTypeHasQuantity(i.Type)).Select(i => i.RecordNumber);
            // Skips the queries when the batch has no quantity-bearing items, which would
            // otherwise produce an empty IN () list.
            if (recNumbers.Any())
            {
                // Record numbers are integers and are written straight into the IN list of each
                // query below.
                var recordNumberStr = string.Join(",", recNumbers);
                // Quantity on hand is the Quantity on each item's latest InventoryCosts row of
                // RecordType 50, dated at or before the run's cutoff. If two such rows share the
                // latest TransDate, RunQtyQuery keeps whichever one is read last.
                var qohdict = RunQtyQuery(
                $@"SELECT a.ItemRecNumber, a.Quantity
                FROM InventoryCosts a
                INNER JOIN (
                    SELECT ItemRecNumber, MAX(TransDate) AS TransDate
                    FROM InventoryCosts
                    WHERE ItemRecNumber IN ({recordNumberStr}) AND InventoryCosts.RecordType = 50 AND InventoryCosts.TransDate <= '{WorkingInventoryDate}'
                    GROUP BY ItemRecNumber
                ) b ON a.ItemRecNumber = b.ItemRecNumber AND a.TransDate = b.TransDate AND a.RecordType = 50",
                "ItemRecNumber", "Quantity");

                // Open sales order quantity is ordered minus received, summed over posted,
                // unclosed journal 11 rows up to the cutoff. Headers with JournalEx 20 count only
                // when ProposalAccepted is 1.
                var soqtydict = RunQtyQuery(
                $@"SELECT JROW.ItemRecordNumber, SUM(JROW.StockingQuantity - JROW.StockingQtyReceived) AS QtyOnSo 
                FROM JrnlRow JROW 
                INNER JOIN JrnlHdr HDR ON JROW.PostOrder = HDR.PostOrder 
                WHERE JROW.ItemRecordNumber IN ({recordNumberStr}) AND HDR.TrxIsPosted = 1 AND 
                    (HDR.JournalEx != 20 OR HDR.ProposalAccepted = 1) AND HDR.POSOisClosed = 0 AND 
                    JROW.Journal = 11 AND JROW.RowDate <= '{WorkingInventoryDate}' 
                GROUP BY JROW.ItemRecordNumber",
                "ItemRecordNumber", "QtyOnSo");

                // When the flag is off, an empty dictionary stands in for the purchase order
                // results, so the addition below never matches.
                var podict = IncludePOsInQtyAvailable ? RunQtyQuery(
                $@"SELECT JROW.ItemRecordNumber, SUM(JROW.StockingQuantity - JROW.StockingQtyReceived) AS QtyOnPo 
                FROM JrnlRow JROW 
                    INNER JOIN JrnlHdr HDR ON JROW.PostOrder = HDR.PostOrder
                WHERE JROW.ItemRecordNumber IN ({recordNumberStr}) AND HDR.TrxIsPosted = 1 AND 
                    HDR.POSOisClosed = 0 AND JROW.Journal = 10 AND JROW.RowDate <= '{WorkingInventoryDate}' 
                GROUP BY JROW.ItemRecordNumber",
                "ItemRecordNumber", "QtyOnPo") : new Dictionary<int, decimal>();

                // Loops over the whole batch, not only the items that were queried. Items with no
                // quantity, or with no matching InventoryCosts row, end up with QtyOnHand 0. Items
                // with a null RecordNumber are left untouched.
                foreach (var item in batch)
                {
                    if (item.RecordNumber != null)
                    {
                        // Process QtyOnHand
                        decimal qtyAvailable = 0;
                        if (qohdict.ContainsKey(item.RecordNumber.Value))
                        {
                            item.QtyOnHand = Math.Round(qohdict[item.RecordNumber.Value], 2);
                            qtyAvailable += (decimal)item.QtyOnHand;
                        }
                        else
                        {
                            item.QtyOnHand = 0;
                        }

                        // Process QtyAvailable
                        if (soqtydict.ContainsKey(item.RecordNumber.Value))
                        {
                            // Available is on hand minus open sales orders, plus open purchase
                            // orders when the flag is set. For example, 10 on hand, 3 on open
                            // sales orders and 5 on open purchase orders gives 12 with the flag
                            // and 7 without. The result can be negative.
                            qtyAvailable -= soqtydict[item.RecordNumber.Value];
                        }

                        if (podict.ContainsKey(item.RecordNumber.Value))
                        {
                            qtyAvailable += podict[item.RecordNumber.Value];
                        }

                        item.QtyAvailable = Math.Round(qtyAvailable, 2);
                    }
                }
            }
        }

        /// <summary>
        /// Any type not listed, such as stock, assembly, serialized and sub-stock items, counts as
        /// having quantity. Master stock items are excluded.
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
            }

            return true;
        }

        /// <summary>
        /// Runs a query and maps the integer key column to the decimal value column. A repeated key
        /// overwrites the earlier value. The command and reader are disposed when reading ends,
        /// including when an exception is thrown.
        /// </summary>
        private Dictionary<int, decimal> RunQtyQuery(string query, string keyfield, string valueField)
        {
            var rtnVal = new Dictionary<int, decimal>();
            using (var cmd = CreateOdbcCommand((OdbcConnection)Connection.DbConnection, query))
            using (var reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    rtnVal[reader.GetInt(keyfield)] = reader.GetDecimal(valueField);
                }
            }
            return rtnVal;
        }
    }
}
