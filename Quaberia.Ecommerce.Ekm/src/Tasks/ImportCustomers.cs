/*
 * Imports customers into EKM through the import base. Records without a first or last name are
 * rejected. When no ID resolves, a customer is matched by email. After each customer is saved, its
 * addresses are uploaded under that customer's addresses endpoint, each first matched by
 * truth-store external ID or by post code.
 */
using System;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Ekm.Interfaces;
using Quaberia.Ecommerce.Ekm.Objects;

namespace Quaberia.Ecommerce.Ekm.Tasks
{
    [Task("Import Customers", "Workflow")]
    [HelpLink("ekm/import-customers.html")]
    public class ImportCustomers : EkmImportBase<Customer>
    {
        public ImportCustomers() : base("customers")
        {
            Name = "Import Customers";
        }

        protected override string GetResource()
        {
            return "customers";
        }

        /// <summary>
        /// Both checks always run, so a record missing both names gets two errors before it goes to
        /// the fail file.
        /// </summary>
        protected override bool PreValidateRecord(Customer record)
        {
            var result = true;
            if (string.IsNullOrEmpty(record.FirstName))
            {
                LogError(record, "FirstName must be provided when creating or updating a customer.");
                result = false;
            }
            if (string.IsNullOrEmpty(record.LastName))
            {
                LogError(record, "LastName must be provided when creating or updating a customer.");
                result = false;
            }
            return result;
        }

        protected override long? MatchRecord(Customer record)
        {
            // Single quotes are doubled for the filter string, so "O'Neil" becomes 'O''Neil'.
            // Search throws when more than one customer matches, and the import base then logs the
            // record and writes it to the fail file.
            var id = Search(GetResource(), $"email_address eq '{record.EmailAddress?.Replace("'", "''")}'", out Customer existingCustomer);
            
            if(id == null)
            {
                // Only customers with no match, which will be inserted, get a created date of
                // local now.
                record.CreatedDate = DateTime.Now;
            }

            return id;
        }


        protected override void UploadRelatedData(Customer inputRecord, Customer successRecord)
        {
            if (inputRecord.Addresses != null && inputRecord.Addresses.Length > 0)
            {
                //Upload addresses
                string resource = string.Format("{0}/{1}/addresses", GetResource(), successRecord.Id);
                // Starts empty so that only addresses which upload successfully are added to the
                // returned customer.
                successRecord.Addresses = new CustomerAddress[] { };

                foreach (var address in inputRecord.Addresses)
                {
                    long result;
                    // A truth-store match on external ID comes first. The post code search runs
                    // only when that gives no ID, and if it finds nothing the Id stays null, so
                    // Upload decides by operation type.
                    if (address.Id == null && !string.IsNullOrEmpty(address.ExternalId) && long.TryParse(RunTime.Truth.GetInternalId(address, address.ExternalId, Parent.Id), out result))
                    {
                        address.Id = result;
                    }
                    //As we don't get any confimation of effort we are stuck checking if the address exists
                    else if (address.Id == null && !string.IsNullOrEmpty(address.PostCode))
                    {
                        var existingAddress = Search(resource, $"post_code eq '{address.PostCode.Replace("'", "''")}'", out CustomerAddress foundAddress);
                        address.Id = existingAddress;
                        
                    }

                    // Errors other than connection errors are attached to this address and logged,
                    // so the remaining addresses still upload.
                    UploadRelatedRecordWithErrorHandling(
                        successRecord,
                        c => c.Addresses,
                        (c, a) => c.Addresses = a,
                        resource,
                        address);
                }
            }
        }


    }
}
