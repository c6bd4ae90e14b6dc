/*
 * Imports vendor records into a Sage 50 US company by matching each incoming record to a stored or
 * a new vendor and copying its values across. Connect must succeed before records are processed,
 * because it creates the vendor lookup used by the ID check and by ProcessRecord. ProcessRecord
 * settles the vendor ID first, then updates each field the record supplies, resolving ship method,
 * payment method, accounts and purchase representative through lookups. Problems are logged on the
 * record as import messages and processing goes on, and some values read from the vendor are
 * copied back into the record.
 */
using System;
using Sage.Peachtree.API;
using Quaberia.ERP.Sage50US.Lookups;
using Quaberia.ERP.Sage50US.Extensions;

namespace Quaberia.ERP.Sage50US.Tasks
{
    public class ImportVendorsRuntime : BaseImportCompanyRuntime<Quaberia.ERP.Sage50US.Objects.Vendor, Sage.Peachtree.API.Vendor>
    {
        #region Private Variables

        /// <summary>
        /// Created in Connect and null until then.
        /// </summary>
        private VendorLookup m_VendorLookup = null;

        #endregion

        #region Constructor/Destructor

        ~ImportVendorsRuntime()
        {
            m_VendorLookup = null;
        }

        #endregion

        #region Overriden Methods

        /// <summary>
        /// The vendor lookup is built only after the base connection succeeds, so after a failed
        /// Connect it stays null.
        /// </summary>
        public override bool Connect()
        {
            bool result = base.Connect();

            if (result)
                m_VendorLookup = Connection.Company.VendorLookup();

            return result;
        }

        /// <summary>
        /// True when the vendor lookup finds a vendor whose ID field equals companyId.
        /// </summary>
        protected override bool CompanyExistsWithId(string companyId)
        {
            return m_VendorLookup.FromField("ID", companyId).HasValue;
        }

        /// <summary>
        /// Handles one record and returns the vendor with the changes applied. An error on one
        /// field is logged and the remaining fields are still processed.
        /// </summary>
        public override Sage.Peachtree.API.Vendor ProcessRecord(Quaberia.ERP.Sage50US.Objects.Vendor record)
        {
            // LoadOrCreate yields the vendor to update; the IsAdded branch below treats it as new.
            Sage.Peachtree.API.Vendor vendor = m_VendorLookup.LoadOrCreate(record);

            // For a vendor that is not new, the record's Id is replaced by the stored ID so the
            // record echoes the vendor it matched.
            if (vendor.IsAdded)
            {
                // A new vendor without an ID gets a generated one when the settings allow it;
                // otherwise a required-field error is logged and the ID stays empty. A new vendor
                // that already has an ID keeps it.
                if (String.IsNullOrEmpty(vendor.ID))
                {
                    if (AutoGenerateAccountIdSettings.AutoGenerateId)
                    {
                        // The generated ID is also stored on the record, and an empty result is
                        // treated as a failed generation.
                        record.Id = AutoGenerateCompanyId(record);

                        if (String.IsNullOrEmpty(record.Id))
                        {
                            this.LogImportError(record,
                                        new Objects.ImportMessage
                                        {
                                            Type = Objects.ImportMessageTypeEnum.Error,
                                            Field = "Id",
                                            Message = "Failed to generate a unique value based on the specified Auto Generate ID Settings."
                                        });
                        }
                        else
                            vendor.ID = record.Id;
                    }
                    else
                        this.LogImportError(record,
                                new Objects.ImportMessage
                                {
                                    Type = Objects.ImportMessageTypeEnum.Error,
                                    Field = "Id",
                                    Message = "Field requires a value."
                                });
                }        
            }
            else
                record.Id = vendor.ID;

            // From here each field follows one rule: a null in the record leaves the vendor
            // unchanged, and the vendor is written only when the value differs.
            if (record.Name != null && record.Name != vendor.Name)
            {
                vendor.Name = record.Name;
            }

            if (record.IsInactive != null && record.IsInactive != vendor.IsInactive)
            {
                vendor.IsInactive = record.IsInactive.Value;
            }

            if (record.AccountNumber != null && record.AccountNumber != vendor.AccountNumber)
            {
                vendor.AccountNumber = record.AccountNumber;
            }

            if (record.Category != null && record.Category != vendor.Category)
            {
                vendor.Category = record.Category;
            }

            this.SetCustomFields(record, vendor.CustomFieldValues);

            // The ship method name is resolved through the ship-via lookup. A null result counts
            // as not found, logs an error and leaves the vendor's ship method as it was.
            if (record.ShipVia != null && record.ShipVia != vendor.ShipVia)
            {
                string shipVia = m_ShipViaLookup.Lookup(record.ShipVia);
                if (shipVia != null)
                {
                    vendor.ShipVia = shipVia;
                }
                else
                {
                    this.LogImportError(record,
                                        new Objects.ImportMessage
                                                    {
                                                        Type = Objects.ImportMessageTypeEnum.Error,
                                                        Field = "ShipVia",
                                                        Message = String.Format("No {0} with {1} '{2}' was found.",
                                                                                "ship method",
                                                                                "name",
                                                                                record.ShipVia)
                                                    });
                }
            }

            if (record.UseEmailToDeliverForms != null && record.UseEmailToDeliverForms != vendor.UseEmailToDeliverForms)
            {
                vendor.UseEmailToDeliverForms = record.UseEmailToDeliverForms.Value;
            }

            // UPC and part-number replacement are kept apart. When both are given, both true is an
            // error and neither is written; any other pair, even both false, is written as given.
            // When only one is given and it differs, the other is set to its opposite on vendor
            // and record: UPC=true on a vendor with UPC=false sets part number to false on both.
            if (record.ReplaceInventoryItemIDWithUPC != null && record.ReplaceInventoryItemIDWithPartNumber != null)
            {
                if (record.ReplaceInventoryItemIDWithUPC.Value && record.ReplaceInventoryItemIDWithPartNumber.Value)
                {
                    this.LogImportError(record,
                                        new Objects.ImportMessage
                                        {
                                            Type = Objects.ImportMessageTypeEnum.Error,
                                            Field = "ReplaceInventoryItemIDWithPartNumber",
                                            Message = "Cannot set ReplaceInventoryItemIDWithPartNumber to true when ReplaceInventoryItemIDWithUPC is true."
                                        });
                }
                else
                {
                    vendor.ReplaceInventoryItemIDWithUPC = record.ReplaceInventoryItemIDWithUPC.Value;
                    vendor.ReplaceInventoryItemIDWithPartNumber = record.ReplaceInventoryItemIDWithPartNumber.Value;
                }
            }
            else if (record.ReplaceInventoryItemIDWithUPC != null && record.ReplaceInventoryItemIDWithUPC != vendor.ReplaceInventoryItemIDWithUPC)
            {
                vendor.ReplaceInventoryItemIDWithUPC = record.ReplaceInventoryItemIDWithUPC.Value;
                vendor.ReplaceInventoryItemIDWithPartNumber = !record.ReplaceInventoryItemIDWithUPC.Value;
                record.ReplaceInventoryItemIDWithPartNumber = vendor.ReplaceInventoryItemIDWithPartNumber;
            }
            else if (record.ReplaceInventoryItemIDWithPartNumber != null && record.ReplaceInventoryItemIDWithPartNumber != vendor.ReplaceInventoryItemIDWithPartNumber)
            {
                vendor.ReplaceInventoryItemIDWithUPC = !record.ReplaceInventoryItemIDWithPartNumber.Value;
                vendor.ReplaceInventoryItemIDWithPartNumber = record.ReplaceInventoryItemIDWithPartNumber.Value;
                record.ReplaceInventoryItemIDWithUPC = !record.ReplaceInventoryItemIDWithPartNumber.Value;
            }

            // Same pattern as the ship method, using the payment method lookup.
            if (record.PaymentMethod != null && record.PaymentMethod != vendor.PaymentMethod)
            {
                string paymentMethod = m_PaymentMethodLookup.Lookup(record.PaymentMethod);
                if (paymentMethod != null)
                {
                    vendor.PaymentMethod = paymentMethod;
                }
                else
                {
                    this.LogImportError(record,
                                        new Objects.ImportMessage
                                        {
                                            Type = Objects.ImportMessageTypeEnum.Error,
                                            Field = "PaymentMethod",
                                            Message = String.Format("No {0} with {1} '{2}' was found.",
                                                                    "payment method",
                                                                    "name",
                                                                    record.PaymentMethod)
                                        });
                }
            }

            // The cash account is found by its ID, and the vendor stores the lookup's Reference
            // rather than the ID text. The lookup runs whenever a reference is supplied; an
            // unknown ID logs an error and keeps the vendor's account.
            if (record.CashAccountReference != null)
            {
                AccountLookupResult cashAccountLookupResult = m_AccountLookup.FromField("ID", record.CashAccountReference);
                if (cashAccountLookupResult.HasValue)
                {
                    if (cashAccountLookupResult.Reference != vendor.CashAccountReference)
                    {
                        vendor.CashAccountReference = cashAccountLookupResult.Reference;
                    }
                }
                else
                {
                    this.LogImportError(record,
                                        new Objects.ImportMessage
                                        {
                                            Type = Objects.ImportMessageTypeEnum.Error,
                                            Field = "CashAccountReference",
                                            Message = String.Format("No {0} with {1} '{2}' was found.",
                                                                    "account",
                                                                    "ID",
                                                                    record.CashAccountReference)
                                        });
                }
            }

            // SetTerms receives the current terms and returns the value to store, so its result is
            // assigned back.
            if (record.Terms != null)
            {
                vendor.Terms = this.SetTerms(record.Terms, vendor.Terms);
            }

            // Each of the four contacts is passed to SetContact here whether or not the record
            // supplied it.
            this.SetContact(record.PaymentsContact, vendor.PaymentsContact);
            this.SetContact(record.ShipmentsContact, vendor.ShipmentsContact);
            this.SetContact(record.MailToContact, vendor.MailToContact);
            this.SetContact(record.PurchaseOrdersContact, vendor.PurchaseOrdersContact);

            
            if (record.Email != null && record.Email != vendor.Email)
            {
                vendor.Email = record.Email;
            }

            // VendorSince is written whenever it is supplied, without a comparison; when it is
            // absent, the vendor's date is copied into the record instead.
            if (record.VendorSince.HasValue)
            {
                vendor.VendorSince = record.VendorSince.Value;
            }
            else
            {
                record.VendorSince = vendor.VendorSince;
            }

            // The purchase representative is resolved by employee ID, following the same pattern
            // as the cash account.
            if (record.PurchaseRepresentativeReference != null)
            {
                EmployeeLookupResult purchaseRepresentativeLookupResult = m_EmployeeLookup.FromField("ID", record.PurchaseRepresentativeReference);
                if (purchaseRepresentativeLookupResult.HasValue)
                {
                    if (purchaseRepresentativeLookupResult.Reference != vendor.PurchaseRepresentativeReference)
                    {
                        vendor.PurchaseRepresentativeReference = purchaseRepresentativeLookupResult.Reference;
                    }
                }
                else
                {
                    this.LogImportError(record,
                                        new Objects.ImportMessage
                                        {
                                            Type = Objects.ImportMessageTypeEnum.Error,
                                            Field = "PurchaseRepresentativeReference",
                                            Message = String.Format("No {0} with {1} '{2}' was found.",
                                                                    "employee",
                                                                    "ID",
                                                                    record.PurchaseRepresentativeReference)
                                        });
                }
            }

            // The expense account is resolved by account ID, like the cash account.
            if (record.ExpenseAccountReference != null)
            {
                AccountLookupResult expenseAccountLookupResult = m_AccountLookup.FromField("ID", record.ExpenseAccountReference);
                if (expenseAccountLookupResult.HasValue)
                {
                    if (expenseAccountLookupResult.Reference != vendor.ExpenseAccountReference)
                    {
                        vendor.ExpenseAccountReference = expenseAccountLookupResult.Reference;
                    }
                }
                else
                {
                    this.LogImportError(record,
                                        new Objects.ImportMessage
                                        {
                                            Type = Objects.ImportMessageTypeEnum.Error,
                                            Field = "AccountReference",
                                            Message = String.Format("No {0} with {1} '{2}' was found.",
                                                                    "account",
                                                                    "ID",
                                                                    record.ExpenseAccountReference)
                                        });
                }
            }
            
            // The remaining fields are plain values, copied when supplied and different from the
            // vendor's.
            if (record.Form1099Type != null && record.Form1099Type != vendor.Form1099Type)
            {
                vendor.Form1099Type = record.Form1099Type.Value;
            }
            if (record.IncludePurchaseRepresentativeOnEmailedForms != null && record.IncludePurchaseRepresentativeOnEmailedForms != vendor.IncludePurchaseRepresentativeOnEmailedForms)
            {
                vendor.IncludePurchaseRepresentativeOnEmailedForms = record.IncludePurchaseRepresentativeOnEmailedForms.Value;
            }
            if (record.TaxIDNumber != null && record.TaxIDNumber != vendor.TaxIDNumber)
            {
                vendor.TaxIDNumber = record.TaxIDNumber;
            }
            if (record.UsingPaymentDefaults != null && record.UsingPaymentDefaults != vendor.UsingPaymentDefaults)
            {
                vendor.UsingPaymentDefaults = record.UsingPaymentDefaults.Value;
            }

            // The vendor is returned even when errors were logged; the record's import messages
            // hold what went wrong.
            return vendor;
        }

        #endregion
    }
}
