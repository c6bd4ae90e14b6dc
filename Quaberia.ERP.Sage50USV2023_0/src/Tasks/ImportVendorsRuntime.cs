/*
 * Copies one imported vendor record onto a vendor in the Sage API. Connect must succeed first,
 * since it creates the vendor lookup that both the ID check and ProcessRecord use. ProcessRecord
 * loads or creates the Sage vendor, settles its ID, then walks the fields one by one: a null field
 * in the record leaves the Sage value alone, and most values are written only when they differ.
 * Ship method, payment method, accounts and employee are resolved through lookups, and a failed
 * lookup logs an error on the record and carries on. Where the record leaves a value out, some
 * steps copy the Sage value back into it.
 */
using System.Linq;
using Sage.Peachtree.API;
using Quaberia.ERP.Sage50USV2023_0.Extensions;
using Quaberia.ERP.Sage50USV2023_0.Lookups;
using Quaberia.ERP.Sage50USV2023_0.Objects;
using Vendor = Quaberia.ERP.Sage50USV2023_0.Objects.Vendor;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    public class ImportVendorsRuntime : BaseImportCompanyRuntime<Vendor, Sage.Peachtree.API.Vendor>
    {
        /// <summary>
        /// Set only by a successful Connect; until then it is null and neither CompanyExistsWithId
        /// nor ProcessRecord can use it.
        /// </summary>
        private VendorLookup m_VendorLookup;


		~ImportVendorsRuntime()
		{
			m_VendorLookup = null;
		}
				
		public override bool Connect()
        {
            // The base connection must be up before Connection.Company can hand out a vendor
            // lookup; if it fails, the lookup stays unset and false is returned.
            var result = base.Connect();

            if (result)
            {
                m_VendorLookup = Connection.Company.VendorLookup();
            }

            return result;
        }

        protected override bool CompanyExistsWithId(string companyId)
        {
            // An ID counts as taken when the lookup finds a vendor whose ID field equals it.
            return m_VendorLookup.FromField("ID", companyId).HasValue;
        }

        public override Sage.Peachtree.API.Vendor ProcessRecord(Vendor record)
        {
            // IsAdded marks a vendor that did not exist before this call; an existing vendor keeps
            // its Sage ID, and the record is updated to match.
            var vendor = m_VendorLookup.LoadOrCreate(record);
            if (vendor.IsAdded)
            {
                if (string.IsNullOrEmpty(vendor.ID))
                {
                    // A new vendor without an ID either gets one from the generation settings or
                    // is flagged, since an ID is required; either way the method carries on, so
                    // errors in later fields are still logged in the same pass.
                    if (AutoGenerateAccountIdSettings.AutoGenerateId)
                    {
                        record.Id = AutoGenerateCompanyId(record);
                        // An empty result means no unique ID could be produced; the vendor is left
                        // without an ID and the error is logged against the Id field.
                        if (string.IsNullOrEmpty(record.Id))
                        {
                            LogImportError(record, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = "Id", Message = "Failed to generate a unique value based on the specified Auto Generate ID Settings."});
                        }
                        else
                        {
                            vendor.ID = record.Id;
                        }
                    }
                    else
                    {
                        LogImportError(record, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = "Id", Message = "Field requires a value."});
                    }
                }
            }
            else
            {
                // Writing Sage's ID back keeps the record matched to the vendor it updated.
                record.Id = vendor.ID;
            }

            if (record.Name != null && record.Name != vendor.Name)
            {
                vendor.Name = record.Name;
            }

            if (record.IsInactive != null && record.IsInactive != vendor.IsInactive)
            {
                vendor.IsInactive = (bool) record.IsInactive;
            }

            if (record.AccountNumber != null && record.AccountNumber != vendor.AccountNumber)
            {
                vendor.AccountNumber = record.AccountNumber;
            }

            if (record.Category != null && record.Category != vendor.Category)
            {
                vendor.Category = record.Category;
            }

            SetCustomFields(record, vendor.CustomFieldValues);

            if (record.ShipVia != null && record.ShipVia != vendor.ShipVia)
            {
                // The record gives a ship method by name; if no match is found the vendor keeps
                // its current ship method.
                var shipVia = m_ShipViaLookup.Lookup(record.ShipVia);
                if (shipVia != null)
                {
                    vendor.ShipVia = shipVia;
                }
                else
                {
                    LogImportError(record, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = "ShipVia", Message = string.Format("No {0} with {1} '{2}' was found.", "ship method", "name", record.ShipVia)});
                }
            }

            if (record.UseEmailToDeliverForms != null && record.UseEmailToDeliverForms != vendor.UseEmailToDeliverForms)
            {
                vendor.UseEmailToDeliverForms = (bool) record.UseEmailToDeliverForms;
            }

            // Sage only allows one of these two options to be true.
            if (record.ReplaceInventoryItemIDWithUPC != null && record.ReplaceInventoryItemIDWithPartNumber != null)
            {
                // When both flags are given, both true is rejected and neither flag changes; any
                // other pair, including both false, is written as given.
                if ((bool) record.ReplaceInventoryItemIDWithUPC && (bool) record.ReplaceInventoryItemIDWithPartNumber)
                {
                    LogImportError(record, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = "ReplaceInventoryItemIDWithPartNumber", Message = "Cannot set ReplaceInventoryItemIDWithPartNumber to true when ReplaceInventoryItemIDWithUPC is true."});
                }
                else
                {
                    vendor.ReplaceInventoryItemIDWithUPC = (bool) record.ReplaceInventoryItemIDWithUPC;
                    vendor.ReplaceInventoryItemIDWithPartNumber = (bool) record.ReplaceInventoryItemIDWithPartNumber;
                }
            }
            else if (record.ReplaceInventoryItemIDWithUPC != null)
            {
                // Only the UPC flag is given: the part-number flag is set to its opposite and
                // copied back into the record. Example: UPC false on a vendor with UPC true gives
                // UPC false and part number true.
                if (record.ReplaceInventoryItemIDWithUPC != vendor.ReplaceInventoryItemIDWithUPC)
                {
                    vendor.ReplaceInventoryItemIDWithUPC = (bool) record.ReplaceInventoryItemIDWithUPC;
                    vendor.ReplaceInventoryItemIDWithPartNumber = !(bool) record.ReplaceInventoryItemIDWithUPC;
                    record.ReplaceInventoryItemIDWithPartNumber = vendor.ReplaceInventoryItemIDWithPartNumber;
                }
            }
            else if (record.ReplaceInventoryItemIDWithPartNumber != null && record.ReplaceInventoryItemIDWithPartNumber != vendor.ReplaceInventoryItemIDWithPartNumber)
            {
                // Mirror of the case above, driven by the part-number flag: the UPC flag becomes
                // its opposite in both the vendor and the record.
                vendor.ReplaceInventoryItemIDWithUPC = !(bool) record.ReplaceInventoryItemIDWithPartNumber;
                vendor.ReplaceInventoryItemIDWithPartNumber = (bool) record.ReplaceInventoryItemIDWithPartNumber;
                record.ReplaceInventoryItemIDWithUPC = !(bool) record.ReplaceInventoryItemIDWithPartNumber;
            }

            if(record.PaymentMethod != null && record.PaymentMethod != vendor.PaymentMethod)
            {
                // Same pattern as ship method: a name that matches no payment method logs an error
                // and leaves the vendor's value unchanged.
                var paymentMethod = m_PaymentMethodLookup.Lookup(record.PaymentMethod);
                if(paymentMethod != null)
                {
                    vendor.PaymentMethod = paymentMethod;
                }
                else
                {
                    LogImportError(record, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = "PaymentMethod", Message = string.Format("No {0} with {1} '{2}' was found.", "payment method", "name", record.PaymentMethod)});
                }
            }

            if (record.CashAccountReference != null)
            {
                // The record holds an account ID; the lookup turns it into the Sage reference
                // stored on the vendor, and an unknown ID is logged without touching the current
                // account.
                var result = m_AccountLookup.FromField("ID", record.CashAccountReference);
                if (result.HasValue)
                {
                    if (result.Reference != vendor.CashAccountReference)
                    {
                        vendor.CashAccountReference = result.Reference;
                    }
                }
                else
                {
                    LogImportError(record, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = "CashAccountReference", Message = string.Format("No {0} with {1} '{2}' was found.", "account", "ID", record.CashAccountReference)});
                }
            }

            if (record.Terms != null)
            {
                // SetTerms receives the vendor's current terms, and its result replaces them on
                // the vendor.
                vendor.Terms = SetTerms(record.Terms, vendor.Terms);
            }

            // Each of the four record contacts is paired with the matching contact on the Sage
            // vendor.
            SetContact(record.PaymentsContact, vendor.PaymentsContact);
            SetContact(record.ShipmentsContact, vendor.ShipmentsContact);
            SetContact(record.MailToContact, vendor.MailToContact);
            SetContact(record.PurchaseOrdersContact, vendor.PurchaseOrdersContact);

            if (record.Email != null && record.Email != vendor.Email)
            {
                vendor.Email = record.Email;
            }

            if (record.VendorSince != null)
            {
                // A supplied date is written even when equal; when none is supplied, the vendor's
                // current date is copied back into the record.
                vendor.VendorSince = (System.DateTime) record.VendorSince;
            }
            else
            {
                record.VendorSince = vendor.VendorSince;
            }

            if (record.PurchaseRepresentativeReference != null)
            {
                // Resolves an employee ID to its Sage reference, the same way the account fields
                // are resolved.
                var result = m_EmployeeLookup.FromField("ID", record.PurchaseRepresentativeReference);
                if (result.HasValue)
                {
                    if (result.Reference != vendor.PurchaseRepresentativeReference)
                    {
                        vendor.PurchaseRepresentativeReference = result.Reference;
                    }
                }
                else
                {
                    LogImportError(record, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = "PurchaseRepresentativeReference", Message = string.Format("No {0} with {1} '{2}' was found.", "employee", "ID", record.PurchaseRepresentativeReference)});
                }
            }

            if (record.ExpenseAccountReference != null)
            {
                // The expense account ID goes through the same account lookup as the cash account.
                var result = m_AccountLookup.FromField("ID", record.ExpenseAccountReference);
                if (result.HasValue)
                {
                    if (result.Reference != vendor.ExpenseAccountReference)
                    {
                        vendor.ExpenseAccountReference = result.Reference;
                    }
                }
                else
                {
                    LogImportError(record, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = "AccountReference", Message = string.Format("No {0} with {1} '{2}' was found.", "account", "ID", record.ExpenseAccountReference)});
                }
            }

            // The local enum is cast to Sage's enum by underlying numeric value, so the two enums
            // must keep matching values for this comparison and assignment to mean the same form
            // type.
            if (record.Form1099Type != null && (Sage.Peachtree.API.VendorForm1099TypeEnum)record.Form1099Type != vendor.Form1099Type)
            {
                vendor.Form1099Type = (Sage.Peachtree.API.VendorForm1099TypeEnum) record.Form1099Type;
            }

            if (record.IncludePurchaseRepresentativeOnEmailedForms != null && record.IncludePurchaseRepresentativeOnEmailedForms != vendor.IncludePurchaseRepresentativeOnEmailedForms)
            {
                vendor.IncludePurchaseRepresentativeOnEmailedForms = (bool) record.IncludePurchaseRepresentativeOnEmailedForms;
            }

            if (record.TaxIDNumber != null && record.TaxIDNumber != vendor.TaxIDNumber)
            {
                vendor.TaxIDNumber = record.TaxIDNumber;
            }

            if (record.UsingPaymentDefaults != null && record.UsingPaymentDefaults != vendor.UsingPaymentDefaults)
            {
                vendor.UsingPaymentDefaults = (bool) record.UsingPaymentDefaults;
            }

            // The vendor comes back with all accepted changes applied; steps that failed leave its
            // old values in place and show up only as import errors on the record.
            return vendor;
        }
    }
}
