/*
 * Creates or updates Shopify customers from incoming records. PreValidateRecord rejects records
 * with neither an id nor an email, and defaults or checks the address-id-validation mode.
 * ProcessRecord resolves a missing id by searching on email, then reconciles supplied address ids
 * with the customer's existing Shopify addresses according to that mode, then updates or creates
 * the customer and writes its metafields. ProcessRecord depends on the mode having been filled and
 * checked first, because Enum.Parse throws on a null or unrecognised value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.Shopify.Api;
using Quaberia.Ecommerce.Shopify.Helpers;
using Quaberia.Ecommerce.Shopify.Model;

namespace Quaberia.Ecommerce.Shopify
{
    [Serializable]
    [Task("Import Customers", "Workflow")]
    [HelpLink("shopify/import-customers.html")]
    public class UpsertCustomers : BaseUploadTask<Customer>
    {
        public UpsertCustomers()
            : base("customers")
        {
            Name                 = "Import Customers";
            PreventReprocessing  = false;
        }

        protected override bool PreValidateRecord(Customer record)
        {
            bool ok = true;

            // An email alone is enough, because ProcessRecord can look up the id by email.
            if (!record.Id.HasValue && string.IsNullOrEmpty(record.Email))
            {
                LogError(record, "An id or email must be provided for the customer");
                ok = false;
            }

            if (record.Addresses != null && record.Addresses.Length > 0)
            {
                // An empty mode becomes Error, the strictest setting. Parsing ignores case, so
                // "warning" is accepted. The mode is only checked when addresses are present.
                if (string.IsNullOrEmpty(record.AddressIdValidation))
                    record.AddressIdValidation = AddressIdValidationEnum.Error.ToString();
                else if (!Enum.TryParse(record.AddressIdValidation, true, out AddressIdValidationEnum integrityMode))
                {
                    LogError(record, $"The address-id-validation value '{record.AddressIdValidation}' is invalid");
                    ok = false;
                }
            }

            return ok;
        }

        protected override IEnumerable<Customer> ProcessRecord(Customer record)
        {
            Customer r;

            if (!record.Id.HasValue)
            {
                // Asking for two results is enough to tell a single match from several.
                var tempResponse = Client.Customers.SearchCustomers(2, $"email:{record.Email}");

                // With no match, Id stays empty and the customer is created rather than updated.
                if (tempResponse.Customers?.Count == 1)
                    record.Id = tempResponse.Customers[0].Id;
                else if (tempResponse.Customers?.Count > 1)
                {
                    LogError(record, $"More than one matching customer was found in Shopify with email '{record.Email}'");
                    record.Success = false;
                    return new[] { record };
                }
            }

            if (record.Addresses != null && record.Addresses.Length > 0)
            {
                // Check the id validation setting
                var integrityMode = (AddressIdValidationEnum)Enum.Parse(typeof(AddressIdValidationEnum), record.AddressIdValidation, true);
                // None skips the check, so every address id is sent unchanged.
                if (integrityMode != AddressIdValidationEnum.None)
                {
                    // Clean up the id of any of the addresses that don't really exist
                    // Get all the existing addresses for the customer
                    var addresses               = record.Addresses.ToList();
                    // A customer with no id has no existing addresses, so any address that carries
                    // an id counts as missing.
                    var existingAddresses       = record.Id.HasValue ? PaginationHelper.GetAllPages<CustomerAddress, CustomerAddressListResponse>(Client, c => c.Customers.GetCustomerAddresses(record.Id.Value)) : new List<CustomerAddress>();

                    for (int i = 0; i < addresses.Count(); i++)
                    {
                        var currentAddress       = addresses[i];

                        if (currentAddress.Id.HasValue && !existingAddresses.Any(a => a.Id == currentAddress.Id))
                        {
                            switch (integrityMode)
                            {
                                case AddressIdValidationEnum.Error:
                                    LogError(record, $"This customer does not have an address with ID {currentAddress.Id} on Shopify");
                                    record.Success = false;
                                    // In Error mode, the first unknown address id fails the whole
                                    // record and nothing is sent to Shopify.
                                    return new[] { record };

                                case AddressIdValidationEnum.Warning:
                                    Parent.Log.Warning($"The {GetFriendlyRecordIdentifier(record)} does not have an address with ID {currentAddress.Id} on Shopify, so it will be removed from the upload");
                                    addresses.RemoveAt(i);
                                    // Moving the index back after RemoveAt keeps the next address
                                    // from being skipped, since the list shifts down by one.
                                    i--;
                                    break;

                                case AddressIdValidationEnum.Create:
                                    Parent.Log.Warning($"The {GetFriendlyRecordIdentifier(record)} does not have an address with ID {currentAddress.Id} on Shopify, so a new address will be created in Shopify");
                                    // Clearing the id makes the address upload as new instead of
                                    // referring to one that does not exist.
                                    currentAddress.Id = null;
                                    break;
                            }
                        }
                    }

                    // The edited list replaces the original array, so Warning removals and Create
                    // id clears are what get uploaded.
                    record.Addresses = addresses.ToArray();
                }
            }

            // An id found by the email search also leads to an update.
            if (record.Id.HasValue)
                r = Client.Customers.UpdateCustomer(record.Id.Value, record).Customer;
            else
                r = Client.Customers.CreateCustomer(record).Customer;
            r.Success = true;

            // Metafields are taken from the input record but attached by the id Shopify returned,
            // which also covers newly created customers.
            r.MetaFields = SetMetaFields("customers", r.Id, record.MetaFields, record);

            return new[] { r };
        }

        protected override string GetFriendlyRecordIdentifier(Customer record)
        {
            // Falls back to the base identifier when there is no email, for example when the
            // record was matched by id only.
            if (!string.IsNullOrEmpty(record.Email))
                return $"customer with email '{record.Email}'";

            return base.GetFriendlyRecordIdentifier(record);
        }
    }
}
