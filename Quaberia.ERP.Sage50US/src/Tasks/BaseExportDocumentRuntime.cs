/*
 * Base for SDK exports of Transaction types, adding incremental exports on a DateTimeModified
 * watermark in the same way as the entity runtime. ProcessRecord maps the common header fields
 * into a new Z and advances WorkingDateTimeModified to the latest LastSavedAt seen, and after a
 * successful run that value is stored back on the task by reflection. Connect creates account,
 * employee, sales tax code and inventory item lookups for use by this class and derived ones, and
 * GetNameAndAddress and GetLine map the SDK's address and line types.
 */
namespace Quaberia.ERP.Sage50US.Tasks
{
    #region Refs

    using System;

    using Sage.Peachtree.API;
    using Sage.Peachtree.API.Collections.Generic;
    using Quaberia.Core.Extensions;
    using Quaberia.Core.Interfaces;
    using Quaberia.Core.Objects;
    using Quaberia.ERP.Sage50US.Extensions;
    using Quaberia.ERP.Sage50US.Lookups;
    using Quaberia.ERP.Sage50US.Objects;

    #endregion

    /// <summary>
    /// Z needs a parameterless constructor because ProcessRecord creates each output record with
    /// new Z().
    /// </summary>
    public abstract class BaseExportDocumentRuntime<S, Z> : BaseSdkExportRuntime<S, Z>
        where S : Transaction
        where Z : BaseTransaction, new()
    {
        #region Properties

        public DateTime DateTimeModified { get; set; }
        /// <summary>
        /// Starts each run equal to DateTimeModified and is raised only by ProcessRecord, as each
        /// record's LastSavedAt is seen.
        /// </summary>
        private DateTime WorkingDateTimeModified;

        #endregion

        #region Constructor

        ~BaseExportDocumentRuntime()
        {
            m_AccountLookup = null;
            m_EmployeeLookup = null;
            m_SalesTaxCodeLookup = null;
            m_InventoryItemLookup = null;
        }

        #endregion

        #region Methods

        /// <summary>
        /// All four lookups are set only after the base connection succeeds; otherwise they remain
        /// null.
        /// </summary>
        public override bool Connect()
        {
            var result = base.Connect();
            if (result)
            {
                m_AccountLookup = Connection.Company.AccountLookup();
                m_EmployeeLookup = Connection.Company.EmployeeLookup();
                m_SalesTaxCodeLookup = Connection.Company.SalesTaxCodeLookup();
                m_InventoryItemLookup = Connection.Company.InventoryItemLookup();
            }

            return result;
        }

        public override Z ProcessRecord(S record)
        {
            var rtn = new Z();
            rtn.Key = record.Key.Guid.ToString();
            rtn.LastSavedAt = record.LastSavedAt;
            rtn.IsPosted = record.IsPosted;
            rtn.ReferenceNumber = record.ReferenceNumber;
            rtn.Date = record.Date;
            // The account reference is translated through the lookup to its Id; unlike GetLine,
            // there is no fallback to an empty string here.
            rtn.AccountReference = m_AccountLookup.FromReference(record.AccountReference).Id;
            // Math.Round on a decimal rounds midpoints to even, so 10.125 becomes 10.12 and 10.135
            // becomes 10.14.
            rtn.Amount = Math.Round(record.Amount, 2);

            // Example: with a watermark of 09:00 and records saved at 09:30 and then 09:10, the
            // watermark ends at 09:30, whatever order the records arrive in.
            if (record.LastSavedAt > WorkingDateTimeModified) WorkingDateTimeModified = record.LastSavedAt;

            return rtn;
        }

        protected override QuaberiaObject RunSageInternal<T>(T task, IProgress progress, ILog log, QuaberiaObject input)
        {
            // The task must have a public DateTime property named DateTimeModified; the value is
            // read before the base run so the date filter uses it.
            WorkingDateTimeModified = DateTimeModified = (DateTime)task.GetType().GetProperty("DateTimeModified").GetValue(task);

            var rtn = base.RunSageInternal(task, progress, log, input);
            // The raised watermark is saved only on success, so records from a failed or cancelled
            // run are picked up again next time.
            if (LastResult.Success())
            {
                DateTimeModified = WorkingDateTimeModified;
                task.GetType().GetProperty("DateTimeModified").SetValue(task, WorkingDateTimeModified);
            }
            return rtn;
        }

        internal Quaberia.ERP.Sage50US.Objects.NameAndAddress GetNameAndAddress(Sage.Peachtree.API.NameAndAddress nameAndAddress)
        {
            return new Quaberia.ERP.Sage50US.Objects.NameAndAddress()
            {
                Name = nameAndAddress.Name,
                Address = new Quaberia.ERP.Sage50US.Objects.Address()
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

        internal T GetLine<T>(Sage.Peachtree.API.TransactionLine transactionLine) where T : Line, new()
        {
            var rtn = new T();
            // A null Id from the lookup becomes an empty string, so the line always has a non-null
            // AccountReference.
            rtn.AccountReference = (m_AccountLookup.FromReference(transactionLine.AccountReference).Id ?? string.Empty);
            rtn.Amount = Math.Round(transactionLine.Amount, 2);
            rtn.Description = transactionLine.Description;
            rtn.IsUsed = transactionLine.IsUsed;
            return rtn;
        }

        protected override FilterExpression GetFilters()
        {
            if (ExportType == ExportTypeEnum.New || ExportType == ExportTypeEnum.Modified)
            {
                // nameof gives "LastSavedAt", so the filter path is the name of S followed by
                // ".LastSavedAt"; greater-or-equal means records saved exactly at the watermark
                // are exported again.
                var dateTimeFilter = FilterExpression.GreaterThanOrEqual(
                                        FilterExpression.Property(string.Format("{0}.{1}", typeof(S).Name, nameof(Transaction.LastSavedAt))),
                                        FilterExpression.Constant(typeof(DateTime), DateTimeModified));

                var rtn = base.GetFilters();
                if (rtn != null)
                {
                    return FilterExpression.AndAlso(rtn, dateTimeFilter);
                }
                else
                {
                    return dateTimeFilter;
                }
            }
            else
            {
                return base.GetFilters();
            }
        }

        /// <summary>
        /// These lookups are assigned in Connect and cleared in the finalizer.
        /// </summary>
        internal AccountLookup m_AccountLookup = null;
        internal EmployeeLookup m_EmployeeLookup = null;
        internal SalesTaxCodeLookup m_SalesTaxCodeLookup = null;
        internal InventoryItemLookup m_InventoryItemLookup = null;
        #endregion
    }
}
