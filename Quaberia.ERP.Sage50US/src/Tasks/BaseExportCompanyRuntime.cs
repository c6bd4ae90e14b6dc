/*
 * Extends the SDK export runtime for Entity types with incremental exports driven by a
 * DateTimeModified watermark. RunSageInternal reads the watermark from the task by reflection, and
 * GetFilters adds a LastSavedAt-not-before-watermark condition for New and Modified exports. After
 * a successful run, whatever WorkingDateTimeModified holds is written back to the task. Connect
 * also creates employee and account lookups for subclasses, and GetContact maps an SDK contact
 * into the local Contact type.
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

    public abstract class BaseExportCompanyRuntime<S, Z> : BaseSdkExportRuntime<S, Z>
        where S : Entity
        where Z : BaseObject
    {
        #region Properties

        /// <summary>
        /// Lower bound used by GetFilters for New and Modified exports; it is loaded from the task
        /// at the start of each run.
        /// </summary>
        public DateTime DateTimeModified { get; set; }
        /// <summary>
        /// Starts each run equal to DateTimeModified and is protected, so subclasses can raise it
        /// while processing; if nothing raises it, the write-back leaves the task's value as it
        /// was.
        /// </summary>
        protected DateTime WorkingDateTimeModified { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// The finalizer only drops the lookup references.
        /// </summary>
        ~BaseExportCompanyRuntime()
        {
            EmployeeLookup = null;
            AccountLookup = null;
        }
        #endregion

        #region Variables

        internal EmployeeLookup EmployeeLookup = null;
        internal AccountLookup AccountLookup = null;

        #endregion

        #region Methods

        /// <summary>
        /// The lookups are created only when the base connection succeeds and otherwise remain
        /// null.
        /// </summary>
        public override bool Connect()
        {
            var success = base.Connect();
            if (success)
            {
                EmployeeLookup = Connection.Company.EmployeeLookup();
                AccountLookup = Connection.Company.AccountLookup();
            }

            return success;
        }

        protected override FilterExpression GetFilters()
        {
            if (ExportType == ExportTypeEnum.New || ExportType == ExportTypeEnum.Modified)
            {
                // Example: for an entity type S named X, the property path is "X.LastSavedAt".
                // Greater-or-equal means records saved exactly at the watermark are exported
                // again.
                var dateTimeFilter = FilterExpression.GreaterThanOrEqual(
                                        FilterExpression.Property(string.Format("{0}.{1}", typeof(S).Name, "LastSavedAt")),
                                        FilterExpression.Constant(typeof(DateTime), DateTimeModified));

                // Any filter from the base class is combined with the date filter using AndAlso.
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

        protected override QuaberiaObject RunSageInternal<T>(T task, IProgress progress, ILog log, QuaberiaObject input)
        {
            // The task must have a public DateTime property named DateTimeModified, otherwise the
            // reflection lookup yields null and this line throws. The value is set before the base
            // run starts, so GetFilters sees the task's stored watermark.
            WorkingDateTimeModified = DateTimeModified = (DateTime)task.GetType().GetProperty("DateTimeModified").GetValue(task);

            var rtn = base.RunSageInternal(task, progress, log, input);
            // The watermark is saved only on success, so a failed or cancelled run leaves the
            // task's value unchanged.
            if (LastResult.Success())
            {
                DateTimeModified = WorkingDateTimeModified;
                task.GetType().GetProperty("DateTimeModified").SetValue(task, WorkingDateTimeModified);
            }
            return rtn;
        }

        /// <summary>
        /// PhoneNumbers entries 0, 1 and 2 become Telephone1, Telephone2 and Fax, so the contact
        /// must have at least three entries; the key is the SDK GUID in string form.
        /// </summary>
        internal Quaberia.ERP.Sage50US.Objects.Contact GetContact(Sage.Peachtree.API.Contact contact)
        {
            return new Quaberia.ERP.Sage50US.Objects.Contact()
            {
                Key = contact.Key.Guid.ToString(),
                Prefix = contact.Prefix,
                FirstName = contact.FirstName,
                MiddleInitial = contact.MiddleInitial,
                LastName = contact.LastName,
                Suffix = contact.Suffix,
                CompanyName = contact.CompanyName,
                Title = contact.Title,
                Telephone1 = contact.PhoneNumbers[0].Number,
                Telephone2 = contact.PhoneNumbers[1].Number,
                Fax = contact.PhoneNumbers[2].Number,
                Email = contact.Email,
                Gender = contact.Gender,
                NameToUseOnForms = contact.NameToUseOnForms,
                Address = new Quaberia.ERP.Sage50US.Objects.Address()
                {
                    Address1 = contact.Address.Address1,
                    Address2 = contact.Address.Address2,
                    City = contact.Address.City,
                    State = contact.Address.State,
                    Zip = contact.Address.Zip,
                    Country = contact.Address.Country,
                    SalesTaxCode = contact.Address.SalesTaxCode
                },
                Notes = contact.Notes
            };
        }


        #endregion
    }
}
