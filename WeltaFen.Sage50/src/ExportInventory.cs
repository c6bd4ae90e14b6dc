/*
 * Exports stock levels and prices from Sage 50 by pairing each STOCK row with its STOCK_TRAN rows
 * in a grouped ODBC query built in Configure. Grouping collapses all the transactions of one stock
 * code into a single row. That row carries the latest transaction modify date next to the stock
 * record's own modify date. ProcessRow turns each row that has a stock code into an Inventory
 * keyed by that code, and GetModifiedDate reports whichever of the two dates is later.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using WeltaFen.Objects;
using Quaberia.Core.Extensions;
using Quaberia.Database.SqlBuilder;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Database.SqlBuilder.Objects;

namespace WeltaFen.Sage50
{
    [Serializable]
    [Quaberia.Core.Attributes.Task("Export Inventory", "Workflow")]
    [Quaberia.Core.Attributes.HelpLink("sage-50-uk/export-inventory.html")]
    public class ExportInventory : BaseExportTask<Inventory>
    {
        public ExportInventory()
            : base("Inventories", "inventory", null)
        {
            Name = "Export Inventory";
        }

        #region Methods

        protected override void Configure()
        {
            //
            // Set the modified field for pushing updates to Quaberia
            //

            _modifiedWhere = new List<WhereClause> {new WhereClause {Where = {new Where {FieldName = "STOCK_TRAN.RECORD_MODIFY_DATE", Comparison = ComparisonEnum.GreaterThan, LiteralValue = false, Value = ExportSettings.DateTimeModified, SubClauses = {new SubWhere {LogicOperator = LogicOperatorEnum.Or, FieldName = "STOCK.RECORD_MODIFY_DATE", Comparison = ComparisonEnum.GreaterThan, LiteralValue = false, Value = ExportSettings.DateTimeModified}}}}}};

            //
            // Create queries
            //

            _selectQuery = new SelectQuery();
            _selectQuery.Columns.Add("STOCK.STOCK_CODE");
            _selectQuery.Columns.Add("STOCK.SALES_PRICE");
            _selectQuery.Columns.Add("STOCK.QTY_IN_STOCK");
            _selectQuery.Columns.Add("STOCK.QTY_ALLOCATED");
            _selectQuery.Columns.Add("STOCK.QTY_ON_ORDER");
            // MAX reduces all the transactions of one stock code to the single latest modify date,
            // and the alias lets GetModifiedDate read it by name.
            _selectQuery.Columns.Add("MAX(STOCK_TRAN.RECORD_MODIFY_DATE) AS RECORD_MODIFY_DATE");
            // This alias keeps the stock record's own date from clashing with the transaction date
            // column of the same name.
            _selectQuery.Columns.Add("STOCK.RECORD_MODIFY_DATE AS STOCK_RECORD_MODIFY_DATE");
            _selectQuery.Tables.Add("STOCK");
            _selectQuery.Joins.Add(new Join {JoinType = JoinTypeEnum.LeftJoin, FromTable = "STOCK_TRAN", FromColumn = "STOCK_CODE", Comparison = ComparisonEnum.Equals, ToTable = "STOCK", ToColumn = "STOCK_CODE AND STOCK.STOCK_CODE IS NOT NULL"});
            // Every non-aggregated column in the select list also appears in GROUP BY, as SQL
            // requires alongside MAX, so a column added above must be added here too.
            _selectQuery.GroupBy.Add("STOCK.STOCK_CODE");
            _selectQuery.GroupBy.Add("STOCK.SALES_PRICE");
            _selectQuery.GroupBy.Add("STOCK.QTY_IN_STOCK");
            _selectQuery.GroupBy.Add("STOCK.QTY_ALLOCATED");
            _selectQuery.GroupBy.Add("STOCK.QTY_ON_ORDER");
            _selectQuery.GroupBy.Add("STOCK.RECORD_MODIFY_DATE");
            _selectQuery.OrderBy.Add(new OrderBy { FieldName = "STOCK.STOCK_CODE", SortOrder = SortingEnum.Ascending });

            RegisterConnectObjectCustomFieldTables<Inventory>("STOCK", "STOCK_TRAN");
        }

        protected override void ProcessRow(OdbcDataReader row)
        {
            // Rows without a stock code are skipped entirely: no record is built for them and
            // SerializeRecord is not called.
            if (!string.IsNullOrEmpty(row.GetString("STOCK_CODE")))
            {
                SerializeRecord();

                _record                     = new Inventory();
                _record.UniqueId            = row.GetString("STOCK_CODE");
                _record.Sku                 = row.GetString("STOCK_CODE");
                // The quantities and the price are copied as strings, with no numeric conversion
                // here.
                _record.QtyInStock          = row.GetString("QTY_IN_STOCK");
                _record.QtyAllocated        = row.GetString("QTY_ALLOCATED");
                _record.QtyOnOrder          = row.GetString("QTY_ON_ORDER");
                _record.SalesPrice          = row.GetString("SALES_PRICE");
                _record.CustomFields        = GetCustomFieldCollectionForConnectObject(_record);
            }
        }

        protected override string GetUniqueId(OdbcDataReader row)
        {
            return row.GetString("STOCK_CODE");
        }

        protected override DateTime GetModifiedDate(OdbcDataReader row)
        {
            // A missing date becomes DateTime.MinValue, so the other date wins; for an item whose
            // transactions carry no date, the stock record's own date is returned.
            var stockTranModifiedDate = row.GetNullableDateTime("RECORD_MODIFY_DATE").GetValueOrDefault();
            var stockModifiedDate     = row.GetNullableDateTime("STOCK_RECORD_MODIFY_DATE").GetValueOrDefault();

            // On a tie the transaction date is returned, which has the same value.
            return stockTranModifiedDate >= stockModifiedDate ? stockTranModifiedDate : stockModifiedDate;
        }

        #endregion
    }
}
