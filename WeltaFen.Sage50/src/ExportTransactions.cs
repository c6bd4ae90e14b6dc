/*
 * Exports Sage 50 audit-trail splits as Transaction records. Configure sets up two things: a
 * filter on the split modify date, and a select query that joins each split to its header, tax
 * code, project, cost code and dispute reason, ordered by transaction number. ProcessRow then maps
 * each result row onto _record, skipping repeated rows for the split it has just built, and
 * attaches custom fields. CachedTransactionIdentifier is the state the two share: Configure clears
 * it, and ProcessRow sets it once a record is built.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.Odbc;
using Quaberia.Core.Attributes;
using WeltaFen.Objects;
using WeltaFen.Sage50.Helpers;
using Quaberia.Core.Extensions;
using static Quaberia.Core.RunTime;
using Quaberia.Database.SqlBuilder;
using Quaberia.Database.SqlBuilder.Objects;
using Quaberia.Database.SqlBuilder.Enums;

namespace WeltaFen.Sage50
{
    [Serializable]
    [TaskAttribute("Export Transactions", Quaberia.Core.TaskCategory.Workflow)]
    [HelpLinkAttribute("sage-50-uk/export-transactions.html")]
    public class ExportTransactions : BaseExportTask<Transaction>
    {
        /// <summary>
        /// Holds the header number and transaction number, joined by a hyphen, of the record last
        /// built in ProcessRow; XmlIgnore keeps it out of the task's XML form.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        private String CachedTransactionIdentifier { get; set; }

        public ExportTransactions()
            : base("Transactions", "transactions", null)
        {
            this.Name = "Export Transactions";
        }



        /// <summary>
        /// Must run before any row is processed. It clears the cached identifier so a new run does
        /// not skip its first row, then rebuilds the filter and query from the current settings and
        /// company version.
        /// </summary>
        protected override void Configure()
        {
            CachedTransactionIdentifier = null;

            _modifiedWhere = new List<WhereClause>();
            WhereClause whereA = new WhereClause();
            // Only splits whose modify date is later than ExportSettings.DateTimeModified match
            // this filter.
            whereA.Where.Add(new Where() { FieldName = "AUDIT_SPLIT.RECORD_MODIFY_DATE", Comparison = ComparisonEnum.GreaterThan, LiteralValue = false, Value = ExportSettings.DateTimeModified });
            _modifiedWhere.Add(whereA);

            _selectQuery = new SelectQuery();

            _selectQuery.Columns.Add("AUDIT_SPLIT.RECORD_MODIFY_DATE");

            _selectQuery.Columns.Add("AUDIT_SPLIT.TRAN_NUMBER");
            _selectQuery.Columns.Add("AUDIT_SPLIT.DATE");
            _selectQuery.Columns.Add("AUDIT_SPLIT.ACCOUNT_REF");
            _selectQuery.Columns.Add("AUDIT_SPLIT.TYPE");
            _selectQuery.Columns.Add("AUDIT_SPLIT.NOMINAL_CODE");
            _selectQuery.Columns.Add("AUDIT_SPLIT.INV_REF");
            _selectQuery.Columns.Add("AUDIT_SPLIT.DETAILS");
            _selectQuery.Columns.Add("AUDIT_SPLIT.DEPT_NUMBER");
            _selectQuery.Columns.Add("AUDIT_SPLIT.TAX_CODE");
            _selectQuery.Columns.Add("AUDIT_SPLIT.NET_AMOUNT");
            _selectQuery.Columns.Add("AUDIT_SPLIT.TAX_AMOUNT");
            _selectQuery.Columns.Add("AUDIT_SPLIT.EXTRA_REF");
            _selectQuery.Columns.Add("AUDIT_SPLIT.OUTSTANDING");
            _selectQuery.Columns.Add("AUDIT_SPLIT.HEADER_NUMBER");

            _selectQuery.Columns.Add("AUDIT_SPLIT.DISPUTED");
            _selectQuery.Columns.Add("AUDIT_SPLIT.DISPUTE_CODE");
            // The OSS columns are selected only for major version 28 and above. ProcessRow reads
            // them under the same test, so the two checks must change together or the reader asks
            // for a column that was never selected.
            if (Company.MajorVersion >= 28)
            {
                _selectQuery.Columns.Add("AUDIT_SPLIT.OSS_COUNTRY_OF_VAT");
                _selectQuery.Columns.Add("AUDIT_SPLIT.OSS_REPORTING_TYPE");
            }

            _selectQuery.Columns.Add("AUDIT_HEADER.ELECTRONIC_TRANS");
            _selectQuery.Columns.Add("AUDIT_HEADER.HEADER_NUMBER");

            _selectQuery.Columns.Add("TAX_CODE.TAX_CODE");
            _selectQuery.Columns.Add("TAX_CODE.TAX_RATE");

            _selectQuery.Columns.Add("PROJECT.REFERENCE AS PROJECT_REF");
            _selectQuery.Columns.Add("PROJECT_COST_CODE.REFERENCE AS PROJECT_COST_CODE");

            _selectQuery.Columns.Add("DISPUTE_REASON.DETAILS AS DISPUTE_REASON");

            _selectQuery.WhereClause.Add(new WhereClause());
            // Splits flagged as deleted are left out of the result.
            _selectQuery.WhereClause[0].Where.Add(new Where() { FieldName = "AUDIT_SPLIT.DELETED_FLAG", Comparison = ComparisonEnum.Equals, Value = 0 });
            _selectQuery.Tables.Add("AUDIT_SPLIT");

            _selectQuery.Joins.Add(new Join() { JoinType = JoinTypeEnum.InnerJoin, ToTable = "AUDIT_HEADER", ToColumn = "HEADER_NUMBER", Comparison = ComparisonEnum.Equals, FromTable = "AUDIT_SPLIT", FromColumn = "HEADER_NUMBER" });
            // Both inner joins drop any split that has no matching header or tax code row.
            _selectQuery.Joins.Add(new Join() { JoinType = JoinTypeEnum.InnerJoin, ToTable = "TAX_CODE", ToColumn = "TAX_CODE", Comparison = ComparisonEnum.Equals, FromTable = "AUDIT_SPLIT", FromColumn = "TAX_CODE" });
            // The left joins keep splits with no project, leaving the project columns null. A
            // split matched by several PROJECT_TRAN rows comes back once per match, and the
            // duplicate check in ProcessRow absorbs those repeats.
            _selectQuery.Joins.Add(new Join() { JoinType = JoinTypeEnum.LeftJoin, ToTable = "PROJECT_TRAN", ToColumn = "AUDIT_TRAIL_ID", Comparison = ComparisonEnum.Equals, FromTable = "AUDIT_SPLIT", FromColumn = "TRAN_NUMBER" });
            _selectQuery.Joins.Add(new Join() { JoinType = JoinTypeEnum.LeftJoin, ToTable = "PROJECT", ToColumn = "PROJECT_ID", Comparison = ComparisonEnum.Equals, FromTable = "PROJECT_TRAN", FromColumn = "PROJECT_ID" });
            _selectQuery.Joins.Add(new Join() { JoinType = JoinTypeEnum.LeftJoin, ToTable = "PROJECT_COST_CODE", ToColumn = "COST_CODE_ID", Comparison = ComparisonEnum.Equals, FromTable = "PROJECT_TRAN", FromColumn = "COST_CODE_ID" });
            _selectQuery.Joins.Add(new Join() { JoinType = JoinTypeEnum.LeftJoin, ToTable = "DISPUTE_REASON", ToColumn = "CODE", Comparison = ComparisonEnum.Equals, FromTable = "AUDIT_SPLIT", FromColumn = "DISPUTE_CODE" });

            // Sorting by transaction number keeps repeated rows for a split next to each other.
            // ProcessRow relies on this because it compares only against the last identifier it
            // built.
            _selectQuery.OrderBy.Add(new OrderBy() { FieldName = "AUDIT_SPLIT.TRAN_NUMBER", SortOrder = SortingEnum.Ascending });


            RegisterConnectObjectCustomFieldTables<Transaction>("AUDIT_HEADER", "AUDIT_SPLIT", "TAX_CODE", "PROJECT_TRAN", "PROJECT");
        }


        protected override void ProcessRow(OdbcDataReader row)
        {
            // A repeated joined row keeps the record already built from its first row.
            if ((row.GetString("HEADER_NUMBER") + "-" + row.GetString("TRAN_NUMBER")) == CachedTransactionIdentifier)
            {
                return;
            }

            // Runs while _record still holds the previously built transaction, before _record is
            // replaced below.
            SerializeRecord();

            String transactionNumber = row.GetString("TRAN_NUMBER");
            // The key pairs the header number with the split number, so header 12 and transaction
            // 40 give "12-40".
            String transId = row.GetString("HEADER_NUMBER") + "-" + transactionNumber;
            _record = new Transaction();
            if (transId != CachedTransactionIdentifier)
            {

                _record.UniqueId = row.GetString("TRAN_NUMBER");
                _record.TransactionNumber = _record.UniqueId;
                _record.Id = Truth.GetExternalId(_record, _record.TransactionNumber, Parent.Id);
                _record.TransactionDate = row.GetNullableDateTime("DATE");
                _record.AccountReference = row.GetString("ACCOUNT_REF");
                _record.Reference = row.GetString("INV_REF");
                _record.Department = row.GetString("DEPT_NUMBER");
                _record.NominalCode = row.GetString("NOMINAL_CODE");
                _record.Details = row.GetString("DETAILS");
                // Amounts are stored as absolute values, so a net of -150.00 becomes 150.00 and
                // the sign is not kept on the record.
                _record.NetAmount = Math.Abs(row.GetDouble("NET_AMOUNT"));
                _record.OutstandingAmount = Math.Abs(row.GetDouble("OUTSTANDING"));
                _record.TaxAmount = Math.Abs(row.GetDouble("TAX_AMOUNT"));
                // Tax codes arrive as text such as "T1"; removing every "T" leaves "1", which
                // parses to 1. Any other non-digit text makes int.Parse throw.
                _record.TaxCode = int.Parse(row.GetString("TAX_CODE").Replace("T", String.Empty));
                _record.TaxRate = row.GetDouble("TAX_RATE");
                _record.PaymentReference = row.GetString("EXTRA_REF");
                _record.ElectronicTransaction = row.GetBool("ELECTRONIC_TRANS");
                _record.TransactionType = TransactionHelper.GetTransactionType(row.GetString("TYPE"));
                _record.ProjectRef = row.GetString("PROJECT_REF");
                _record.ProjectItem = row.GetString("PROJECT_COST_CODE");
                _record.Disputed = row.GetBool("DISPUTED");
                _record.DisputeCode = row.GetInt("DISPUTE_CODE");
                _record.DisputeReason = row.GetString("DISPUTE_REASON");

                if (Company.MajorVersion >= 28)
                {
                    _record.OssReportType = (OssReportTypeEnum)row.GetInt("OSS_REPORTING_TYPE");
                    _record.OssCountryOfVat = row.GetString("OSS_COUNTRY_OF_VAT");
                }

                // Storing the key here makes later rows with the same header and transaction
                // number return at the top of the method.
                CachedTransactionIdentifier = transId;
            }

            // Custom fields are read for the record just built.
            _record.CustomFields = GetCustomFieldCollectionForConnectObject(_record);
        }


        /// <summary>
        /// Returns the same value ProcessRow stores as UniqueId: the transaction number alone.
        /// </summary>
        protected override String GetUniqueId(OdbcDataReader row)
        {
            return row.GetString("TRAN_NUMBER");
        }
    }
}
