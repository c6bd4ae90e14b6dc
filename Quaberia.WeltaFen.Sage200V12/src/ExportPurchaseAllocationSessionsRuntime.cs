/*
 * Exports Sage 200 purchase ledger allocation headers as AllocationSession objects, each carrying
 * the allocation lines that belong to it. The collection comes from GetCollection and is filtered
 * by GetNewFilters (creation time) or GetModifiedFilters (OpLock). Each header passes through
 * ProcessRecord, which maps its fields, reads its external id and custom fields, and maps every
 * allocation line through ProcessAllocationTransaction. The header's OpLock and creation time are
 * then passed to UpdateWorkingOpLock and UpdateWorkingCreatedDate. Serialization failures are
 * logged with the account, the date and the first line's transaction number.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using WeltaFen.Objects;
using Quaberia.Core;
using Sage.Accounting;
using WeltaFen.Sage200V12.Helpers;
using WeltaFen.Sage200V10.Helpers;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Database.SqlBuilder.Objects;

namespace WeltaFen.Sage200V12
{
    /// <summary>
    /// Each PersistentPLAllocationHeader becomes one AllocationSession, and each of its
    /// PLAllocationTrans becomes one AllocationTransaction.
    /// </summary>
    public class ExportPurchaseAllocationSessionsRuntime : BaseSdkExportTaskRuntime<PersistentPLAllocationHeader, AllocationSession>
    {
        #region *** Export methods ***

        protected override void Initialise()
        {
            // Custom fields for an allocation line come from two tables: the allocation line
            // itself and the posted supplier transaction it allocates.
            RegisterConnectObjectCustomFieldTables<AllocationTransaction>(new[] { "PLAllocationTran", "PLPostedSupplierTran" });
            RegisterConnectObjectCustomFieldTables<AllocationSession>(new[] { "PLAllocationHeader" });
        }

        /// <summary>
        /// The headers read here are the records handed one by one to ProcessRecord.
        /// </summary>
        internal override Sage.ObjectStore.PersistentObjectCollection GetCollection()
        {
            return new Sage.Accounting.PersistentPLAllocationHeaders();
        }

        internal override string GetKeyFilterProperty()
        {
            return "PLAllocationHeader";
        }

        /// <summary>
        /// New headers are those created at or after ExportSettings.DateTimeCreated.
        /// GreaterThanOrEqual means a header created exactly at that stored time matches again.
        /// </summary>
        internal override List<WhereClause> GetNewFilters(Sage.ObjectStore.PersistentObjectCollection collection)
        {
            var result = new List<WhereClause>();
            var whereClause = new WhereClause();

            whereClause.Where.Add(new Where
            {
                FieldName = "PLAllocationHeader.DateTimeCreated",
                Comparison = ComparisonEnum.GreaterThanOrEqual,
                LiteralValue = false,
                Value = ExportSettings.DateTimeCreated
            });

            result.Add(whereClause);
            return result;
        }

        /// <summary>
        /// Modified headers are those whose OpLock is strictly above the task's stored value.
        /// Unlike the creation-date filter, this Where sets LiteralValue to true.
        /// </summary>
        internal override List<WhereClause> GetModifiedFilters(Sage.ObjectStore.PersistentObjectCollection collection)
        {
            var result = new List<WhereClause>();
            var whereClause = new WhereClause();

            whereClause.Where.Add(new Where
            {
                FieldName = "PLAllocationHeader.OpLock",
                Comparison = ComparisonEnum.GreaterThan,
                LiteralValue = true,
                Value = GetTaskOpLockValueForQuery()
            });

            result.Add(whereClause);
            return result;
        }

        internal override String GetElementName()
        {
            return "AllocationSessions";
        }

        internal override AllocationSession ProcessRecord(PersistentPLAllocationHeader allocationHeader)
        {
            // The header's primary key, as text, becomes the session UniqueId.
            var id = allocationHeader.PrimaryKey.Value.ToString();
            var allocationSession = new AllocationSession
            {
                UniqueId = id,
                AccountReference = allocationHeader.PLSupplierAccount.SupplierAccountNumber,
                AllocationType = PLAllocationTypeIDToAllocationType(allocationHeader.PLAllocationTypeDbKey.ToInt32(CultureInfo.InvariantCulture.NumberFormat)),
                AllocationDate = allocationHeader.AllocationDate,
                AllocationTransactions = new AllocationTransactionCollection()
            };

            // This runs after UniqueId is set. The session is passed by ref, so the call may
            // replace the object itself.
            ReadExternalIdFromTruth(ref allocationSession);
            AddCustomFieldCollectionToConnectObject(allocationHeader, allocationSession);

            // Lines are added in the order PLAllocationTrans enumerates them.
            foreach (PersistentPLAllocationTran plAllocation in allocationHeader.PLAllocationTrans)
            {
                allocationSession.AllocationTransactions.Add(ProcessAllocationTransaction(plAllocation));
            }

            // Both values are updated only after every line has been mapped, so an exception while
            // mapping a line leaves them unchanged for this header.
            UpdateWorkingOpLock(allocationHeader.OpLock);
            UpdateWorkingCreatedDate(allocationHeader.DateTimeCreated);

            return allocationSession;
        }

        private AllocationTransaction ProcessAllocationTransaction(PersistentPLAllocationTran allocationTran)
        {
            // All fields are read from the posted supplier transaction except AllocationValue,
            // which is the amount allocated on this line. Both decimals are cast to double.
            var transaction = new AllocationTransaction
            {
                UniqueId = allocationTran.PLPostedSupplierTran.PrimaryKey.Value.ToString(),
                TransactionNumber = allocationTran.PLPostedSupplierTran.UniqueReferenceNumber.ToString(),
                Reference = allocationTran.PLPostedSupplierTran.TransactionReference,
                SecondReference = allocationTran.PLPostedSupplierTran.SecondReference,
                TransactionType = TransactionHelper.GetTransactionType(allocationTran.PLPostedSupplierTran.SYSTraderTranType.Name, false),
                TransactionDate = allocationTran.PLPostedSupplierTran.TransactionDate,
                Value = (double)allocationTran.PLPostedSupplierTran.GoodsValueInAccountCurrency,
                AllocationValue = (double)allocationTran.AllocationValue
            };

            if (!String.IsNullOrEmpty(transaction.UniqueId))
            { // If no unique id then can't be new, so don't waste time calling Truth
                // The lookup is keyed by TransactionNumber (the URN) and Parent.Id, not by
                // UniqueId.
                transaction.Id = Truth.GetExternalId(new Transaction(), transaction.TransactionNumber, Parent.Id);
            }

            AddCustomFieldCollectionToConnectObject(allocationTran, transaction);
            return transaction;
        }

        /// <summary>
        /// Maps allocation type ids 1 to 9 to distinct enum values, so 1 gives PrePayment and 4
        /// gives Prepayment. Any other id, including 0 or a negative id, gives FXUnreal.
        /// </summary>
        private Objects.AllocationType PLAllocationTypeIDToAllocationType(Int32 plAllocationTypeId)
        {
            switch (plAllocationTypeId)
            {                
                case 1:
                    return Objects.AllocationType.PrePayment;
                case 2:
                    return Objects.AllocationType.PaymentOnAccount;
                case 3:
                    return Objects.AllocationType.Payment;
                case 4:
                    return Objects.AllocationType.Prepayment;
                case 5:
                    return Objects.AllocationType.Refund;
                case 6:
                    return Objects.AllocationType.PaymentOnAccount_2;
                case 7:
                    return Objects.AllocationType.Invoice;
                case 8:
                    return Objects.AllocationType.Credit;
                case 9:
                    return Objects.AllocationType.Adjustment;
                default:
                    return Objects.AllocationType.FXUnreal;
            }
        }

        protected override void CustomProcessSerializeError(AllocationSession record, Exception exception)
        {
            // Only the first line's URN is reported, even when the invalid character is in another
            // line or in the header.
            var errorMessage = String.Format("Allocation session for A/C ref {0} allocated on {1}, containing transaction with URN {2} could not be exported because it contains an invalid character", record.AccountReference, record.AllocationDate, record.AllocationTransactions[0].TransactionNumber);
            Parent.Log.Error(errorMessage);
        }


        #endregion
    }
}
