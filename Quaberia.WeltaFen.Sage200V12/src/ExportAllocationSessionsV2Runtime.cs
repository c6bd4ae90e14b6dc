/*
 * Exports Sage 200 sales ledger allocation headers as AllocationSession objects, each carrying its
 * allocation transactions. The base runtime is given the header collection, the SLAllocationHeader
 * key table and two filter sets. One set selects headers created on or after the configured
 * creation time, and the other selects headers whose OpLock is greater than the task's stored
 * value. ProcessRecord maps one header, attaches its external id and custom fields, and converts
 * each allocation line through ProcessAllocationTransaction. It then reports the header's OpLock
 * and creation time to the base runtime's working state, and custom field tables must already be
 * registered in Initialise.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Sage.Accounting;
using Sage.ObjectStore;
using WeltaFen.Objects;
using WeltaFen.Sage200V12.Helpers;
using WeltaFen.Sage200V10.Helpers;
using Quaberia.Core;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Database.SqlBuilder.Objects;

namespace WeltaFen.Sage200V12
{
    public class ExportAllocationSessionsV2Runtime : BaseSdkExportTaskRuntime<PersistentSLAllocationHeader, AllocationSession>
    {
        protected override void Initialise()
        {
            // Two tables are registered for transactions, matching the two sources
            // ProcessAllocationTransaction reads from: the allocation line itself and the posted
            // customer transaction it references.
            RegisterConnectObjectCustomFieldTables<AllocationTransaction>(new string[] { "SLAllocationTran", "SLPostedCustomerTran" });
            RegisterConnectObjectCustomFieldTables<AllocationSession>(new string[] { "SLAllocationHeader" });
        }

        internal override PersistentObjectCollection GetCollection()
        {
            return new PersistentSLAllocationHeaders();
        }

        internal override string GetKeyFilterProperty()
        {
            return "SLAllocationHeader";
        }

        internal override List<WhereClause> GetNewFilters(PersistentObjectCollection collection)
        {
            List<WhereClause> wheres = new List<WhereClause>();
            WhereClause singleWhereClause = new WhereClause();

            // The creation-time boundary uses >=, so a header created at exactly the configured
            // time matches the new-record filter; LiteralValue is false here, unlike the OpLock
            // filter.
            singleWhereClause.Where.Add(new Where
            {
                FieldName = "SLAllocationHeader.DateTimeCreated",
                Comparison = ComparisonEnum.GreaterThanOrEqual,
                LiteralValue = false,
                Value = ExportSettings.DateTimeCreated
            });

            wheres.Add(singleWhereClause);

            return wheres;
        }

        internal override List<WhereClause> GetModifiedFilters(PersistentObjectCollection collection)
        {
            List<WhereClause> wheres = new List<WhereClause>();
            WhereClause singleWhereClause = new WhereClause();

            // Modified headers are those whose OpLock is strictly greater than the task's stored
            // value, so a header whose OpLock equals it does not match.
            singleWhereClause.Where.Add(new Where
            {
                FieldName = "SLAllocationHeader.OpLock",
                Comparison = ComparisonEnum.GreaterThan,
                LiteralValue = true,
                Value = GetTaskOpLockValueForQuery()
            });

            wheres.Add(singleWhereClause);

            return wheres;
        }

        internal override string GetElementName()
        {
            return "AllocationSessions";
        }

        internal override AllocationSession ProcessRecord(PersistentSLAllocationHeader allocationHeader)
        {
            // The primary key text becomes the session UniqueId; Id is not set in the initialiser
            // but left to ReadExternalIdFromTruth, which receives the session by ref.
            var uniqueId = allocationHeader.PrimaryKey.Value.ToString();
            // AllocationType is the allocation type key converted to an integer with invariant
            // number format and cast to the enum, so a key of 2 becomes the enum member whose
            // value is 2.
            var allocationSession = new AllocationSession
            {
                UniqueId = uniqueId,
                AccountReference = allocationHeader.SLCustomerAccount.CustomerAccountNumber,
                AllocationType = (AllocationType)allocationHeader.SLAllocationTypeDbKey.ToInt32(CultureInfo.InvariantCulture.NumberFormat),
                AllocationDate = allocationHeader.AllocationDate,
                AllocationTransactions = new AllocationTransactionCollection()
            };

            ReadExternalIdFromTruth(ref allocationSession);
            AddCustomFieldCollectionToConnectObject(allocationHeader, allocationSession);

            // Each allocation line becomes one AllocationTransaction, added in the order the
            // header's SLAllocationTrans collection yields them.
            foreach (PersistentSLAllocationTran allocationTran in allocationHeader.SLAllocationTrans)
            {
                allocationSession.AllocationTransactions.Add(ProcessAllocationTransaction(allocationTran));
            }

            // Reached only after mapping succeeds, so a header that throws earlier does not
            // advance the working OpLock or creation time; these are the same columns the two
            // filters compare against.
            UpdateWorkingOpLock(allocationHeader.OpLock);
            UpdateWorkingCreatedDate(allocationHeader.DateTimeCreated);

            return allocationSession;
        }

        /// <summary>
        /// Converts information contained within an instance of the type: <see cref="PersistentSLAllocationTran"/> into 
        /// an instance of the type: <see cref="AllocationTransaction"/> 
        /// </summary>
        /// <param name="allocationTran">Represents an allocation transaction object belonging to a customer or supplier allocation session</param>
        private AllocationTransaction ProcessAllocationTransaction(PersistentSLAllocationTran allocationTran)
        {
            // Most fields come from the posted customer transaction the allocation line refers to,
            // but AllocationValue is the amount allocated on this line; both money values are cast
            // to double.
            var allocationTransaction = new AllocationTransaction()
            {
                UniqueId = allocationTran.SLPostedCustomerTran.PrimaryKey.Value.ToString(),
                TransactionNumber = allocationTran.SLPostedCustomerTran.UniqueReferenceNumber.ToString(),
                Reference = allocationTran.SLPostedCustomerTran.TransactionReference,
                SecondReference = allocationTran.SLPostedCustomerTran.SecondReference,
                TransactionType = TransactionHelper.GetTransactionType(allocationTran.SLPostedCustomerTran.SYSTraderTranType.Name, true),
                TransactionDate = allocationTran.SLPostedCustomerTran.TransactionDate,
                Value = (double)allocationTran.SLPostedCustomerTran.GoodsValueInAccountCurrency,
                AllocationValue = (double)allocationTran.AllocationValue
            };

            // The external Id is looked up only when UniqueId is non-empty, and it is keyed by the
            // transaction number (URN) rather than the primary key, against a Transaction object
            // and the parent task's Id.
            if (!string.IsNullOrEmpty(allocationTransaction.UniqueId))
            {
                allocationTransaction.Id = Truth.GetExternalId(new Objects.Transaction(), allocationTransaction.TransactionNumber, Parent.Id);
            }

            AddCustomFieldCollectionToConnectObject(allocationTran, allocationTransaction);

            return allocationTransaction;
        }

        /// <summary>
        /// Log an error when a serialize error occurs.
        /// </summary>
        /// <param name="record">The allocation session containing invalid data.</param>
        /// <param name="exception">The exception details.</param>
        protected override void CustomProcessSerializeError(AllocationSession record, Exception exception)
        {
            // The message identifies the session by account reference, allocation date and the URN
            // of its first transaction.
            var message = $"Allocation session for A/C ref {record.AccountReference} allocated on {record.AllocationDate}, containing transaction with URN {record.AllocationTransactions[0].TransactionNumber} could not be exported because it contains an invalid character";

            Parent.Log.Error(message);
        }
    }
}
