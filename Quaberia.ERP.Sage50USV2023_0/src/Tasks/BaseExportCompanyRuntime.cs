/*
 * Base runtime for Sage SDK exports of company records (entities). Connect loads employee and
 * account lookups. For New or Modified exports, GetFilters limits the query to records saved at or
 * after DateTimeModified. RunSageInternal reads that cutoff from the task before the base run and,
 * when the run succeeds, writes WorkingDateTimeModified back to the task so it becomes the next
 * run's cutoff.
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
using Contact = Quaberia.ERP.Sage50USV2023_0.Objects.Contact;
using ExportTypeEnum = Quaberia.Core.Objects.ExportTypeEnum;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    public abstract class BaseExportCompanyRuntime<S, Z> : BaseSdkExportRuntime<S, Z>
        where S : Entity
        where Z : BaseObject
    {
        #region Lookup Dependencies

        /// <summary>
        /// Filled only after a successful Connect, so they are null before that.
        /// </summary>
        internal EmployeeLookup EmployeeLookup;
        internal AccountLookup AccountLookup;

        ~BaseExportCompanyRuntime()
        {
            EmployeeLookup = null;
            AccountLookup = null;
        }

        #endregion

        public DateTime DateTimeModified { get; set; }

        /// <summary>
        /// Protected so derived export code can move it forward. Whatever it holds after a
        /// successful run is stored as the next cutoff.
        /// </summary>
        protected DateTime WorkingDateTimeModified { get; set; }

        public override bool Connect()
        {
            var result = base.Connect();

            if (result)
            {
                EmployeeLookup = Connection.Company.EmployeeLookup();
                AccountLookup = Connection.Company.AccountLookup();
            }

            return result;
        }

        protected override FilterExpression GetFilters ()
        {
            if (ExportType == ExportTypeEnum.New || ExportType == ExportTypeEnum.Modified)
            {
                // The property path is built from the entity type name, so for S named Customer it
                // is Customer.LastSavedAt. GreaterThanOrEqual means a record saved exactly at the
                // cutoff is matched again.
                var modifiedFilter = FilterExpression.GreaterThanOrEqual (FilterExpression.Property ($"{typeof (S).Name}.{nameof(Entity.LastSavedAt)}"), FilterExpression.Constant (typeof (DateTime), DateTimeModified));
                var existingFilters = base.GetFilters ();

                // The date condition is joined with AndAlso to any filters the base class returns,
                // instead of replacing them.
                if (existingFilters != null)
                    return FilterExpression.AndAlso (existingFilters, modifiedFilter);
                else
                    return modifiedFilter;
            }
            else
                return base.GetFilters ();
        }

        protected override QuaberiaObject RunSageInternal<T> (T task, IProgress progress, ILog log, QuaberiaObject input)
        {
            // The task type must have a DateTime property named DateTimeModified, or GetProperty
            // returns null and this line throws. It is set before the base run because GetFilters
            // reads it.
            WorkingDateTimeModified = DateTimeModified = (DateTime)task.GetType().GetProperty(nameof(DateTimeModified)).GetValue(task);

            var result = base.RunSageInternal<T> (task, progress, log, input);

            // On a failed or cancelled run the task keeps its old cutoff, so the same records are
            // picked up again next time.
            if (LastResult.Success ())
            {
                DateTimeModified = WorkingDateTimeModified;
                task.GetType().GetProperty(nameof(DateTimeModified)).SetValue(task, WorkingDateTimeModified);
            }

            return result;
        }

        /// <summary>
        /// PhoneNumbers entries 0, 1 and 2 become Telephone1, Telephone2 and Fax, so the contact
        /// needs at least three. Gender and NameToUseOnForms are cast by numeric value, so the two
        /// enums must keep matching values.
        /// </summary>
        internal Contact GetContact (Sage.Peachtree.API.Contact contact)
        {
            return new Contact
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
                Gender = (Objects.GenderEnum)contact.Gender,
                NameToUseOnForms = (Objects.NameToUseOnFormsEnum)contact.NameToUseOnForms,
                Address = new Address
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
    }
}
