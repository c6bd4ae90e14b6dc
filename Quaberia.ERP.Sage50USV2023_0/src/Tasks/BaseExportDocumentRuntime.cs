/*
 * Base runtime for Sage SDK transaction exports. Connect loads account, employee, sales tax code
 * and inventory item lookups. ProcessRecord fills the fields common to all transactions and tracks
 * the latest LastSavedAt it sees. For New or Modified exports, GetFilters limits the query to
 * records saved at or after DateTimeModified. RunSageInternal reads the cutoff from the task and,
 * after a successful run, writes the latest save time seen back as the next cutoff.
 */
using Sage.Peachtree.API;
using Sage.Peachtree.API.Collections.Generic;
using System;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50USV2023_0.Extensions;
using Quaberia.ERP.Sage50USV2023_0.Lookups;
using Quaberia.ERP.Sage50USV2023_0.Objects;
using Address = Quaberia.ERP.Sage50USV2023_0.Objects.Address;
using NameAndAddress = Quaberia.ERP.Sage50USV2023_0.Objects.NameAndAddress;
using ExportTypeEnum = Quaberia.Core.Objects.ExportTypeEnum;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    public abstract class BaseExportDocumentRuntime<S, Z> : BaseSdkExportRuntime<S, Z>
        where S : Transaction
        where Z : BaseTransaction, new()
    {
        #region Lookup Dependencies

        /// <summary>
        /// Filled only after a successful Connect. ProcessRecord and GetLine use m_AccountLookup,
        /// so they need a connected run.
        /// </summary>
        internal AccountLookup m_AccountLookup;
        internal EmployeeLookup m_EmployeeLookup;
        internal SalesTaxCodeLookup m_SalesTaxCodeLookup;
        internal InventoryItemLookup m_InventoryItemLookup;

        ~BaseExportDocumentRuntime ()
        {
            m_AccountLookup = null;
            m_EmployeeLookup = null;
            m_SalesTaxCodeLookup = null;
            m_InventoryItemLookup = null;
        }

        #endregion

        public DateTime DateTimeModified { get; set; }

        /// <summary>
        /// Starts at the task's cutoff and is raised by ProcessRecord, so it ends as the newest
        /// LastSavedAt exported, or the old cutoff if nothing newer was seen.
        /// </summary>
        private DateTime WorkingDateTimeModified;

        protected override QuaberiaObject RunSageInternal<T> (T task, IProgress progress, ILog log, QuaberiaObject input)
        {
            // The task type must have a DateTime property named DateTimeModified. Both values are
            // reset from the task on each run.
            WorkingDateTimeModified = DateTimeModified = (DateTime)task.GetType().GetProperty(nameof(DateTimeModified)).GetValue(task);

            var result = base.RunSageInternal<T> (task, progress, log, input);

            // The cutoff only moves forward after a successful run, so a failed or cancelled run
            // is read again from the old cutoff.
            if (LastResult.Success ())
            {
                DateTimeModified = WorkingDateTimeModified;
                task.GetType().GetProperty(nameof(DateTimeModified)).SetValue(task, WorkingDateTimeModified);
            }

            return result;
        }

        public override bool Connect()
        {
            var result = base.Connect();

            if (result == true)
            {
                m_AccountLookup = Connection.Company.AccountLookup();
                m_EmployeeLookup = Connection.Company.EmployeeLookup();
                m_SalesTaxCodeLookup = Connection.Company.SalesTaxCodeLookup();
                m_InventoryItemLookup = Connection.Company.InventoryItemLookup();
            }

            return result;
        }

        public override Z ProcessRecord (S record)
        {
            var result = new Z ();

            result.Key = record.Key.Guid.ToString();
            result.LastSavedAt = record.LastSavedAt;
            result.IsPosted = record.IsPosted;
            result.ReferenceNumber = record.ReferenceNumber;
            result.Date = record.Date;
            // The header's account id is the lookup's Id as returned, while GetLine turns a null
            // Id into an empty string.
            result.AccountReference = m_AccountLookup.FromReference(record.AccountReference).Id;
            // Rounded to 2 places, with midpoints going to even.
            result.Amount = Math.Round(record.Amount, 2);

            // Keeps a running maximum. With a cutoff of 09:00 and records saved at 10:15 then
            // 09:30, it ends at 10:15. Because the filter uses >=, the 10:15 record matches again
            // on the next run.
            if (record.LastSavedAt > WorkingDateTimeModified)
                WorkingDateTimeModified = record.LastSavedAt;

            return result;
        }

        internal NameAndAddress GetNameAndAddress (Sage.Peachtree.API.NameAndAddress nameAndAddress)
        {
            return new NameAndAddress
            {
                Name = nameAndAddress.Name,
                Address = new Address
                {
                    Address1 = nameAndAddress.Address.Address1,
                    Address2 = nameAndAddress.Address.Address2,
                    City = nameAndAddress.Address.City,
                    State = nameAndAddress.Address.State,
                    Zip = nameAndAddress.Address.Zip,
                    Country = nameAndAddress.Address.Country,
                    SalesTaxCode = nameAndAddress.Address.SalesTaxCode
                }
            };
        }

        /// <summary>
        /// Fills only the fields shared by all line types. T is created empty, and callers set
        /// anything specific to their line type.
        /// </summary>
        internal T GetLine<T> (Sage.Peachtree.API.TransactionLine transactionLine) where T : Line, new()
        {
            var result = new T ();

            result.AccountReference = m_AccountLookup.FromReference (transactionLine.AccountReference).Id ?? string.Empty;
            result.Amount = Math.Round (transactionLine.Amount, 2);
            result.Description = transactionLine.Description;
            result.IsUsed = transactionLine.IsUsed;

            return result;
        }

        /// <summary>
        /// Same date filter as the company exports, built on the transaction type's LastSavedAt and
        /// joined with any base filters.
        /// </summary>
        protected override FilterExpression GetFilters ()
        {
            if (ExportType == ExportTypeEnum.New || ExportType == ExportTypeEnum.Modified)
            {
                var modifiedFilter = FilterExpression.GreaterThanOrEqual (FilterExpression.Property ($"{typeof (S).Name}.{nameof(Entity.LastSavedAt)}"), FilterExpression.Constant (typeof (DateTime), DateTimeModified));
                var existingFilters = base.GetFilters ();

                if (existingFilters != null)
                    return FilterExpression.AndAlso (existingFilters, modifiedFilter);
                else
                    return modifiedFilter;
            }
            else
                return base.GetFilters ();
        }
    }
}
