/*
 * Converts posted purchase ledger supplier transactions from Sage 200 into Transaction objects for
 * export, supplying the hooks that the base export runtime overrides. New records are picked by
 * creation time, and modified records by an OpLock value compared with the task's stored value.
 * For each record, ProcessRecord copies ledger fields, looks up an optional project entry, builds
 * an external id and attaches custom fields. It then passes the record's OpLock and creation time
 * to the working values.
 */
using System;
using System.Collections.Generic;
using WeltaFen.Sage200V12.Helpers;
using WeltaFen.Sage200V10.Helpers;
using Quaberia.Core;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Database.SqlBuilder.Objects;
using Sage.Accounting;
using Sage.ObjectStore;
using Quaberia.Core.Extensions;
using Transaction = WeltaFen.Objects.Transaction;

namespace WeltaFen.Sage200V12
{
    public class ExportPurchaseTransactionsV2Runtime : BaseSdkExportTaskRuntime<PersistentPLPostedSupplierTran, Transaction>
    {
        protected override void Initialise()
        {
            // Registers the same four tables that ProcessRecord reads through the transaction and
            // its supplier account, transaction type and cash book account.
            this.RegisterConnectObjectCustomFieldTables<WeltaFen.Objects.Transaction>("PLPostedSupplierTran", "PLSupplierAccount", "SYSTraderTranType", "CBAccount");
        }

        internal override PersistentObjectCollection GetCollection()
        {
            return new PersistentPLPostedSupplierTrans();
        }

        internal override string GetKeyFilterProperty()
        {
            return "PLPostedSupplierTran";
        }

        internal override List<WhereClause> GetNewFilters(PersistentObjectCollection collection)
        {
            List<WhereClause> filter = new List<WhereClause>();
            var whereClause = new WhereClause
            {
                Where =
                {
                    new Where
                    {
                        // The bound is inclusive, so a record created exactly at the stored time
                        // is picked up again on the next run.
                        FieldName = $"PLPostedSupplierTran.DateTimeCreated",
                        Comparison = ComparisonEnum.MoreThanOrEqualTo,
                        LiteralValue = false,
                        Value = ExportSettings.DateTimeCreated
                    }
                }
            };

            filter.Add(whereClause);

            return filter;
        }

        internal override List<WhereClause> GetModifiedFilters(PersistentObjectCollection collection)
        {
            List<WhereClause> filter = new List<WhereClause>();
            var whereClause = new WhereClause
            {
                Where =
                {
                    new Where
                    {
                        // Unlike the creation filter, this comparison is strict, so a record whose
                        // OpLock equals the task value is not returned as modified.
                        FieldName = $"PLPostedSupplierTran.OpLock",
                        Comparison = ComparisonEnum.MoreThan,
                        LiteralValue = true,
                        Value = GetTaskOpLockValueForQuery()
                    }
                }
            };

            filter.Add(whereClause);

            return filter;
        }

        internal override string GetElementName()
        {
            return "Transactions";
        }

        internal override Transaction ProcessRecord(PersistentPLPostedSupplierTran postedSupplierTran)
        {
            var primaryKeyValue = postedSupplierTran.PrimaryKey.Value.ToString();
            var connectObject = new Transaction()
            {
                UniqueId = primaryKeyValue,
                AccountReference = postedSupplierTran.PLSupplierAccount.SupplierAccountNumber,
                BankReference = postedSupplierTran.CBAccount?.AccountCode,
                NetAmount = (double)Math.Abs(postedSupplierTran.GoodsValueInAccountCurrency - postedSupplierTran.TaxValue),
                OutstandingAmount = (double)Math.Abs(postedSupplierTran.GoodsValueInAccountCurrency - postedSupplierTran.AllocatedValue),
                Reference = postedSupplierTran.TransactionReference,
                SecondReference = postedSupplierTran.SecondReference,
                PaymentReference = postedSupplierTran.SecondReference,
                TaxAmount = (double)Math.Abs(postedSupplierTran.TaxValue),
                TransactionDate = postedSupplierTran.TransactionDate,
                TransactionNumber = postedSupplierTran.UniqueReferenceNumber.ToString(),
                TransactionType = TransactionHelper.GetTransactionType(postedSupplierTran.SYSTraderTranType.Name, false)
            };

            // The project entry is optional, and the project fields stay unset when no entry
            // matches.
            var projectEntry = GetProjectEntry(postedSupplierTran);

            if (projectEntry != null)
            {
                connectObject.ProjectRef = projectEntry.ProjectCode;
                connectObject.ProjectItem = projectEntry.ProjectItem.Code;
            }
            // The external id is built from the transaction number (the URN), not from the primary
            // key stored in UniqueId.
            connectObject.Id = Truth.GetExternalId(connectObject, connectObject.TransactionNumber, this.Parent.Id);

            this.AddCustomFieldCollectionToConnectObject(postedSupplierTran, connectObject);
            // Each processed record passes its OpLock and creation time to these updates, so the
            // next run's filters can start from the latest values seen.
            this.UpdateWorkingOpLock(postedSupplierTran.OpLock);
            this.UpdateWorkingCreatedDate(postedSupplierTran.DateTimeCreated);

            return connectObject;
        }

        private PersistentPCProjectEntry GetProjectEntry(PersistentPLPostedSupplierTran postedSupplierTran)
        {
            var query = new PersistentPCProjectEntries();

            // Clearing the filters first means the lookup matches only on this transaction's
            // primary key.
            query.Query.Filters.Clear();
            query.Query.Filters.Add(new Filter("SourceEntry", postedSupplierTran.PrimaryKey.Value));
            query.Query.Find();

            // Takes the first matching entry, and the null check in ProcessRecord shows the caller
            // expects null when nothing matches.
            return query.First;
        }

        protected override void CustomProcessSerializeError(Transaction record, Exception exception)
        {
            // The record is identified by its URN in the log, which is the same value used to
            // build its external id.
            var objectFailedMessage = $"Transaction with URN {record.TransactionNumber} could not be exported because it contains an invalid character";

            Parent.Log.Error(objectFailedMessage);
        }
    }
}
