/*
 * Maps an incoming customer record onto a Sage 50 US customer, either found by the configured
 * match fields or newly created, and reports each problem through LogImportError instead of
 * throwing. Connect must succeed first, because it builds the customer and price level lookups
 * that CompanyExistsWithId and ProcessRecord use. BeforeValidate gives an empty new bill-to
 * contact the customer's name as its company name. ProcessRecord copies plain fields only when a
 * value is supplied and differs from Sage, and turns imported IDs and names for sales rep,
 * accounts, ship method, payment method and price level into Sage references. Contacts, custom
 * fields and terms go through shared helpers.
 */
using System.Collections.Generic;
using Sage.Peachtree.API;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.ERP.Sage50USV2023_0.Extensions;
using Quaberia.ERP.Sage50USV2023_0.Lookups;
using Quaberia.ERP.Sage50USV2023_0.Objects;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    /// <summary>
    /// Pairs the import type Objects.Customer with the Sage API customer it is written into; these
    /// type arguments fix what ProcessRecord and BeforeValidate receive.
    /// </summary>
    public class ImportCustomersRuntime : BaseImportCompanyRuntime<Objects.Customer, Sage.Peachtree.API.Customer>
    {
        /// <summary>
        /// Built in Connect and null until a connection succeeds; used both to find the customer an
        /// imported record updates and to check IDs.
        /// </summary>
        private CustomerLookup m_CustomerLookup = null;
        /// <summary>
        /// Turns an imported price level name into its numeric level; also created in Connect.
        /// </summary>
        private PriceLevelLookup m_PriceLevelLookup = null;

        /// <summary>
        /// The finalizer only drops the references to the two lookups.
        /// </summary>
        ~ImportCustomersRuntime()
        {
            m_CustomerLookup = null;
            m_PriceLevelLookup = null;
        }

        /// <summary>
        /// Fields handed to LoadOrCreate to decide which existing customer, if any, an imported
        /// record updates.
        /// </summary>
        public List<MatchCustomersEnum> MatchCustomersOn { get; set; }
        /// <summary>
        /// When false, record.Contacts is ignored and only the bill-to contact is written.
        /// </summary>
        public bool ImportMultipleContacts { get; set; }
        /// <summary>
        /// Fields SetContacts uses to pair imported contacts with existing ones; only read when
        /// ImportMultipleContacts is true.
        /// </summary>
        public List<MatchContactsEnum> MatchContactsOn { get; set; }

        public override bool Connect()
        {
            // The lookups come from the connected Company, so they are built only after the base
            // connection succeeds; on failure they stay null and false is returned.
            var connected = base.Connect();
            if (connected)
            {
                m_CustomerLookup = (Connection.Company as Sage.Peachtree.API.Company).CustomerLookup();
                m_PriceLevelLookup = (Connection.Company as Sage.Peachtree.API.Company).PriceLevelLookup();
            }
            return connected;
        }

        /// <summary>
        /// Checks the ID field only, whatever MatchCustomersOn holds; m_CustomerLookup must already
        /// have been set by Connect.
        /// </summary>
        protected override bool CompanyExistsWithId(string companyId)
        {
            return m_CustomerLookup.FromField("ID", companyId).HasValue;
        }

        /// <summary>
        /// This method is called before the record is validated
        /// </summary>
        public override void BeforeValidate(Objects.Customer quaberiaRecord, Sage.Peachtree.API.Customer sageRecord)
        {
            // The base step runs first, so its changes are in place before the bill-to default
            // below is applied.
            base.BeforeValidate(quaberiaRecord, sageRecord);

            // Only a newly added bill-to contact is touched, so a saved contact on an existing
            // customer is left alone by this method.
            if (sageRecord.BillToContact.IsAdded)
            {
                // if there is no Bill to Contact Name or Address if they are a new contact and the Customer Name is entered then we map the Customer Name over to the Bill To Contact

                if (quaberiaRecord.BillToContact == null || string.IsNullOrEmpty(sageRecord.BillToContact.LastName) &&
                        string.IsNullOrEmpty(sageRecord.BillToContact.CompanyName) &&
                        string.IsNullOrEmpty(sageRecord.BillToContact.Address.Address1))
                {
                    // Because && binds tighter than ||, this runs when the import has no bill-to
                    // contact at all, or when last name, company name and first address line are
                    // all empty. Example: a new customer named Acme with no contact data gets Acme
                    // as its bill-to company name.
                    sageRecord.BillToContact.CompanyName = sageRecord.Name;

                    // The import record is given the same company name, creating the contact if
                    // needed, so both sides agree on the bill-to contact.
                    if (quaberiaRecord.BillToContact == null)
                        quaberiaRecord.BillToContact = new Objects.Contact();

                    quaberiaRecord.BillToContact.CompanyName = sageRecord.Name;
                }
            }
        }

        /// <summary>
        /// Returns the Sage customer with imported values applied; errors are logged per field and
        /// processing carries on, so one record can collect several errors.
        /// </summary>
        public override Sage.Peachtree.API.Customer ProcessRecord(Objects.Customer record)
        {
            // Finds a customer by the MatchCustomersOn fields or creates a new one; IsAdded tells
            // which happened.
            Sage.Peachtree.API.Customer sageRecord = m_CustomerLookup.LoadOrCreate(record, MatchCustomersOn);

            if (sageRecord.IsAdded)
            {
                // New Customers only.
                if (string.IsNullOrEmpty(sageRecord.ID))
                {
                    // A new customer with no ID either gets one generated from
                    // AutoGenerateAccountIdSettings or is reported as missing its Id.
                    if (AutoGenerateAccountIdSettings.AutoGenerateId)
                    {
                        // Attempt to generate ID
                        record.Id = AutoGenerateCompanyId(record);
                        // An empty result means no usable ID could be generated; the error is
                        // logged and the Sage ID stays empty.
                        if (string.IsNullOrEmpty(record.Id))
                        {
                            LogImportError(record, new ImportMessage()
                            {
                                Type = ImportMessageTypeEnum.Error,
                                Field = "Id",
                                Message = "Failed to generate a unique value based on the specified Auto Generate ID Settings."
                            });
                        }
                        else
                        {
                            // Only a generated value reaches the Sage record, so record.Id and
                            // sageRecord.ID stay equal.
                            sageRecord.ID = record.Id;
                        }
                    }
                    else
                    {
                        LogImportError(record, new ImportMessage()
                        {
                            Type = ImportMessageTypeEnum.Error,
                            Field = "Id",
                            Message = "Field requires a value."
                        });
                    }
                }
            }
            else
            {
                // Set our record Id as the sageRecord Id
                // this way if the Sage Unique field is something else, we will still have the correct Id for the Contacts and Custom Fields
                record.Id = sageRecord.ID;
            }

            // Set known fields
            if (record.Name != null && record.Name != sageRecord.Name) { sageRecord.Name = record.Name; }
            // Null means the field was not supplied and leaves the Sage value as it is; a value is
            // written only when it differs. Every plain field that follows works the same way.
            if (record.IsProspect != null && record.IsProspect != sageRecord.IsProspect) { sageRecord.IsProspect = record.IsProspect.Value; }
            if (record.IsInactive != null && record.IsInactive != sageRecord.IsInactive) { sageRecord.IsInactive = record.IsInactive.Value; }
            if (record.AccountNumber != null && record.AccountNumber != sageRecord.AccountNumber) { sageRecord.AccountNumber = record.AccountNumber; }
            if (record.Category != null && record.Category != sageRecord.Category) { sageRecord.Category = record.Category; }

            // Set custom fields
            SetCustomFields(record, sageRecord.CustomFieldValues);
            SetContact(record.BillToContact, sageRecord.BillToContact);
            if (ImportMultipleContacts)
                SetContacts(sageRecord, record.Contacts, sageRecord.Contacts, MatchContactsOn);

            // Reference fields take the other record's ID, turn it into a Sage reference, and log
            // an error naming the missing employee when nothing matches; the account references
            // below follow the same pattern.
            if (record.SalesRepresentativeReference != null)
            {
                EmployeeLookupResult result = m_EmployeeLookup.FromField("ID", record.SalesRepresentativeReference);

                if (result.HasValue)
                {
                    // Only update reference if they are different
                    if (result.Reference != sageRecord.SalesRepresentativeReference) sageRecord.SalesRepresentativeReference = result.Reference;
                }
                else
                {
                    LogImportError(record, new ImportMessage()
                    {
                        Type = ImportMessageTypeEnum.Error,
                        Field = "SalesRepresentativeReference",
                        Message = string.Format("No {0} with {1} '{2}' was found.", "employee", "ID", record.SalesRepresentativeReference)
                    });
                }
            }
            // Same ID-to-reference pattern as the sales representative, but against the account
            // lookup.
            if (record.UsualSalesAccountReference != null)
            {
                AccountLookupResult result = m_AccountLookup.FromField("ID", record.UsualSalesAccountReference);

                if (result.HasValue)
                {
                    // Only update reference if they are different
                    if (result.Reference != sageRecord.UsualSalesAccountReference) sageRecord.UsualSalesAccountReference = result.Reference;
                }
                else
                {
                    LogImportError(record, new ImportMessage()
                    {
                        Type = ImportMessageTypeEnum.Error,
                        Field = "UsualSalesAccountReference",
                        Message = string.Format("No {0} with {1} '{2}' was found.", "account", "ID", record.UsualSalesAccountReference)
                    });
                }
            }
            if (record.ShipVia != null && record.ShipVia != sageRecord.ShipVia)
            {
                // Ship method is looked up by name, and a null return means no match; payment
                // method below works the same way.
                string shipviaRef = m_ShipViaLookup.Lookup(record.ShipVia);
                if (shipviaRef != null)
                {
                    sageRecord.ShipVia = shipviaRef;
                }
                else
                {
                    LogImportError(record, new ImportMessage()
                    {
                        Type = ImportMessageTypeEnum.Error,
                        Field = "ShipVia",
                        Message = string.Format("No {0} with {1} '{2}' was found.", "ship method", "name", record.ShipVia)
                    });
                }
            }
            if (record.OpenPurchaseOrderNumber != null &&
                record.OpenPurchaseOrderNumber != sageRecord.OpenPurchaseOrderNumber) { sageRecord.OpenPurchaseOrderNumber = record.OpenPurchaseOrderNumber; }
            if (record.ResaleNumber != null && record.ResaleNumber != sageRecord.ResaleNumber) { sageRecord.ResaleNumber = record.ResaleNumber; }
            // Cash account uses the same account lookup as the usual sales account.
            if (record.CashAccountReference != null)
            {
                AccountLookupResult result = m_AccountLookup.FromField("ID", record.CashAccountReference);

                if (result.HasValue)
                {
                    // Only update reference if they are different
                    if (result.Reference != sageRecord.CashAccountReference) sageRecord.CashAccountReference = result.Reference;
                }
                else
                {
                    LogImportError(record, new ImportMessage()
                    {
                        Type = ImportMessageTypeEnum.Error,
                        Field = "CashAccountReference",
                        Message = string.Format("No {0} with {1} '{2}' was found.", "account", "ID", record.CashAccountReference)
                    });
                }
            }
            if (record.PaymentMethod != null && record.PaymentMethod != sageRecord.PaymentMethod)
            {
                string paymentMethodRef = m_PaymentMethodLookup.Lookup(record.PaymentMethod);
                if (paymentMethodRef != null)
                {
                    sageRecord.PaymentMethod = paymentMethodRef;
                }
                else
                {
                    LogImportError(record, new ImportMessage()
                    {
                        Type = ImportMessageTypeEnum.Error,
                        Field = "PaymentMethod",
                        Message = string.Format("No {0} with {1} '{2}' was found.", "payment method", "name", record.PaymentMethod)
                    });
                }
            }
            if (record.PriceLevel != null)
            {
                // LookupLevel returns -1 when the name matches no level; any other value becomes
                // the customer's price level, written only if it differs.
                short priceLevelValue = m_PriceLevelLookup.LookupLevel(record.PriceLevel);
                // If there is no ref number that we import and no ref number from the lookup, then there are no price levels set up and we give error accordingly

                if (priceLevelValue == -1)
                {
                    LogImportError(record, new ImportMessage()
                    {
                        Type = ImportMessageTypeEnum.Error,
                        Field = "PriceLevel",
                        Message = string.Format("No {0} with {1} '{2}' was found.", "price level", "name", record.PriceLevel)
                    });
                }
                else if (sageRecord.PriceLevel != priceLevelValue)
                {
                    sageRecord.PriceLevel = priceLevelValue;
                }
            }
            // This check only logs an error; the two assignments that follow still run, and each
            // copies its flag if it differs.
            if (record.ReplaceInventoryItemIDWithUPC != null &&
                record.ReplaceInventoryItemIDWithPartNumber != null)
            {
                // If they are both set as true, we have an error with the default state unclear...
                if (record.ReplaceInventoryItemIDWithUPC == true && record.ReplaceInventoryItemIDWithPartNumber == true)
                {
                    LogImportError(record, new ImportMessage()
                    {
                        Type = ImportMessageTypeEnum.Error,
                        Field = "ReplaceInventoryItemIDWithUPC/ReplaceInventoryItemIDWithPartNumber",
                        Message = "Unable to set replace item ID option as both have been provided as true"
                    });
                }
            }

            if (record.ReplaceInventoryItemIDWithUPC != null && record.ReplaceInventoryItemIDWithUPC != sageRecord.ReplaceInventoryItemIDWithUPC)
            {
                sageRecord.ReplaceInventoryItemIDWithUPC = record.ReplaceInventoryItemIDWithUPC.Value;
            }
            if (record.ReplaceInventoryItemIDWithPartNumber != null && record.ReplaceInventoryItemIDWithPartNumber != sageRecord.ReplaceInventoryItemIDWithPartNumber)
            {
                sageRecord.ReplaceInventoryItemIDWithPartNumber = record.ReplaceInventoryItemIDWithPartNumber.Value;
            }
            if (record.UseEmailToDeliverForms != null && record.UseEmailToDeliverForms != sageRecord.UseEmailToDeliverForms)
            {
                sageRecord.UseEmailToDeliverForms = record.UseEmailToDeliverForms.Value;
            }
            // The imported credit status is cast straight to the Sage enum, so its numeric values
            // must line up with CustomerCreditStatusEnum.
            if (record.CreditStatus != null && (Sage.Peachtree.API.CustomerCreditStatusEnum)record.CreditStatus != sageRecord.CreditStatus)
            {
                sageRecord.CreditStatus = (Sage.Peachtree.API.CustomerCreditStatusEnum)record.CreditStatus.Value;
            }
            if (record.Terms != null)
            {
                // SetTerms receives the current Sage terms, and its return value is assigned back
                // to the Sage record.
                sageRecord.Terms = SetTerms(record.Terms, sageRecord.Terms);
            }
            if (record.Email != null && record.Email != sageRecord.Email) { sageRecord.Email = record.Email; }
            if (record.WebSiteURL != null && record.WebSiteURL != sageRecord.WebSiteURL) { sageRecord.WebSiteURL = record.WebSiteURL; }
            // A supplied list is dropped from the import record; the warning depends on
            // RunTime.CanLog, so with logging off the numbers are dropped without a message.
            if (record.PhoneNumbers != null && record.PhoneNumbers.Count > 0)
            {
                // Clear our phone numbers list of provided fields as its read only and cant be set in the Sage 50 US Dev Kit & log a warning if we tried
                record.PhoneNumbers = null;

                if (RunTime.CanLog)
                {
                    RunTime.ActiveWorkflow.Log.Warning("Unable to set PhoneNumbers collection as this field is read only in the Sage 50 (US) developer kit.");
                }
            }

            return sageRecord;
        }

    }
}
