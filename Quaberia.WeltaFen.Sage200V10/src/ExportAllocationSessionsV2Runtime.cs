using System;
using System.Collections.Generic;
using System.Globalization;
using Sage.Accounting;
using Sage.ObjectStore;
using WeltaFen.Objects;
using WeltaFen.Sage200V10.Helpers;
using static Quaberia.Core.RunTime;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Database.SqlBuilder.Objects;

namespace WeltaFen.Sage200V10
{
    /// <summary>
    /// Exports each customer allocation header as one session, with its allocation transactions
    /// nested beneath it.
    /// </summary>
    public class ExportAllocationSessionsV2Runtime : BaseSdkExportTaskRuntime<PersistentSLAllocationHeader, AllocationSession>
    {
        protected override void Initialise()
        {
            // Transaction custom fields are read from the allocation line and from the posted
            // customer transaction it allocates.
            RegisterConnectObjectCustomFieldTables<AllocationTransaction>(new[] { "SLAllocationTran", "SLPostedCustomerTran" });
            RegisterConnectObjectCustomFieldTables<AllocationSession>(new[] { "SLAllocationHeader" });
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
            List<WhereClause> whereClauses = new List<WhereClause>();
            WhereClause whereClause = new WhereClause();
            List<Where> clauses = whereClause.Where;

            clauses.Add(new Where
            {
                FieldName = "SLAllocationHeader.DateTimeCreated",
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
                FieldName = "SLAllocationHeader.OpLock",
                Comparison = ComparisonEnum.GreaterThan,
                LiteralValue = true,
                Value = GetTaskOpLockValueForQuery()
            });

            whereClauses.Add(whereClause);

            return whereClauses;
        }

        internal override string GetElementName()
        {
            return "AllocationSessions";
        }

        internal override AllocationSession ProcessRecord(PersistentSLAllocationHeader allocationHeader)
        {
            var uniqueId = allocationHeader.PrimaryKey.Value.ToString();

            AllocationSession allocationSession = new AllocationSession
            {
                UniqueId = uniqueId,
                AccountReference = allocationHeader.SLCustomerAccount.CustomerAccountNumber,
                AllocationType = (AllocationType)allocationHeader.SLAllocationTypeDbKey.ToInt32(CultureInfo.InvariantCulture.NumberFormat),
                AllocationDate = allocationHeader.AllocationDate,
                AllocationTransactions = new AllocationTransactionCollection()
            };

            ReadExternalIdFromTruth(ref allocationSession);
            AddCustomFieldCollectionToConnectObject(allocationHeader, allocationSession);

            foreach (PersistentSLAllocationTran allocationTran in allocationHeader.SLAllocationTrans)
            {
                allocationSession.AllocationTransactions.Add(ProcessAllocationTransaction(allocationTran));
            }

            UpdateWorkingOpLock(allocationHeader.OpLock);
            UpdateWorkingCreatedDate(allocationHeader.DateTimeCreated);

            return allocationSession;
        }

        /// <summary>
        /// Converts an allocation line of the session, with the posted transaction it allocates.
        /// </summary>
        private AllocationTransaction ProcessAllocationTransaction(PersistentSLAllocationTran allocationTran)
        {
            AllocationTransaction allocationTransaction = new AllocationTransaction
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

            // External ids are matched by transaction number, as the exported transactions hold them.
            if (!string.IsNullOrEmpty(allocationTransaction.UniqueId))
            {
                allocationTransaction.Id = Truth.GetExternalId(new Transaction(), allocationTransaction.TransactionNumber, Parent.Id);
            }

            AddCustomFieldCollectionToConnectObject(allocationTran, allocationTransaction);

            return allocationTransaction;
        }

        protected override void CustomProcessSerializeError(AllocationSession record, Exception exception)
        {
            var errorMessage = String.Format("Allocation session for A/C ref {0} allocated on {1}, containing transaction with URN {2} could not be exported because it contains an invalid character", record.AccountReference, record.AllocationDate, record.AllocationTransactions[0].TransactionNumber);
            Parent.Log.Error(errorMessage);
        }
    }
}
