/*
 * Exports product groups from the ProductGroup table as ProductGroup records. Configure builds the
 * select query and two filters: one on the row's OpLock read as a bigint, and one on
 * DateTimeCreated. ProcessRow then turns the rows into records, serializing the previous record
 * whenever the group ID changes. Custom-field tables for ProductGroup are registered in Configure,
 * and each new record's custom fields are filled from them.
 */
using WeltaFen.Objects;
using System;
using Quaberia.Database.SqlBuilder.Objects;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Database.SqlBuilder;
using System.Data.SqlClient;
using Quaberia.Core.Extensions;
using Quaberia.Core.Attributes;

namespace WeltaFen.Sage200V10
{
    [Serializable]
    [HelpLink("sage-200/export-stock-categories.html")]
    public class ExportStockCategories : BaseExportTask<ProductGroup>
    {
        public ExportStockCategories()
            : base("ProductGroups", "stock_categories")
        {
            Name = "Export Stock Categories";
        }

        protected override void Configure()
        {
            // A row counts as modified when its OpLock, converted to bigint, is greater than the
            // stored ExportSettings.OpLockQueryValue.
            _modifiedWhere = new System.Collections.Generic.List<WhereClause>()
            {
                new WhereClause()
                {
                    Where =
                    {
                        new Where() { FieldName = "CONVERT(bigint, [OpLock])", Comparison = ComparisonEnum.GreaterThan, LiteralValue = true, Value = ExportSettings.OpLockQueryValue }
                    }
                }
            };
            // A row counts as new when it was created at or after ExportSettings.DateTimeCreated.
            _newWhere = new System.Collections.Generic.List<WhereClause>()
            {
                new WhereClause()
                {
                    Where =
                    {
                        new Where() { FieldName = "[DateTimeCreated]", Comparison = ComparisonEnum.GreaterOrEquals, LiteralValue = false, Value = ExportSettings.DateTimeCreated }
                    }
                }
            };

            _selectQuery = new SelectQuery();

            //core
            _selectQuery.Columns.Add("[ProductGroupID]");
            // The OpLock is aliased back to its own name so that ProcessRow can read it as a long
            // under that name.
            _selectQuery.Columns.Add("CONVERT(bigint, [OpLock]) AS [OpLock]");
            _selectQuery.Columns.Add("[DateTimeCreated]");

            _selectQuery.Columns.Add("[Code]");
            _selectQuery.Columns.Add("[Description]");

            _selectQuery.Tables.Add("[ProductGroup]");

            RegisterConnectObjectCustomFieldTables<ProductGroup>("ProductGroup");
        }

        protected override void ProcessRow(SqlDataReader row)
        {
            string AutoKey = row.GetString("ProductGroupID");

            UpdateWorkingOpLock(row.GetLong("OpLock"));
            UpdateWorkingDateTimeCreated(row.GetDateTime("DateTimeCreated"));

            // A new record starts only when ProductGroupID differs from the ID of the record being
            // built. A repeated ID keeps the current record, although that row's OpLock and
            // creation time were still passed on above.
            if (_record == null || _record.UniqueId != AutoKey)
            {
                if (_record != null)
                {
                    SerializeCurrentRecord();
                }

                _record = new ProductGroup()
                {
                    UniqueId = row.GetString("ProductGroupID"),
                    Reference = row.GetInt("ProductGroupID"),
                    Name = row.GetString("Code"),
                    Description = row.GetString("Description"),
                };

                _record.CustomFields = GetCustomFieldCollectionForConnectObject(_record);
            }
        }

        protected override void CustomProcessSerializeError(Exception exception)
        {
            // The log may be absent, and an error can arrive before any row has produced a record,
            // so both are checked. The exception's own text is not written to the message.
            if (_log != null && _record != null)
            {
                string Message = String.Format("Stock category with name {0} could not be exported because it contains an invalid character", _record.Name);
                _log.Error(Message);
            }
        }
    }
}
