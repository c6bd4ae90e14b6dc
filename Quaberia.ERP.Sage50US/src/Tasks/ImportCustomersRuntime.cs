/*
 * Maps each incoming customer record onto a Sage 50 (US) customer, loading an existing one or
 * creating a new one according to MatchCustomersOn. Connect must succeed first, because it builds
 * the customer and price level lookups that CompanyExistsWithId and ProcessRecord read.
 * ProcessRecord copies a field only when the incoming value is non-null and differs from the
 * stored one. It resolves the sales rep, accounts, ship method, payment method and price level
 * through lookups, and logs an import error for each value it cannot resolve instead of stopping.
 * BeforeValidate receives both records and fills an empty bill-to contact on new customers with
 * the customer name.
 */
using System;
using System.Collections.Generic;
using Sage.Peachtree.API;
using Quaberia.ERP.Sage50US.Extensions;
using Quaberia.ERP.Sage50US.Lookups;
using Quaberia.ERP.Sage50US.Objects;
using Customer = Quaberia.ERP.Sage50US.Objects.Customer;
using Contact = Quaberia.ERP.Sage50US.Objects.Contact;

namespace Quaberia.ERP.Sage50US.Tasks
{
    /// <summary>
    /// The first type argument is the incoming customer object and the second is the Sage customer
    /// that ProcessRecord returns.
    /// </summary>
    public class ImportCustomersRuntime : BaseImportCompanyRuntime<Customer, Sage.Peachtree.API.Customer>
    {
        /// <summary>
        /// Clears the two lookup references when the garbage collector finalizes the instance.
        /// </summary>
        ~ImportCustomersRuntime()
        {
            m_CustomerLookup = null;
            m_PriceLevelLookup = null;
        }

        /// <summary>
        /// Customer objects are matched on any number of <see cref="MatchCustomersEnum" /> options.
        /// </summary>
        public List<MatchCustomersEnum> MatchCustomersOn { get; set; }

        /// <summary>
        /// Option to import multiple contacts
        /// </summary>
        public bool ImportMultipleContacts { get; set; }

        /// <summary>
        /// The type of detail used to match a customer contact to determine a create or update.
        /// </summary>
        public List<MatchContactsEnum> MatchContactsOn { get; set; }

        #region Overrides

        public override bool Connect()
        {
            // The lookups are created only when the base connection succeeds. If it fails they
            // stay null, and CompanyExistsWithId and ProcessRecord cannot be used.
            var connected = base.Connect();
            if (connected)
            {
                m_CustomerLookup = Connection.Company.CustomerLookup();
                m_PriceLevelLookup = Connection.Company.PriceLevelLookup();
            }
            return connected;
        }

        protected override bool CompanyExistsWithId(string companyId)
        {
            // True when any Sage customer's ID field equals companyId.
            return m_CustomerLookup.FromField(nameof(Sage.Peachtree.API.Customer.ID), companyId).HasValue;
        }

        public override void BeforeValidate(Customer quaberiaRecord, Sage.Peachtree.API.Customer sageRecord)
        {
            // Applies only to new customers. The incoming record has no bill-to contact, or the
            // Sage bill-to contact has no last name, company name or first address line. For
            // example, a new customer whose record carries no contact gets its own Name as the
            // bill-to company name.
            base.BeforeValidate(quaberiaRecord, sageRecord);
            if (sageRecord.BillToContact.IsAdded && (quaberiaRecord.BillToContact == null ||
                string.IsNullOrEmpty(sageRecord.BillToContact.LastName) &&
                string.IsNullOrEmpty(sageRecord.BillToContact.CompanyName) &&
                string.IsNullOrEmpty(sageRecord.BillToContact.Address.Address1)))
            {
                // Always populate bill to contact with customer name
                sageRecord.BillToContact.CompanyName = sageRecord.Name;
                // The contact is created on the incoming record too, so that it shows the company
                // name written to Sage.
                if (quaberiaRecord.BillToContact == null)
                    quaberiaRecord.BillToContact = new Contact();
                quaberiaRecord.BillToContact.CompanyName = sageRecord.Name;
            }
        }

        /// <summary>
        /// Returns the customer even after errors have been logged, so a caller must check the
        /// logged errors rather than the return value.
        /// </summary>
        public override Sage.Peachtree.API.Customer ProcessRecord(Customer record)
        {
            // Load or create the customer
            var customer = m_CustomerLookup.LoadOrCreate(record, MatchCustomersOn);

            //// Required fields

            if (customer.IsAdded)
            {
                // An ID is required only for new customers. The else below belongs to the inner
                // if, so the 'requires a value' error is logged only when auto-generation is off.
                if (string.IsNullOrEmpty(customer.ID))
                    if (AutoGenerateAccountIdSettings.AutoGenerateId)
                    {
                        // The generated ID is written back to the record first. An empty result
                        // means no unique value could be produced, and the customer's ID then
                        // stays empty.
                        record.Id = AutoGenerateCompanyId(record);
                        if (string.IsNullOrEmpty(record.Id))
                        {
                            LogImportError(record, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = nameof(Customer.Id), Message = "Failed to generate a unique value based on the specified Auto Generate ID Settings." });
                        }
                        else
                        {
                            customer.ID = record.Id;
                        }
                    }
                    else
                    {
                        LogImportError(record, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = nameof(Customer.Id), Message = $"Field requires a value." });
                    }
            }
            else
            {
                // Existing customers keep their stored ID, and it is copied onto the record so the
                // output shows the ID actually used.
                record.Id = customer.ID;
            }
            // Null means 'leave unchanged'. Equal values are not reassigned, so an update touches
            // only fields that really change.
            if (record.Name != null && record.Name != customer.Name)
            {
                customer.Name = record.Name;
            }

            //// Optional fields

            if (record.IsProspect != null && record.IsProspect != customer.IsProspect)
            {
                customer.IsProspect = record.IsProspect.Value;
            }
            if (record.IsInactive != null && record.IsInactive != customer.IsInactive)
            {
                customer.IsInactive = record.IsInactive.Value;
            }
            if (record.AccountNumber != null && record.AccountNumber != customer.AccountNumber)
            {
                customer.AccountNumber = record.AccountNumber;
            }
            if (record.Category != null && record.Category != customer.Category)
            {
                customer.Category = record.Category;
            }
            // Custom fields are applied on every run, with no change check at this level.
            SetCustomFields(record, customer.CustomFieldValues);

            // Setup the bill to contact
            SetContact(record.BillToContact, customer.BillToContact);

            // Setup other contact members
            if (ImportMultipleContacts)
                SetContacts(customer, record.Contacts, customer.Contacts, MatchContactsOn);

            if (record.SalesRepresentativeReference != null)
            {
                // The sales rep is matched on employee ID. The reference is reassigned only when
                // it points somewhere new.
                var salesRepLookupResult = m_EmployeeLookup.FromField(nameof(Employee.ID), record.SalesRepresentativeReference);
                if (salesRepLookupResult.HasValue)
                {
                    if (salesRepLookupResult.Reference != customer.SalesRepresentativeReference)
                        customer.SalesRepresentativeReference = salesRepLookupResult.Reference;
                }
                else
                {
                    LogImportError(record, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = nameof(record.SalesRepresentativeReference), Message = $"No employee with {nameof(Employee.ID)} '{record.SalesRepresentativeReference}' was found." });
                }
            }

            if (record.UsualSalesAccountReference != null)
            {
                // The usual sales account is resolved by account ID in the same way.
                var usualSalesAccountLookupResult = m_AccountLookup.FromField(nameof(Account.ID), record.UsualSalesAccountReference);
                if (usualSalesAccountLookupResult.HasValue)
                {
                    if (usualSalesAccountLookupResult.Reference != customer.UsualSalesAccountReference)
                        customer.UsualSalesAccountReference = usualSalesAccountLookupResult.Reference;
                }
                else
                {
                    LogImportError(record, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = nameof(record.UsualSalesAccountReference), Message = $"No account with {nameof(Account.ID)} '{record.UsualSalesAccountReference}' was found." });
                }
            }
            if (record.ShipVia != null && record.ShipVia != customer.ShipVia)
            {
                // The comparison above uses the raw name. A name equal to the stored value skips
                // the lookup, and a null lookup result means no such ship method exists.
                string value = m_ShipViaLookup.Lookup(record.ShipVia);
                if (value != null)
                {
                    customer.ShipVia = value;
                }
                else
                {
                    LogImportError(record, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = nameof(record.ShipVia), Message = $"No ship method with name '{record.ShipVia}' was found." });
                }
            }
            if (record.OpenPurchaseOrderNumber != null && record.OpenPurchaseOrderNumber != customer.OpenPurchaseOrderNumber)
            {
                customer.OpenPurchaseOrderNumber = record.OpenPurchaseOrderNumber;
            }
            if (record.ResaleNumber != null && record.ResaleNumber != customer.ResaleNumber)
            {
                customer.ResaleNumber = record.ResaleNumber;
            }
            if (record.CashAccountReference != null)
            {
                // The cash account is resolved by account ID, the same way as the usual sales
                // account.
                var cashAccountLookupResult = m_AccountLookup.FromField(nameof(Account.ID), record.CashAccountReference);
                if (cashAccountLookupResult.HasValue)
                {
                    if (cashAccountLookupResult.Reference != customer.CashAccountReference)
                        customer.CashAccountReference = cashAccountLookupResult.Reference;
                }
                else
                {
                    LogImportError(record, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = nameof(record.CashAccountReference), Message = $"No account with {nameof(Account.ID)} '{record.CashAccountReference}' was found." });
                }
            }

            if (record.PaymentMethod != null && record.PaymentMethod != customer.PaymentMethod)
            {
                // This follows the same pattern as ShipVia. A null lookup result means the payment
                // method name is unknown.
                string value = m_PaymentMethodLookup.Lookup(record.PaymentMethod);
                if (value != null)
                {
                    customer.PaymentMethod = value;
                }
                else
                {
                    LogImportError(record, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = nameof(record.PaymentMethod), Message = $"No payment method with name '{record.PaymentMethod}' was found." });
                }
            }
            if (record.PriceLevel != null)
            {
                // LookupLevel signals an unknown name with -1. Any other result is stored as the
                // customer's level number, and only when it differs.
                var level = m_PriceLevelLookup.LookupLevel(record.PriceLevel);
                if (level == -1)
                {
                    LogImportError(record, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = nameof(record.PriceLevel), Message = $"No price level with name '{record.PriceLevel}' was found." });
                }
                else if (customer.PriceLevel != level)
                {
                    customer.PriceLevel = level;
                }
            }
            // Both flags true cannot be honoured, so an error is logged and neither flag is
            // changed. One true and the other false or null is applied normally.
            if (record.ReplaceInventoryItemIDWithUPC == true && record.ReplaceInventoryItemIDWithPartNumber == true)
            {
                LogImportError(record, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = $"{nameof(record.ReplaceInventoryItemIDWithUPC)}/{nameof(record.ReplaceInventoryItemIDWithPartNumber)}", Message = $"Unable to set replace item ID option as both have been provided as true" });
            }
            else
            {
                if (record.ReplaceInventoryItemIDWithUPC != null && record.ReplaceInventoryItemIDWithUPC != customer.ReplaceInventoryItemIDWithUPC)
                {
                    customer.ReplaceInventoryItemIDWithUPC = record.ReplaceInventoryItemIDWithUPC.Value;
                }
                if (record.ReplaceInventoryItemIDWithPartNumber != null && record.ReplaceInventoryItemIDWithPartNumber != customer.ReplaceInventoryItemIDWithPartNumber)
                {
                    customer.ReplaceInventoryItemIDWithPartNumber = record.ReplaceInventoryItemIDWithPartNumber.Value;
                }
            }
            if (record.UseEmailToDeliverForms != null && record.UseEmailToDeliverForms != customer.UseEmailToDeliverForms)
            {
                customer.UseEmailToDeliverForms = record.UseEmailToDeliverForms.Value;
            }
            if (record.CreditStatus != null && record.CreditStatus != customer.CreditStatus)
            {
                customer.CreditStatus = record.CreditStatus.Value;
            }
            if (record.Terms != null)
            {
                // Terms are always reassigned from SetTerms, which receives the current terms to
                // merge into.
                customer.Terms = SetTerms(record.Terms, customer.Terms);
            }
            if (record.Email != null && record.Email != customer.Email)
            {
                customer.Email = record.Email;
            }
            if (record.WebSiteURL != null && record.WebSiteURL != customer.WebSiteURL)
            {
                customer.WebSiteURL = record.WebSiteURL;
            }

            // Phone numbers are never written. The list is cleared from the record, and a warning
            // is logged only when Core.RunTime.CanLog allows it.
            if ((record.PhoneNumbers != null) && (record.PhoneNumbers.Count > 0))
            {
                record.PhoneNumbers = null;
                if (Core.RunTime.CanLog)
                    Core.RunTime.ActiveWorkflow.Log.Warning($"Unable to set {nameof(record.PhoneNumbers)} collection as this field is read only in the Sage 50 (US) developer kit.");

            }

            //
            //  Finished Successfully
            //
            return customer;
        }

        /// <summary>
        /// Customer Lookup
        /// </summary>
        CustomerLookup m_CustomerLookup = null;

        /// <summary>
        /// Price Level Lookup
        /// </summary>
        PriceLevelLookup m_PriceLevelLookup = null;


        #endregion Overrides
    }
}
