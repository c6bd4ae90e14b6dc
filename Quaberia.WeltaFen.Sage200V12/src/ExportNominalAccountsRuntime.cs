/*
 * Exports Sage 200 nominal codes as NominalAccount objects through the base SDK export runtime,
 * whose overrides here supply the source collection, the filters for new and changed records and
 * the per-record mapping. New codes are picked by created date and changed ones by OpLock, and
 * ProcessRecord pushes both watermarks up as it maps each code. Custom fields are attached to each
 * account from the table registered in Initialise.
 */
using System.Collections.Generic;
using Sage.Accounting;
using Sage.Accounting.Financials;
using Sage.Accounting.PersistentObjects;
using Sage.ObjectStore;
using WeltaFen.Objects;
using Quaberia.Core.Objects;
using Quaberia.Core;
using Quaberia.Database.SqlBuilder.Objects;
using Sage.Accounting.ProjectCosting.BusinessObjects;
using Quaberia.Database.SqlBuilder.Enums;

namespace WeltaFen.Sage200V12
{
    public class ExportNominalAccountsRuntime : BaseSdkExportTaskRuntime<PersistentNominalCode, NominalAccount>
    {
        protected override void Initialise()
        {
            // Custom fields for a nominal account are read from NLNominalAccount only.
            RegisterConnectObjectCustomFieldTables<NominalAccount>("NLNominalAccount");
        }

        internal override PersistentObjectCollection GetCollection()
        {
            return new PersistentNominalCodes();
        }

        internal override string GetKeyFilterProperty()
        {
            // The key filter is the same table name registered in Initialise, so custom-field
            // lookups and the registered table agree.
            return "NLNominalAccount"; // referential integrity field for custom fields
        }

        internal override List<WhereClause> GetNewFilters(PersistentObjectCollection collection)
        {
            List<WhereClause> filter = new List<WhereClause>();

            WhereClause whereClause = new WhereClause
            {
                Where =
                {
                    new Where
                    {
                        // Greater-than-or-equal means accounts created at exactly the saved time
                        // come back on the next run.
                        FieldName = "NLNominalAccount.DateTimeCreated",
                        Comparison = ComparisonEnum.GreaterThanOrEqualTo,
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

            // The OpLock watermark arrives as a string and the clause below marks it literal,
            // while the created-date filter above passes ExportSettings.DateTimeCreated with
            // LiteralValue false.
            string opLockValue = GetTaskOpLockValueForQuery();

            WhereClause whereClause = new WhereClause
            {
                Where =
                {
                    new Where
                    {
                        // Strictly greater than the saved value: with a saved OpLock of 5, only
                        // codes at 6 or above come back, so the code that set the watermark is not
                        // exported again.
                        FieldName = "NLNominalAccount.OpLock",
                        Comparison = ComparisonEnum.GreaterThan,
                        LiteralValue = true,
                        Value = opLockValue
                    }
                }
            };

            filter.Add(whereClause);
            return filter;
        }

        internal override string GetElementName()
        {
            return "NominalAccounts";
        }

        internal override NominalAccount ProcessRecord(PersistentNominalCode nominalCode)
        {
            // The primary key as text serves both as UniqueId and as the key for the external Id
            // lookup, which is also scoped by Parent.Id.
            var oid = nominalCode.PrimaryKey.Value.ToString();

            // create P to P domain object 
            NominalAccount connectObj = new NominalAccount
            {
                Id = Truth.GetExternalId(new NominalAccount(), oid, Parent.Id),
                UniqueId = oid,
                Name = nominalCode.AccountName,
                Number = nominalCode.AccountNumber,
                CostCentre = nominalCode.AccountCostCentre,
                Department = nominalCode.AccountDepartment,
                AccountType = nominalCode.NLAccountType.Name,
                Balance = nominalCode.BroughtForwardBalance,
                PeriodsToKeepTransactions = nominalCode.PeriodsToKeepTransactions,
                AllowJournalPostings = nominalCode.AllowJournalsToBePosted
            };

            // Custom fields are added only after the built-in fields are mapped, from the
            // NLNominalAccount table registered in Initialise.
            AddCustomFieldCollectionToConnectObject(nominalCode, connectObj);

            // record max values for incremental op lock and created date
            UpdateWorkingOpLock(nominalCode.OpLock);
            // Raises the working watermarks that the next run's filters read.
            UpdateWorkingCreatedDate(nominalCode.DateTimeCreated);

            return connectObj;
        }

        protected override void CustomProcessSerializeError(NominalAccount record, System.Exception exception)
        {
            // log additional information
            string logMessage = "Nominal account " + record.Number + "/" + record.CostCentre + "/" + record.Department + " could not be exported because it contains an invalid character";
            // Number, cost centre and department are joined with slashes, for example 4000/ABC/1,
            // because together they identify the account that failed to serialise.
            Parent.Log.Error(logMessage);
        }

    }
}
