/*
 * Exports stock transaction history as StockTransaction records, reading only rows whose OpLock is
 * above a stored value. Configure builds the query: transaction history joined to stock item, type
 * and group, plus four nominal transaction tables (deferred, historical, pending, posted) matched
 * on PostingURN, ordered by TransactionHistoryID. The left joins can return several rows for one
 * transaction, so ProcessRow merges adjacent rows with the same ID into one record and serializes
 * the previous record when the ID changes. The lastTransactionId field carries the previous row's
 * ID between ProcessRow calls. Serialization errors are logged with the current record's item,
 * reference and date.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using WeltaFen.Objects;
using Quaberia.Core.Extensions;
using Quaberia.Database.SqlBuilder;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Database.SqlBuilder.Objects;

using Join = Quaberia.Database.SqlBuilder.Objects.Join;

namespace WeltaFen.Sage200V12
{
	[Serializable]
	[Quaberia.Core.Attributes.HelpLink("sage-200/export-stock-transactions.html")]
	public class ExportStockTransactions : BaseExportTask<StockTransaction>
	{
        /// <summary>
        /// ID of the last row handled by ProcessRow, compared with the next row's ID to decide
        /// whether that row starts a new record or adds nominal data to the current one; the first
        /// row is caught by the null _record check, so the empty start value is never relied on.
        /// </summary>
        private string lastTransactionId = String.Empty;

        public ExportStockTransactions()
			: base("StockTransactions", "stock_transactions", null)
		{
			Name = "Export Stock Transactions";
		}

		protected override void Configure()
		{
            // The value is put into the SQL as a literal (LiteralValue = true), not as a
            // parameter, and only rows whose OpLock is greater than it are selected.
            string hexchange = GetHexOplockValue();

            // A new list is made on every Configure call, so the OpLock filter is never added
            // twice.
            this._modifiedWhere = new List<WhereClause>();

            var ceClause = new WhereClause();
            ceClause.Where.Add(new Where { FieldName = "[TransactionHistory].[OpLock]", Comparison = ComparisonEnum.GreaterThan, LiteralValue = true, Value = hexchange });

            this._modifiedWhere.Add(ceClause);

            _selectQuery = new SelectQuery();
			_selectQuery.Columns.Add("[TransactionHistory].[TransactionHistoryID]");
			_selectQuery.Columns.Add("[StockItem].[Code] AS [StockItemCode]");
			_selectQuery.Columns.Add("[TransactionHistory].[WarehouseName]");
			_selectQuery.Columns.Add("[TransactionHistory].[BinName]");
			_selectQuery.Columns.Add("[TransactionHistory].[Quantity]");
			_selectQuery.Columns.Add("[TransactionHistory].[TransactionDate]");
			_selectQuery.Columns.Add("[TransactionHistory].[Reference]");
			_selectQuery.Columns.Add("[TransactionHistory].[SecondReference]");
			_selectQuery.Columns.Add("[TransactionHistory].[UnitCostPrice]");
			_selectQuery.Columns.Add("[TransactionHistory].[UnitIssuePrice]");
			_selectQuery.Columns.Add("[TransactionHistory].[Memo]");
			_selectQuery.Columns.Add("[TransactionHistory].[AnalysisCode1]");
			_selectQuery.Columns.Add("[TransactionHistory].[AnalysisCode2]");
			_selectQuery.Columns.Add("[TransactionHistory].[AnalysisCode3]");
			_selectQuery.Columns.Add("[TransactionGroup].[TransactionGroupName]");
			_selectQuery.Columns.Add("[TransactionType].[TransactionTypeName]");
			_selectQuery.Columns.Add("[TransactionHistory].[SourceAreaReference]");
			// OpLock is converted to bigint so ProcessRow can read it with GetLong and pass it to
			// UpdateWorkingOpLock.
			_selectQuery.Columns.Add("CONVERT(bigint, [TransactionHistory].[OpLock]) AS [TransactionHistoryOpLock]");
			_selectQuery.Columns.Add("[TransactionHistory].[DateTimeCreated] AS [TransactionHistoryDateTimeCreated]");
			_selectQuery.Columns.Add("[TransactionHistory].[NominalUpdated]");
			_selectQuery.Columns.Add("[NLDeferredNominalTran].[GoodsValueInBaseCurrency] AS [DeferredGoodsValue]");
			_selectQuery.Columns.Add("[NLDeferredNominalTran].[AccountNumber] AS [DeferredAccountNumber]");
			_selectQuery.Columns.Add("[NLDeferredNominalTran].[AccountCostCentre] AS [DeferredAccountCostCentre]");
			_selectQuery.Columns.Add("[NLDeferredNominalTran].[AccountDepartment] AS [DeferredAccountDepartment]");
			_selectQuery.Columns.Add("[NLHistoricalNominalTran].[GoodsValueInBaseCurrency] AS [HistoricalGoodsValue]");
			_selectQuery.Columns.Add("[NLHistoricalNominalAccount].[AccountNumber] AS [HistoricalAccountNumber]");
			_selectQuery.Columns.Add("[NLHistoricalNominalAccount].[AccountCostCentre] AS [HistoricalAccountCostCentre]");
			_selectQuery.Columns.Add("[NLHistoricalNominalAccount].[AccountDepartment] AS [HistoricalAccountDepartment]");
			_selectQuery.Columns.Add("[NLPendNominalTran].[GoodsValueInBaseCurrency] AS [PendGoodsValue]");
			_selectQuery.Columns.Add("[NLPendNominalTran].[AccountNumber] AS [PendAccountNumber]");
			_selectQuery.Columns.Add("[NLPendNominalTran].[AccountCostCentre] AS [PendAccountCostCentre]");
			_selectQuery.Columns.Add("[NLPendNominalTran].[AccountDepartment] AS [PendAccountDepartment]");
			_selectQuery.Columns.Add("[NLPostedNominalTran].[GoodsValueInBaseCurrency] AS [PostedGoodsValue]");
			_selectQuery.Columns.Add("[NLPostedNominalAccount].[AccountNumber] AS [PostedAccountNumber]");
			_selectQuery.Columns.Add("[NLPostedNominalAccount].[AccountCostCentre] AS [PostedAccountCostCentre]");
			_selectQuery.Columns.Add("[NLPostedNominalAccount].[AccountDepartment] AS [PostedAccountDepartment]");

			_selectQuery.Tables.Add("[TransactionHistory]");
            // Inner join: a transaction whose ItemID has no stock item row is left out of the
            // export.
            _selectQuery.Joins.Add(new Join { JoinType = JoinTypeEnum.InnerJoin, ToTable = "[StockItem]", ToColumn = "[ItemID]", Comparison = ComparisonEnum.Equal, FromTable = "[TransactionHistory]", FromColumn = "[ItemID]" });
			_selectQuery.Joins.Add(new Join { JoinType = JoinTypeEnum.LeftJoin, ToTable = "[TransactionType]", ToColumn = "[TransactionTypeID]", Comparison = ComparisonEnum.Equal, FromTable = "[TransactionHistory]", FromColumn = "[TransactionTypeID]" });
			// ToColumn carries an extra AND into the ON condition, so a group is joined only when
			// its name is 'Goods In' or 'Goods Out'; for any other group the row is kept but
			// TransactionGroupName comes back NULL.
			_selectQuery.Joins.Add(new Join { JoinType = JoinTypeEnum.LeftJoin, ToTable = "[TransactionGroup]", ToColumn = "[TransactionGroupID] AND ([TransactionGroup].[TransactionGroupName] = 'Goods Out' OR [TransactionGroup].[TransactionGroupName] = 'Goods In')", Comparison = ComparisonEnum.Equal, FromTable = "[TransactionType]", FromColumn = "[TransactionGroupID]" });
			_selectQuery.Joins.Add(new Join { JoinType = JoinTypeEnum.LeftJoin, ToTable = "[NLDeferredNominalTran]", ToColumn = "[UniqueReferenceNumber]", Comparison = ComparisonEnum.Equal, FromTable = "[TransactionHistory]", FromColumn = "[PostingURN]" });
			_selectQuery.Joins.Add(new Join { JoinType = JoinTypeEnum.LeftJoin, ToTable = "[NLHistoricalNominalTran]", ToColumn = "[UniqueReferenceNumber]", Comparison = ComparisonEnum.Equal, FromTable = "[TransactionHistory]", FromColumn = "[PostingURN]" });
			// NLNominalAccount is joined twice under two aliases so the historical and posted
			// account columns can be selected side by side; this one matches on
			// NLDeletedNominalAccountID.
			_selectQuery.Joins.Add(new Join { JoinType = JoinTypeEnum.LeftJoin, ToTable = "[NLNominalAccount]", ToTableAlias = "[NLHistoricalNominalAccount]", ToColumn = "[NLNominalAccountID]", Comparison = ComparisonEnum.Equal, FromTable = "[NLHistoricalNominalTran]", FromColumn = "[NLDeletedNominalAccountID]" });
			_selectQuery.Joins.Add(new Join { JoinType = JoinTypeEnum.LeftJoin, ToTable = "[NLPendNominalTran]", ToColumn = "[UniqueReferenceNumber]", Comparison = ComparisonEnum.Equal, FromTable = "[TransactionHistory]", FromColumn = "[PostingURN]" });
			_selectQuery.Joins.Add(new Join { JoinType = JoinTypeEnum.LeftJoin, ToTable = "[NLPostedNominalTran]", ToColumn = "[UniqueReferenceNumber]", Comparison = ComparisonEnum.Equal, FromTable = "[TransactionHistory]", FromColumn = "[PostingURN]" });
			_selectQuery.Joins.Add(new Join { JoinType = JoinTypeEnum.LeftJoin, ToTable = "[NLNominalAccount]", ToTableAlias = "[NLPostedNominalAccount]", ToColumn = "[NLNominalAccountID]", Comparison = ComparisonEnum.Equal, FromTable = "[NLPostedNominalTran]", FromColumn = "[NLNominalAccountID]" });

			// Ordering by ID keeps all joined rows of one transaction next to each other, which
			// the merging in ProcessRow needs; if the rows were split up, the same ID would
			// produce two records.
			_selectQuery.OrderBy.Add(new Quaberia.Database.SqlBuilder.Objects.OrderBy { FieldName = "[TransactionHistory].[TransactionHistoryID]", SortOrder = SortingEnum.Ascending });

			// Registers the tables whose custom fields GetCustomFieldCollectionForConnectObject
			// attaches to each new record in ProcessRow.
			RegisterConnectObjectCustomFieldTables<StockTransaction>(new string[] { "TransactionHistory", "StockItem", "TransactionType", "TransactionGroup" });

		}

		protected override void ProcessRow(SqlDataReader row)
		{
			// OpLock and creation time are passed on for every row, including rows merged into a
			// record that already exists.
			UpdateWorkingOpLock(row.GetLong("TransactionHistoryOpLock"));

			UpdateWorkingDateTimeCreated(row.GetDateTime("TransactionHistoryDateTimeCreated"));

			string currentTransactionHistoryId = row.GetString("TransactionHistoryID").Trim();
			bool nominalUpdated = row.GetBool("NominalUpdated");
			// Example with rows A, A, B: the first A creates a record, the second A only adds
			// nominal data, and B serializes A and then starts a new record.
			if (_record == null || this.lastTransactionId != currentTransactionHistoryId)
			{
				if (_record != null)
				{
					this.SerializeCurrentRecord();
					_record = null;
				}

                this._record = new StockTransaction();

                this._record.UniqueId = currentTransactionHistoryId;
                this._record.StockCode = row.GetString("StockItemCode").Trim();
                this._record.Location = row.GetString("WarehouseName").Trim();
                this._record.Bin = row.GetString("BinName").Trim();
                this._record.StockTransactionDate = row.GetDateTime("TransactionDate");
                this._record.Reference = row.GetString("Reference").Trim();
                this._record.SecondReference = row.GetString("SecondReference").Trim();
                this._record.Qty = row.GetDouble("Quantity");
                this._record.CostPrice = row.GetDouble("UnitCostPrice");
                this._record.SalesPrice = row.GetDouble("UnitIssuePrice");
                this._record.Details = row.GetString("Memo").Trim();
                this._record.AnalysisCode1 = row.GetString("AnalysisCode1").Trim();
                this._record.AnalysisCode2 = row.GetString("AnalysisCode2").Trim();
                this._record.AnalysisCode3 = row.GetString("AnalysisCode3").Trim();
                this._record.CustomFields = this.GetCustomFieldCollectionForConnectObject(this._record);
                string transactionTypeName = row.GetString("TransactionTypeName").Trim();
                string transactionGroupName = row.GetString("TransactionGroupName").Trim();
                // The group is checked first: 'Goods In' gives Produced even when the type is
                // 'Write Off'; otherwise 'Write Off' gives WrittenOff, and everything else,
                // including a NULL group, gives Consumed.
                this._record.StockTransactionType = transactionGroupName == "Goods In" ? StockTransactionType.Produced : transactionTypeName == "Write Off" ? StockTransactionType.WrittenOff : StockTransactionType.Consumed;
				// The same column goes to ReasonCode for write-offs and to SourceAreaReference
				// otherwise; unlike the other string fields it is not trimmed.
				if (_record.StockTransactionType == StockTransactionType.WrittenOff)
				{
					_record.ReasonCode = row.GetString("SourceAreaReference");
				}
				else
				{
					_record.SourceAreaReference = row.GetString("SourceAreaReference");
				}
			}

			// Nominal accounts are read only when NominalUpdated is set; otherwise the row
			// contributes only its OpLock and creation time.
			if (nominalUpdated)
			{
				bool foundNominalValue = false;
				string sageInterfaceTableSuffix = string.Empty;
				// The four nominal sources are checked in a fixed order (Deferred, Historical,
				// Pend, Posted), and the first one with a non-null goods value is used for this
				// row.
				if (!row.IsDBNull(row.GetOrdinal("DeferredGoodsValue")))
				{
					foundNominalValue = true;
					sageInterfaceTableSuffix = "Deferred";
				}
				else if (!row.IsDBNull(row.GetOrdinal("HistoricalGoodsValue")))
				{
					foundNominalValue = true;
					sageInterfaceTableSuffix = "Historical";
				}
				else if (!row.IsDBNull(row.GetOrdinal("PendGoodsValue")))
				{
					foundNominalValue = true;
					sageInterfaceTableSuffix = "Pend";
				}
				else if (!row.IsDBNull(row.GetOrdinal("PostedGoodsValue")))
				{
					foundNominalValue = true;
					sageInterfaceTableSuffix = "Posted";
				}
				if (foundNominalValue)
				{
					// The suffix picks the column aliases from Configure; for example "Pend" reads
					// PendGoodsValue, PendAccountNumber, PendAccountCostCentre and
					// PendAccountDepartment.
					decimal goodsValue = row.GetDecimal(string.Format("{0}GoodsValue", sageInterfaceTableSuffix));
					string accountNumber = row.GetString(string.Format("{0}AccountNumber", sageInterfaceTableSuffix)).Trim();
					string accountCostCentre = row.GetString(string.Format("{0}AccountCostCentre", sageInterfaceTableSuffix)).Trim();
					string accountDepartment = row.GetString(string.Format("{0}AccountDepartment", sageInterfaceTableSuffix)).Trim();
					ReportingCategory reportingCategory = new ReportingCategory(accountNumber, accountCostCentre, accountDepartment);
					// The sign chooses the side: -25.00 sets the credit specification, while 25.00
					// or 0 sets the debit one. Across several rows for one transaction, each side
					// can be filled by a different row, and a later row overwrites the same side.
					if (goodsValue < 0)
					{
						_record.CreditNominalSpecification = reportingCategory;
					}
					else
					{
						_record.DebitNominalSpecification = reportingCategory;
					}
				}
			}

			// Saved only after the row is fully handled, so the next call compares against this
			// row's ID.
			this.lastTransactionId = currentTransactionHistoryId;
		}

		protected override void CustomProcessSerializeError(Exception exception)
		{
			// Logs only when both a log and a current record exist; the message describes the
			// record being serialized and does not include the exception text.
			if (_log != null && _record != null)
			{
				string msg = string.Format("Stock transaction for item '{0}' with reference '{1}' on date '{2}' could not be exported because it contains an invalid character", _record.StockCode, _record.Reference, _record.StockTransactionDate);
				_log.Error(msg);
			}
		}
	}
}
