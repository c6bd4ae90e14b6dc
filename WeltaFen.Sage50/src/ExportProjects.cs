/*
 * Exports Sage 50 projects by selecting every PROJECT column together with the reference of each
 * project's status from PROJECT_STATUS, matched on STATUS_ID. Configure builds the query and the
 * modified-date filter and registers both tables for custom fields. ProcessRow then maps each row,
 * including a flattened address, into a Project. The project reference serves as the unique id and
 * is also the key for looking up the Project's Id.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using WeltaFen.Objects;
using Quaberia.Core.Extensions;
using static Quaberia.Core.RunTime;
using Quaberia.Database.SqlBuilder;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Database.SqlBuilder.Objects;

namespace WeltaFen.Sage50
{
    [Serializable]
    [Quaberia.Core.Attributes.Task("Export Projects", "Workflow")]
    [Quaberia.Core.Attributes.HelpLink("sage-50-uk/export-projects.html")]
    public class ExportProjects : BaseExportTask<Project>
    {
        public ExportProjects()
            : base("Projects", "projects", null)
        {
            Name = "Export Projects";
        }

        #region Methods

        protected override void Configure()
        {
            //
            // Set the modified field for pushing updates to Quaberia
            //

            _modifiedWhere = new List<WhereClause> {new WhereClause {Where = {new Where {FieldName = "PROJECT.RECORD_MODIFY_DATE", Comparison = ComparisonEnum.GreaterThan, LiteralValue = false, Value = ExportSettings.DateTimeModified}}}};

            //
            // Create queries
            //

            _selectQuery = new SelectQuery();
            _selectQuery.Columns.Add("PROJECT.*");
            // The alias is needed because PROJECT.* already brings a REFERENCE column, which
            // ProcessRow reads as the project reference.
            _selectQuery.Columns.Add("PROJECT_STATUS.REFERENCE AS STATUS_REFERENCE");

            _selectQuery.Tables.Add("PROJECT");
            // This is an inner join, so a project whose STATUS_ID has no row in PROJECT_STATUS is
            // not returned at all.
            _selectQuery.Joins.Add(new Join {JoinType = JoinTypeEnum.InnerJoin, ToTable = "PROJECT_STATUS", ToColumn = "STATUS_ID", Comparison = ComparisonEnum.Equals, FromTable = "PROJECT", FromColumn = "STATUS_ID"});

            _selectQuery.OrderBy.Add(new OrderBy {FieldName = "PROJECT.REFERENCE", SortOrder = SortingEnum.Ascending});

            RegisterConnectObjectCustomFieldTables<Project>("PROJECT");
            // PROJECT_STATUS is registered as well as PROJECT, matching the two tables the query
            // reads.
            RegisterConnectObjectCustomFieldTables<Project>("PROJECT_STATUS");
        }

        protected override void ProcessRow(OdbcDataReader row)
        {
            //
            // Map from datarecord
            //

            SerializeRecord();

            _record                   = new Project();
            _record.Reference         = row.GetString("REFERENCE");
            // Reference has to be set first, because both the record and its Reference are passed
            // in here, along with Parent.Id.
            _record.Id                = Truth.GetExternalId(_record, _record.Reference, Parent.Id);
            _record.Name              = row.GetString("NAME");
            _record.Description       = row.GetString("DESCRIPTION");
            _record.StartDate         = row.GetNullableDateTime("START_DATE");
            _record.EndDate           = row.GetNullableDateTime("END_DATE");
            _record.Status            = row.GetString("STATUS_REFERENCE");
            _record.AccountReference	 = row.GetString("CUSTOMER_REF"); 
            _record.SecondReference	 = row.GetString("ORDER_NUMBER");
            _record.ProjectAddress.Address1     = row.GetString("ADDRESS_1");
            _record.ProjectAddress.Address2     = row.GetString("ADDRESS_2");
            // The five address columns map in order to Address1, Address2, Town, County and
            // Postcode.
            _record.ProjectAddress.Town         = row.GetString("ADDRESS_3");
            _record.ProjectAddress.County       = row.GetString("ADDRESS_4");
            _record.ProjectAddress.Postcode     = row.GetString("ADDRESS_5");
            _record.ProjectAddress.ContactName  = row.GetString("CONTACT_NAME");
            _record.ProjectAddress.Telephone    = row.GetString("TELEPHONE");
            _record.ProjectAddress.Fax          = row.GetString("FAX");
            _record.ProjectAddress.Email        = row.GetString("E_MAIL");
            _record.ProjectAddress.Country      = row.GetString("COUNTRY_CODE");
            _record.QuotedPrice		 = row.GetDecimal("PRICE_QUOTED");
            _record.Analysis1         = row.GetString("ANALYSIS_1");
            _record.Analysis2         = row.GetString("ANALYSIS_2");
            _record.Analysis3         = row.GetString("ANALYSIS_3");
            _record.CustomFields      = GetCustomFieldCollectionForConnectObject(_record);
        }

        protected override string GetUniqueId(OdbcDataReader row)
        {
            return row.GetString("REFERENCE");
        }

        #endregion
    }
}
