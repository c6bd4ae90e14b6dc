/*
 * Exports currency records read over ODBC from the CURRENCY table as Currency objects. Configure
 * builds a filter on modification date and a select query that skips rows with an empty code and
 * sorts by code, and each result row is then passed to ProcessRow. ProcessRow first calls
 * SerializeRecord, then replaces the shared _record field with a new Currency filled from the row,
 * so each record is handed on when the next row arrives. The currency code doubles as the unique
 * id.
 */
using System;
using System.Collections.Generic;
using WeltaFen.Objects;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Database.SqlBuilder;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Database.SqlBuilder.Objects;

namespace WeltaFen.Sage50
{
    [Serializable]
    [Task("Export Currencies", "Workflow")]
    [HelpLink("sage-50-uk/export-currencies.html")]
    public class ExportCurrencies : BaseExportTask<Currency>
    {
        public ExportCurrencies() : base("Currencies", "currencies", null)
        {
            this.Name = "Export Currencies";
        }

        protected override void Configure()
        {
            _modifiedWhere = new List<WhereClause>();
            var clause = new WhereClause();
            // Only rows changed after ExportSettings.DateTimeModified match, and that value is
            // read once, when Configure runs, not for each row.
            clause.Where.Add(new Where { FieldName = "RECORD_MODIFY_DATE", Comparison = ComparisonEnum.GreaterThan, LiteralValue = false, Value = ExportSettings.DateTimeModified });
            _modifiedWhere.Add(clause);

            _selectQuery = new SelectQuery();
            _selectQuery.Columns.Add("CURRENCY.NAME");
            _selectQuery.Columns.Add("CURRENCY.NUMBER");
            _selectQuery.Columns.Add("CURRENCY.CODE");
            _selectQuery.Columns.Add("CURRENCY.EMU_MEMBER");
            _selectQuery.Columns.Add("CURRENCY.RATE");
            _selectQuery.Columns.Add("CURRENCY.MAJOR_CURRENCY_UNIT");
            _selectQuery.Columns.Add("CURRENCY.MINOR_CURRENCY_UNIT");
            _selectQuery.Columns.Add("CURRENCY.SYMBOL");
            _selectQuery.Columns.Add("CURRENCY.BASE_CURRENCY");
            _selectQuery.Columns.Add("CURRENCY.RECORD_MODIFY_DATE");
            _selectQuery.Tables.Add("CURRENCY");
            _selectQuery.WhereClause.Add(new WhereClause());
            // Rows with an empty CODE are excluded because the code becomes both the record's
            // UniqueId and its Code.
            _selectQuery.WhereClause[0].Where.Add(new Where
            {
                FieldName = "CURRENCY.CODE",
                Comparison = ComparisonEnum.NotEquals,
                Value = string.Empty
            });
            _selectQuery.OrderBy.Add(new OrderBy
            {
                FieldName = "CURRENCY.CODE",
                SortOrder = SortingEnum.Ascending
            });

            // Registers CURRENCY for custom fields, so that
            // GetCustomFieldCollectionForConnectObject can fill them in ProcessRow.
            RegisterConnectObjectCustomFieldTables<Currency>("CURRENCY");
        }

        protected override void ProcessRow(System.Data.Odbc.OdbcDataReader row)
        {
            // This runs before _record is reassigned, so it acts on the record built from the
            // previous row.
            SerializeRecord();

            _record = new Currency();
            _record.UniqueId = GetUniqueId(row);
            _record.Name = row.GetString("NAME");
            _record.Number = row.GetInt("NUMBER");
            // Code and UniqueId both come from the CODE column through GetUniqueId.
            _record.Code = _record.UniqueId;
            _record.EmuMember = row.GetBool("EMU_MEMBER");
            _record.ExchangeRate = row.GetDouble("RATE");
            _record.MajorUnit = row.GetString("MAJOR_CURRENCY_UNIT");
            _record.MinorUnit = row.GetString("MINOR_CURRENCY_UNIT");
            _record.Symbol = row.GetString("SYMBOL");
            _record.BaseCurrency = row.GetBool("BASE_CURRENCY");
            _record.CustomFields = GetCustomFieldCollectionForConnectObject(_record);
        }

        protected override string GetUniqueId(System.Data.Odbc.OdbcDataReader row)
        {
            return row.GetString("CODE");
        }
    }
}
