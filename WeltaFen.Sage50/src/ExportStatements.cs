/*
 * Builds customer statements from unpaid ledger entries. Configure sets up a query that joins each
 * sales ledger account to its unpaid audit-header transactions dated before today, ordered by
 * account reference. The base export task then passes each result row to ProcessRow, which relies
 * on that ordering to group rows into one Statement per account, serializing the previous
 * statement whenever the account reference changes. Each row's transaction comes from
 * ReadTransaction and is appended unless it repeats the last one added, which
 * CachedTransactionIdentifier tracks. The change-tracking overrides make every run a full export.
 */
using WeltaFen.Objects;
using WeltaFen.Sage50.Helpers;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Objects;
using Quaberia.Database.SqlBuilder;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Database.SqlBuilder.Objects;
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Xml.Serialization;

namespace WeltaFen.Sage50
{
	[Serializable]
	[Task("Export Statements", "Workflow")]
	[HelpLink("sage-50-uk/export-statements.html")]
	public class ExportStatements : BaseExportTask<WeltaFen.Objects.Statement>
	{
		/// <summary>
		/// Holds the account reference and transaction number of the last transaction added, such
		/// as "A1-101". It is excluded from XML serialization and cleared in Configure, so a new
		/// run never compares against an earlier run's last row.
		/// </summary>
		[XmlIgnore]
		private string CachedTransactionIdentifier { get; set; }

        public ExportStatements()
            : base("Statements", "statements", null)
        {	
            this.Name = "Export Statements";
		}

		protected override void Configure()
		{
			CachedTransactionIdentifier = null;

			this._modifiedWhere = new List<WhereClause>();

			this._selectQuery = new SelectQuery();

			this._selectQuery.Columns.Add("SALES_LEDGER.ACCOUNT_REF");
			this._selectQuery.Columns.Add("SALES_LEDGER.BALANCE");
			this._selectQuery.Columns.Add("SALES_LEDGER.CREDIT_LIMIT");
			this._selectQuery.Columns.Add("SALES_LEDGER.NAME");
			this._selectQuery.Columns.Add("SALES_LEDGER.ADDRESS_1");
			this._selectQuery.Columns.Add("SALES_LEDGER.ADDRESS_2");
			this._selectQuery.Columns.Add("SALES_LEDGER.ADDRESS_3");
			this._selectQuery.Columns.Add("SALES_LEDGER.ADDRESS_4");
			this._selectQuery.Columns.Add("SALES_LEDGER.ADDRESS_5");
			this._selectQuery.Columns.Add("SALES_LEDGER.E_MAIL");
			this._selectQuery.Columns.Add("SALES_LEDGER.FAX");
			this._selectQuery.Columns.Add("SALES_LEDGER.TELEPHONE");
			this._selectQuery.Columns.Add("SALES_LEDGER.TELEPHONE_2");
			this._selectQuery.Columns.Add("SALES_LEDGER.CONTACT_NAME");
			this._selectQuery.Columns.Add("SALES_LEDGER.WEB_ADDRESS");
			this._selectQuery.Columns.Add("SALES_LEDGER.TRADE_CONTACT");

			this._selectQuery.Columns.Add("AUDIT_HEADER.TRAN_NUMBER");
			this._selectQuery.Columns.Add("AUDIT_HEADER.DATE");
			this._selectQuery.Columns.Add("AUDIT_HEADER.INV_REF");
			this._selectQuery.Columns.Add("AUDIT_HEADER.DETAILS");
			this._selectQuery.Columns.Add("AUDIT_HEADER.NET_AMOUNT");
			this._selectQuery.Columns.Add("AUDIT_HEADER.TAX_AMOUNT");
			this._selectQuery.Columns.Add("AUDIT_HEADER.ELECTRONIC_TRANS");
			this._selectQuery.Columns.Add("AUDIT_HEADER.TYPE");
			this._selectQuery.Columns.Add("AUDIT_HEADER.OUTSTANDING");
			this._selectQuery.Columns.Add("AUDIT_HEADER.FOREIGN_RATE");

            // The hand-written query text applies the same unpaid and before-date filters as the
            // builder below, and leaves the cutoff date as a {0} placeholder.
            this.Query = "SELECT AUDIT_HEADER.TRAN_NUMBER, AUDIT_HEADER.DATE, AUDIT_HEADER.ACCOUNT_REF, AUDIT_HEADER.INV_REF, AUDIT_HEADER.DETAILS";
            this.Query += ", AUDIT_HEADER.NET_AMOUNT, AUDIT_HEADER.TAX_AMOUNT, AUDIT_HEADER.TRAN_NUMBER, AUDIT_HEADER.ELECTRONIC_TRANS, AUDIT_HEADER.TYPE";
            this.Query += ", AUDIT_HEADER.OUTSTANDING, AUDIT_HEADER.FOREIGN_RATE";
            this.Query += " FROM AUDIT_HEADER";
            this.Query += " WHERE AUDIT_HEADER.PAID_FLAG = 'N' AND AUDIT_HEADER.DATE < '{0}'";

            this._selectQuery.Tables.Add("SALES_LEDGER");

            // The inner join drops accounts with no matching audit-header rows, so only accounts
            // with unpaid entries before the cutoff produce a statement.
            this._selectQuery.Joins.Add(new Join()
            {
                JoinType = JoinTypeEnum.InnerJoin,
                ToTable = "AUDIT_HEADER",
                ToColumn = "ACCOUNT_REF",
                Comparison = ComparisonEnum.Equals,
                FromTable = "SALES_LEDGER",
                FromColumn = "ACCOUNT_REF"
            });

            this._selectQuery.WhereClause.Add(new WhereClause());
            this._selectQuery.WhereClause[0].Where.Add(new Where()
            {
                FieldName = "AUDIT_HEADER.PAID_FLAG",
                Comparison = ComparisonEnum.Equals,
                Value = "N",
                LiteralValue = false
            });
            // The cutoff is taken once, when Configure runs, and truncated to midnight, so a run
            // at any time of day leaves out entries dated that day or later.
            this._selectQuery.WhereClause[0].Where.Add(new Where()
            {
                FieldName = "AUDIT_HEADER.DATE",
                Comparison = ComparisonEnum.LessThan,
                Value = DateTime.Now.ToString("yyyy-MM-dd 00:00:00"),
                LiteralValue = false
            });

            // ProcessRow depends on this ordering: all rows for one account must arrive together,
            // or the account would be split into several statements.
            this._selectQuery.OrderBy.Add(new OrderBy()
            {
                FieldName = "SALES_LEDGER.ACCOUNT_REF",
                SortOrder = SortingEnum.Ascending
            });

            // Registers SALES_LEDGER as the custom-field table for statements and AUDIT_HEADER for
            // transactions, the two types later passed to
            // GetCustomFieldCollectionForConnectObject.
            RegisterConnectObjectCustomFieldTables<Statement>(new string[] { "SALES_LEDGER" });
            RegisterConnectObjectCustomFieldTables<Transaction>(new string[] { "AUDIT_HEADER" });
            
			// No modified date or exported flag is tracked, so any other export type is logged at
			// debug level and switched to All.
			if (this.ExportSettings.ExportType != ExportTypeEnum.All)
			{
				this._log.Debug("The Export Statements task only supports exporting all records");
				this.ExportSettings.ExportType = ExportTypeEnum.All;
			}
		}

		protected override void ProcessRow(OdbcDataReader row)
		{
			string accountReference = row.GetString("ACCOUNT_REF");

			// A new account reference closes the current statement: SerializeRecord runs and a
			// fresh statement is read from this row. For example, rows for A1, A1, B2 call
			// SerializeRecord on the first row and again when B2 arrives.
			if (this._record == null || (this._record != null && !this._record.AccountReference.Equals(accountReference)))
			{
				this.SerializeRecord();

				this._record = this.ReadStatement(row);
			}
			
			Transaction transaction = this.ReadTransaction(row);

            // A row with no transaction number still creates or keeps the statement but adds no
            // transaction.
            if (transaction != null)
            {
                string transactionIdentifier = accountReference + "-" + row.GetString("TRAN_NUMBER");

                // Only the last identifier is remembered, so only consecutive repeats are skipped.
                // Rows A1/101, A1/101, A1/102 add 101 and 102 once each.
                if (transactionIdentifier != CachedTransactionIdentifier)
                {
                    this._record.Transactions.Add(transaction);

                    CachedTransactionIdentifier = transactionIdentifier;
                }
            }
        }

		private WeltaFen.Objects.Statement ReadStatement(OdbcDataReader row)
		{
			WeltaFen.Objects.Statement statement = new WeltaFen.Objects.Statement();

			statement.UniqueId = GetUniqueId(row);
			statement.AccountReference = row.GetString("ACCOUNT_REF");
			// The statement date is the run time, not a value from the ledger.
			statement.Date = DateTime.Now;
			statement.Balance = row.GetDouble("BALANCE");
			statement.CreditLimit = row.GetDouble("CREDIT_LIMIT");
			statement.InvoiceAddress.Address1 = row.GetString("ADDRESS_1");
			statement.InvoiceAddress.Address2 = row.GetString("ADDRESS_2");
			// The address lines map by position: the third is Town, the fourth County and the
			// fifth Postcode.
			statement.InvoiceAddress.Town = row.GetString("ADDRESS_3");
			statement.InvoiceAddress.County = row.GetString("ADDRESS_4");
			statement.InvoiceAddress.Postcode = row.GetString("ADDRESS_5");
			statement.InvoiceAddress.Company = row.GetString("NAME");
			statement.InvoiceAddress.Email = row.GetString("E_MAIL");
			statement.InvoiceAddress.Fax = row.GetString("FAX");
			statement.InvoiceAddress.Mobile = row.GetString("TELEPHONE_2");
			statement.InvoiceAddress.Telephone = row.GetString("TELEPHONE");
			statement.InvoiceAddress.FullName = row.GetString("CONTACT_NAME");
			statement.InvoiceAddress.Website = row.GetString("WEB_ADDRESS");
			statement.InvoiceAddress.TradeContact = row.GetString("TRADE_CONTACT");

			statement.InvoiceAddress.SetCompany(statement.InvoiceAddress.Company, statement.InvoiceAddress.FullName);

			statement.CustomFields = this.GetCustomFieldCollectionForConnectObject(statement);

			return statement;
		}

		private Transaction ReadTransaction(OdbcDataReader row)
		{
			int transactionNumberIndex = row.GetOrdinal("TRAN_NUMBER");

			// Returns null when TRAN_NUMBER is NULL, which ProcessRow treats as a row with no
			// transaction.
			if (row.IsDBNull(transactionNumberIndex) == false)
			{
				Transaction transaction = new Transaction();

				// The transaction number serves as unique id, transaction number and payment
				// reference.
				transaction.UniqueId = row.GetString("TRAN_NUMBER");
				transaction.TransactionNumber = transaction.UniqueId;
				transaction.TransactionDate = transaction.PostedDate = row.GetNullableDateTime("DATE");
				transaction.AccountReference = row.GetString("ACCOUNT_REF");
				transaction.Reference = row.GetString("INV_REF");
				transaction.Details = row.GetString("DETAILS");
				// Net and tax amounts are stored as absolute values, so -120.50 becomes 120.50.
				// OUTSTANDING and FOREIGN_RATE are kept as read.
				transaction.NetAmount = Math.Abs(row.GetDouble("NET_AMOUNT"));
				transaction.TaxAmount = Math.Abs(row.GetDouble("TAX_AMOUNT"));
				transaction.PaymentReference = row.GetString("TRAN_NUMBER");
				transaction.ElectronicTransaction = row.GetBool("ELECTRONIC_TRANS");
				transaction.TransactionType = TransactionHelper.GetTransactionType(row.GetString("TYPE"));
				transaction.OutstandingAmount = row.GetDouble("OUTSTANDING");
				transaction.ExchangeRate = row.GetDouble("FOREIGN_RATE");
				transaction.VatInclusive = false;

				transaction.CustomFields = this.GetCustomFieldCollectionForConnectObject(transaction);

				return transaction;
			}

			return null;
		}

		/// <summary>
		/// Keyed on the account reference, so each account yields one statement id.
		/// </summary>
		protected override string GetUniqueId(OdbcDataReader row)
		{
			return row.GetString("ACCOUNT_REF");
		}

		/// <summary>
		/// Change tracking is not used: every row reports the minimum date and counts as new,
		/// matching the forced All export type.
		/// </summary>
		protected override DateTime GetModifiedDate(OdbcDataReader row)
		{
			return DateTime.MinValue;
		}

		protected override bool IsRecordNew(OdbcDataReader row)
		{
			return true;
		}
		/// <summary>
		/// Nothing is written back after export and the query has no exported filter, so unpaid
		/// entries are selected again on each run.
		/// </summary>
		protected override void MarkRecordAsExported()
		{
			
		}
	}
}
