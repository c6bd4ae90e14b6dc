/*
 * Exports posted sales-ledger customer transactions as Transaction objects, following the same
 * hook pattern as the other SDK export runtimes. The aliases let the code use the names
 * PersistentSLCustomerTran and PersistentSLCustomerTrans for Sage's posted-transaction types. New
 * records are selected by DateTimeCreated and changed records by OpLock. ProcessRecord builds each
 * Transaction from amounts, references and the trader transaction type, then runs a separate query
 * for a matching project entry. The external Id is keyed by the transaction's URN, not by its
 * primary key.
 */
using System;
using System.Collections.Generic;
using Sage.Accounting.Common;
using Sage.ObjectStore;
using WeltaFen.Objects;
using WeltaFen.Sage200V10.Helpers;
using Quaberia.Core.Attributes;
using static Quaberia.Core.RunTime;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Database.SqlBuilder.Objects;
using PersistentSLCustomerTran = Sage.Accounting.PersistentSLPostedCustomerTran;
using PersistentSLCustomerTrans = Sage.Accounting.PersistentSLPostedCustomerTrans;
using PersistentPCProjectEntry = Sage.Accounting.PersistentPCProjectEntry;
using PersistentPCProjectEntries = Sage.Accounting.PersistentPCProjectEntries;

namespace WeltaFen.Sage200V10
{
    public class ExportTransactionsV2Runtime : BaseSdkExportTaskRuntime<PersistentSLCustomerTran, Transaction>
    {
        protected override void Initialise()
        {
            // Custom fields are drawn from the transaction's own table and from the customer
            // account, transaction type and bank account tables it references.
            RegisterConnectObjectCustomFieldTables<Transaction>(new[] { "SLPostedCustomerTran", "SLCustomerAccount", "SYSTraderTranType", "CBAccount"});
        }

        internal override PersistentObjectCollection GetCollection()
        {
            return new PersistentSLCustomerTrans();
        }

        internal override string GetKeyFilterProperty()
        {
            return "SLPostedCustomerTran";
        }

        internal override List<WhereClause> GetNewFilters(PersistentObjectCollection collection)
        {
            List<WhereClause> whereClauses = new List<WhereClause>();
            WhereClause whereClause = new WhereClause();
            List<Where> clauses = whereClause.Where;

            clauses.Add(new Where
            {
                FieldName = "SLPostedCustomerTran.DateTimeCreated",
                Comparison = ComparisonEnum.GreaterOrEquals,
                LiteralValue = false,
                Value = ExportSettings.DateTimeCreated
            });

            whereClauses.Add(whereClause);

            return whereClauses;
        }

        internal override List<WhereClause> GetModifiedFilters(PersistentObjectCollection collection)
        {
            List<WhereClause> whereClauses = new List<WhereClause>();
            WhereClause whereClause = new WhereClause();
            List<Where> clauses = whereClause.Where;
            
            clauses.Add(new Where
            {
                FieldName = "SLPostedCustomerTran.OpLock",
                Comparison = ComparisonEnum.GreaterThan,
                LiteralValue = true,
                Value = GetTaskOpLockValueForQuery()
            });

            whereClauses.Add(whereClause);

            return whereClauses;
        }

        internal override string GetElementName()
        {
            return "Transactions";
        }

        internal override Transaction ProcessRecord(PersistentSLCustomerTran postedCustomerTran)
        {
            var uniqueId = postedCustomerTran.PrimaryKey.Value.ToString();

            // Amounts are made absolute, so the sign is dropped. For example, goods 120 and tax 20
            // give NetAmount 100, and -120 with -20 also gives 100. With 50 allocated,
            // OutstandingAmount is |120 - 50| = 70. BankReference is null when there is no
            // CBAccount. SecondReference fills both SecondReference and PaymentReference.
            Transaction transaction = new Transaction
            {
                UniqueId = uniqueId,
                AccountReference = postedCustomerTran.SLCustomerAccount.CustomerAccountNumber,
                BankReference = postedCustomerTran.CBAccount?.AccountCode,
                NetAmount = (double)Math.Abs(postedCustomerTran.GoodsValueInAccountCurrency - postedCustomerTran.TaxValue),
                OutstandingAmount = (double)Math.Abs(postedCustomerTran.GoodsValueInAccountCurrency - postedCustomerTran.AllocatedValue),
                Reference = postedCustomerTran.TransactionReference,
                SecondReference = postedCustomerTran.SecondReference,
                PaymentReference = postedCustomerTran.SecondReference,
                TaxAmount = (double)Math.Abs(postedCustomerTran.TaxValue),
                TransactionDate = postedCustomerTran.TransactionDate,
                TransactionNumber = postedCustomerTran.UniqueReferenceNumber.ToString(),
                TransactionType = TransactionHelper.GetTransactionType(postedCustomerTran.SYSTraderTranType.Name, true)
            };

            // This query runs once for every exported transaction.
            PersistentPCProjectEntry projectEntry = GetProjectEntry(postedCustomerTran);

            // When no project entry matches, ProjectRef and ProjectItem are left unset.
            if (projectEntry != null)
            {
                transaction.ProjectRef = projectEntry.ProjectCode;
                transaction.ProjectItem = projectEntry.ProjectItem.Code;
            }

            // The Id is set last. It is looked up with TransactionNumber, which is the URN string,
            // and it receives the already populated transaction object.
            transaction.Id = Truth.GetExternalId(transaction, transaction.TransactionNumber, Parent.Id);

            AddCustomFieldCollectionToConnectObject(postedCustomerTran, transaction);
            UpdateWorkingOpLock(postedCustomerTran.OpLock);
            UpdateWorkingCreatedDate(postedCustomerTran.DateTimeCreated);
            
            return transaction;
        }

        /// <summary>
        /// Finds the project entries whose SourceEntry equals this transaction's primary key. A
        /// fresh collection is used and its filters are cleared first, so only this filter applies.
        /// When several entries match, only First is returned, and the caller treats a null result
        /// as no entry.
        /// </summary>
        private PersistentPCProjectEntry GetProjectEntry(PersistentSLCustomerTran postedCustomerTran)
        {
            PersistentPCProjectEntries projectEntries = new PersistentPCProjectEntries();

            projectEntries.Query.Filters.Clear();
            projectEntries.Query.Filters.Add(new Filter("SourceEntry", postedCustomerTran.PrimaryKey.Value));
            projectEntries.Query.Find();

            return projectEntries.First;
        }

        protected override void CustomProcessSerializeError(Transaction record, Exception exception)
        {
            // The failing record is identified by its URN (TransactionNumber), and the exception
            // itself is not logged.
            var errorMessage = String.Format("Transaction with URN {0} could not be exported because it contains an invalid character", record.TransactionNumber);
            Parent.Log.Error(errorMessage);
        }
    }
}
