/*
 * Exports posted customer transactions as Transaction records. Configure builds a query over
 * SLPostedCustomerTran joined to its customer account, transaction type and optional bank account.
 * It adds an OpLock filter and a creation-time filter taken from ExportSettings, and registers the
 * custom field tables. ProcessRow maps each row to a Transaction, derives its external Id from the
 * URN and its type from the type name, then serializes it; CustomProcessSerializeError logs the
 * URN if that fails.
 */
using System;
using System.Collections.Generic;
using WeltaFen.Objects;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using WeltaFen.Sage200V12.Helpers;
using WeltaFen.Sage200V10.Helpers;
using Quaberia.Core;
using Quaberia.Database.SqlBuilder;
using Quaberia.Database.SqlBuilder.Enums;

namespace WeltaFen.Sage200V12
{
    /// <summary>
    /// Follows the same pattern as ExportSuppliers: the aliases set in Configure are the column
    /// names ProcessRow reads from each row.
    /// </summary>
    [Serializable]
    [Quaberia.Core.Attributes.HelpLink("sage-200/export-transactions.html")]
    public class ExportTransactions : BaseExportTask<Transaction>
    {
        public ExportTransactions() : base("Transactions", "transactions")
        {
            // Name of export task
            Name = "Export Sales Transactions";
        }

        protected override void Configure()
        {
            // OpLock is converted to bigint here and in the select list, so the filter and
            // ProcessRow's GetLong use the same numeric form.
            _modifiedWhere = new List<Database.SqlBuilder.Objects.WhereClause>
            {
                {
                    new Quaberia.Database.SqlBuilder.Objects.WhereClause
                    {
                        Where = new List<Database.SqlBuilder.Objects.Where>
                        {
                            new Database.SqlBuilder.Objects.Where
                            {
                                FieldName = "CONVERT(bigint, [SLPostedCustomerTran].[OpLock])",
                                Comparison = Quaberia.Database.SqlBuilder.Enums.ComparisonEnum.GreaterThan,
                                LiteralValue = true,
                                Value = ExportSettings.OpLockQueryValue
                            },
                        }
                    }
                },
            };

            // Matches transactions created at or after ExportSettings.DateTimeCreated, including
            // one created exactly at that time.
            _newWhere = new List<Quaberia.Database.SqlBuilder.Objects.WhereClause>
            {
                {
                    new Quaberia.Database.SqlBuilder.Objects.WhereClause
                    {
                        Where = new List<Database.SqlBuilder.Objects.Where>
                        {
                            new Database.SqlBuilder.Objects.Where
                            {
                                FieldName = "[SLPostedCustomerTran].[DateTimeCreated]",
                                Comparison = Quaberia.Database.SqlBuilder.Enums.ComparisonEnum.GreaterThanOrEqual,
                                LiteralValue = false,
                                Value = ExportSettings.DateTimeCreated
                            }
                        }
                    }
                }
            };

            _selectQuery = new SelectQuery();
            _selectQuery.Columns.Add("[SLPostedCustomerTran].[SLPostedCustomerTranID] AS [Id]");
            _selectQuery.Columns.Add("[SLCustomerAccount].[CustomerAccountNumber] AS [AccountReference]");
            _selectQuery.Columns.Add("[CBAccount].[AccountCode] AS [BankReference]");
            // NetAmount is goods value minus tax with the sign dropped: goods -120 and tax -20
            // give ABS(-100) = 100, the same as goods 120 and tax 20.
            _selectQuery.Columns.Add("ABS([SLPostedCustomerTran].[GoodsValueInAccountCurrency] - [SLPostedCustomerTran].[TaxValue]) AS [NetAmount]");
            _selectQuery.Columns.Add("[SLPostedCustomerTran].[UniqueReferenceNumber] AS [URN]");
            _selectQuery.Columns.Add("[SLPostedCustomerTran].[SecondReference] AS [PaymentReference]");
            _selectQuery.Columns.Add("[SLPostedCustomerTran].[TransactionReference] AS [Reference]");
            _selectQuery.Columns.Add("ABS([SLPostedCustomerTran].[TaxValue]) AS [TaxAmount]");
            // OutstandingAmount is goods value less allocated value, also unsigned: 120 goods with
            // 50 allocated gives 70, and -120 with -50 also gives 70.
            _selectQuery.Columns.Add("ABS([SLPostedCustomerTran].[GoodsValueInAccountCurrency] - [SLPostedCustomerTran].[AllocatedValue]) AS [OutstandingAmount]");
            _selectQuery.Columns.Add("[SLPostedCustomerTran].[TransactionDate]");
            _selectQuery.Columns.Add("[SYSTraderTranType].[Name] as [TransactionType]");
            _selectQuery.Columns.Add("CONVERT(bigint, [SLPostedCustomerTran].[OpLock]) AS [OpLock]");
            _selectQuery.Columns.Add("[SLPostedCustomerTran].[DateTimeCreated]");
            _selectQuery.Tables.Add("[SLPostedCustomerTran]");
            // The inner joins drop transactions without a matching customer account or transaction
            // type; the full outer join to CBAccount keeps transactions with no bank account,
            // leaving BankReference NULL.
            _selectQuery.Joins.Add(new Database.SqlBuilder.Objects.Join { JoinType = Quaberia.Database.SqlBuilder.Enums.JoinTypeEnum.InnerJoin, ToTable = "[SLCustomerAccount]", ToColumn = "[SLCustomerAccountID]", Comparison = Quaberia.Database.SqlBuilder.Enums.ComparisonEnum.EqualTo, FromTable = "[SLPostedCustomerTran]", FromColumn = "[SLCustomerAccountID]" });
            _selectQuery.Joins.Add(new Database.SqlBuilder.Objects.Join { JoinType = Quaberia.Database.SqlBuilder.Enums.JoinTypeEnum.InnerJoin, ToTable = "[SYSTraderTranType]", ToColumn = "[SYSTraderTranTypeID]", Comparison = Quaberia.Database.SqlBuilder.Enums.ComparisonEnum.EqualTo, FromTable = "[SLPostedCustomerTran]", FromColumn = "[SYSTraderTranTypeID]" });
            _selectQuery.Joins.Add(new Database.SqlBuilder.Objects.Join { JoinType = Quaberia.Database.SqlBuilder.Enums.JoinTypeEnum.FullOuterJoin, ToTable = "[CBAccount]", ToColumn = "[CBAccountID]", Comparison = Quaberia.Database.SqlBuilder.Enums.ComparisonEnum.EqualTo, FromTable = "[SLPostedCustomerTran]", FromColumn = "[CBAccountID]" });

            // Registers these tables for Transaction custom fields;
            // GetCustomFieldCollectionForConnectObject in ProcessRow depends on this registration.
            RegisterConnectObjectCustomFieldTables<Transaction>("SLPostedCustomerTran", "SLCustomerAccount", "SYSTraderTranType", "CBAccount");
        }

        /// <summary>
        /// Builds and serializes one Transaction per result row, reading each column by the alias
        /// set in Configure.
        /// </summary>
        protected override void ProcessRow(System.Data.SqlClient.SqlDataReader row)
        {
            // Handed to the base task first, so the row's OpLock and creation time are passed on
            // even if mapping or serialization throws afterwards.
            UpdateWorkingOpLock(row.GetLong("OpLock"));
            UpdateWorkingDateTimeCreated(row.GetDateTime("DateTimeCreated"));

            _record = new Transaction
            {
                UniqueId = row.GetString("Id"),
                AccountReference = row.GetString("AccountReference"),
                BankReference = row.GetString("BankReference"),
                NetAmount = row.GetDouble("NetAmount"),
                OutstandingAmount = row.GetDouble("OutstandingAmount"),
                Reference = row.GetString("Reference"),
                PaymentReference = row.GetString("PaymentReference"),
                TaxAmount = row.GetDouble("TaxAmount"),
                TransactionDate = row.GetDateTime("TransactionDate"),
                TransactionNumber = row.GetString("URN")
            };
            // Needs TransactionNumber, so it must follow the initializer; the Id comes from Truth
            // using the URN and the parent task's Id.
            _record.Id = Truth.GetExternalId(_record, _record.TransactionNumber, Parent.Id);
            // The SYSTraderTranType name selected as TransactionType goes through
            // TransactionHelper.GetTransactionType before it is stored on the record.
            _record.TransactionType = TransactionHelper.GetTransactionType(row.GetString("TransactionType"), true);

            _record.CustomFields = GetCustomFieldCollectionForConnectObject(_record);

            // _record is still set during serialization, which is what CustomProcessSerializeError
            // checks before logging.
            SerializeCurrentRecord();

            // Clearing the record stops CustomProcessSerializeError from logging until the next
            // row sets it again.
            _record = null;
        }

        /// <summary>
        /// Writes an error naming the URN of the transaction being exported; nothing is logged
        /// without a log or a current record, and the exception is not rethrown here.
        /// </summary>
        protected override void CustomProcessSerializeError(Exception exception)
        {
            if (_log != null && _record != null)
            {
                string errorText = string.Format("Transaction with URN {0} could not be exported because it contains an invalid character", _record.TransactionNumber);
                _log.Error(errorText);
            }
        }
    }
}
