/*
 * Exports Sage 50 departments by building an ODBC select over the DEPARTMENT table in Configure
 * and mapping each returned row in ProcessRow. Configure sets both _selectQuery and _modifiedWhere
 * and registers the table for custom fields, so it has to run before any rows are read. Each row
 * becomes a Department whose unique id is its NUMBER. Two ledger lookups per row attach the sales
 * and purchase ledger accounts that carry that department number.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using WeltaFen.Objects;
using WeltaFen.Sage50.Helpers;
using Quaberia.Core.Extensions;
using Quaberia.Database.SqlBuilder;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Database.SqlBuilder.Objects;

namespace WeltaFen.Sage50
{
    [Serializable]
    [Quaberia.Core.Attributes.Task("Export Departments", "Workflow")]
    [Quaberia.Core.Attributes.HelpLink("sage-50-uk/export-departments.html")]
    public class ExportDepartments : BaseExportTask<Department>
    {
        public ExportDepartments()
            : base("Departments", "departments", null)
        {
            Name = "Export Departments";
        }

        #region Methods

        protected override void Configure()
        {
            //
            // Set the modified field for pushing updates to Quaberia
            //

            _modifiedWhere = new List<WhereClause> {new WhereClause {Where = {new Where {FieldName = "RECORD_MODIFY_DATE", Comparison = ComparisonEnum.GreaterThan, LiteralValue = false, Value = ExportSettings.DateTimeModified}}}};

            //
            // Create queries
            //

            _selectQuery = new SelectQuery();
            _selectQuery.Columns.Add("REFERENCE");
            _selectQuery.Columns.Add("NAME");
            _selectQuery.Columns.Add("NUMBER");
            _selectQuery.Columns.Add("RECORD_MODIFY_DATE");

            _selectQuery.WhereClause.Add(new WhereClause());
            // Departments whose name is an empty string are left out of the select.
            _selectQuery.WhereClause[0].Where.Add(new Where {FieldName = "Name", Comparison = ComparisonEnum.NotEquals, Value = string.Empty});

            _selectQuery.OrderBy.Add(new OrderBy {FieldName = "DEPARTMENT.NUMBER", SortOrder = SortingEnum.Ascending});

            RegisterConnectObjectCustomFieldTables<Department>("DEPARTMENT");
            _selectQuery.Tables.Add("DEPARTMENT");
        }

        protected override void ProcessRow(OdbcDataReader row)
        {
            // SerializeRecord runs while _record still holds the previous row's Department, before
            // the new one is created below.
            SerializeRecord();

            _record                     = new Department();
            _record.UniqueId            = GetUniqueId(row);
            _record.Reference           = row.GetInt("REFERENCE");
            _record.Name                = row.GetString("NAME");
            _record.Number              = row.GetInt("NUMBER");
            _record.CustomFields        = GetCustomFieldCollectionForConnectObject(_record);

            // Linked customers and suppliers are found by matching DEPT_NUMBER to the department's
            // Number, which is what the ledgers hold.
            _record.Customers = GeneralHelper.GetLedgers("ACCOUNT_REF", "SALES_LEDGER", "DEPT_NUMBER", _record.Number.ToString(), Company);
            _record.Suppliers = GeneralHelper.GetLedgers("ACCOUNT_REF", "PURCHASE_LEDGER", "DEPT_NUMBER", _record.Number.ToString(), Company);
        }

        protected override string GetUniqueId(OdbcDataReader row)
        {
            // This reads the same NUMBER column that fills Number, but as a string, so department
            // number 4 gives "4".
            return row.GetString("NUMBER");
        }

        #endregion
    }
}
