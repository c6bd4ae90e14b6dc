/*
 * Imports contact payments, turning the names, codes and nested objects on each record into the
 * IDs the API needs before the record is sent. Initialise builds one lookup per kind of reference,
 * and Deinitialise drops them. ProcessRecord resolves the fields in a fixed order: transaction
 * type, contact, bank account, payment method, date, currency, tax rate, then each allocated
 * artefact. The transaction type comes first because the contact lookup and the invoice matching
 * both depend on it. Any failure is logged and makes the record return false.
 */
using System;
using WeltaFen.SageOne.Api.Lookup;
using WeltaFen.SageOne.Api.Objects.Artefact;
using WeltaFen.SageOne.Api.Objects.Contact;
using WeltaFen.SageOne.Helpers;
using WeltaFen.SageOne.Objects;

namespace WeltaFen.SageOne.Tasks
{
    [Serializable]
    [Quaberia.Core.Attributes.Task("Import Contact Payments", "Workflow")]
    [Quaberia.Core.Attributes.HelpLink("sage-business-cloud/import-contact-payments.html")]
    public class ImportContactPayments : SageOneBaseImport<ContactPayment>
    {
        /// <summary>
        /// These lookups are only set in Initialise, so ProcessRecord depends on Initialise having
        /// run first.
        /// </summary>
        private BankAccountLookup _bankAccountLookup;
        private ContactLookup _contactLookup;
        private ContactLookup _vendorLookup;
        private PaymentMethodLookup _paymentMethodLookup;
        private PurchaseInvoiceLookup _purchaseInvoiceLookup;
        private SalesInvoiceLookup _salesInvoiceLookup;
        private TaxRateLookup _taxRateLookup;

        public ImportContactPayments()
            : base("contact_payments")
        {
            Name = "Import Contact Payments";
        }

        protected override void Initialise()
        {
            _bankAccountLookup = new BankAccountLookup(Client);
            // Contacts are matched as CUSTOMER, except vendor payments and refunds, which match VENDOR.
            _contactLookup = new ContactLookup(Client, ContactTypeIdEnum.CUSTOMER);
            _vendorLookup = new ContactLookup(Client, ContactTypeIdEnum.VENDOR);
            _paymentMethodLookup = new PaymentMethodLookup(Client);
            _purchaseInvoiceLookup = new PurchaseInvoiceLookup(Client);
            _salesInvoiceLookup = new SalesInvoiceLookup(Client);
            _taxRateLookup = new TaxRateLookup(Client);
        }

        protected override void Deinitialise()
        {
            _bankAccountLookup = null;
            _contactLookup = null;
            _vendorLookup = null;
            _paymentMethodLookup = null;
            _purchaseInvoiceLookup = null;
            _salesInvoiceLookup = null;
            _taxRateLookup = null;
        }

        protected override System.Collections.Generic.List<ContactPayment> GetCollection(Api.Objects.SageOneCompany company)
        {
            return company.contact_payments;
        }

        protected override string GetResource()
        {
            return "contact_payments";
        }

        /// <summary>
        /// Fills in missing IDs from their nested objects and stops at the first field that cannot
        /// be resolved. IDs filled in before a failure stay on the record.
        /// </summary>
        protected override bool ProcessRecord(ContactPayment record)
        {
            // An explicit transaction_type_id wins; otherwise the nested transaction_type's id is
            // used, and the record fails if both are empty.
            if (string.IsNullOrEmpty(record.transaction_type_id))
            {
                if (!string.IsNullOrEmpty(record.transaction_type?.id))
                {
                    record.transaction_type_id = record.transaction_type?.id;
                }
                else
                {
                    LogError(record, "A transaction_type_id must be specified");
                    return false;
                }
            }

            // An explicit contact_id wins; otherwise the nested contact's id is used. Only if that
            // id is empty is the contact matched by reference, external ID and name.
            if (string.IsNullOrEmpty(record.contact_id))
            {
                if (record.contact != null)
                {
                    if (!string.IsNullOrEmpty(record.contact.id))
                    {
                        record.contact_id = record.contact.id;
                    }
                    else
                    {
                        var contactLookup = (record.transaction_type_id == TransactionTypeIdEnum.VENDOR_PAYMENT.ToString() || record.transaction_type_id == TransactionTypeIdEnum.VENDOR_REFUND.ToString()) ? _vendorLookup : _contactLookup;
                        record.contact_id = ContactHelper.MatchContact(contactLookup, Parent.Id, record.contact?.reference, record.contact?.external_id, record.contact?.name);
                        if (string.IsNullOrEmpty(record.contact_id))
                        {
                            // The message names the lookup's contact type in lower case. For
                            // example, an unmatched vendor payment logs "No matching vendor was
                            // found in Sage Business Cloud Accounting."
                            LogError(record, string.Format("No matching {0} was found in {1}.", contactLookup.ContactType.ToString().ToLower(), "Sage Business Cloud Accounting"));
                            return false;
                        }
                    }
                }
                else
                {
                    LogError(record, "A contact must be specified");
                    return false;
                }
            }

            // A bank account is required: a record with neither bank_account_id nor bank_account
            // fails.
            if (string.IsNullOrEmpty(record.bank_account_id))
            {
                if (record.bank_account != null)
                {
                    record.bank_account_id = _bankAccountLookup.GetBankAccountId(record.bank_account);
                    if (string.IsNullOrEmpty(record.bank_account_id))
                    {
                        LogError(record, string.Format("No matching bank account was found in {0} with nominal code {1} or display name {2}.", "Sage Business Cloud Accounting", record.bank_account.nominal_code, record.bank_account.displayed_as));
                        return false;
                    }
                }
                else
                {
                    LogError(record, "A bank account must be specified");
                    return false;
                }
            }

            // Payment method is optional and is only looked up when a payment_method object is
            // supplied. A supplied method that cannot be matched fails the record.
            if (string.IsNullOrEmpty(record.payment_method_id) && record.payment_method != null)
            {
                record.payment_method_id = _paymentMethodLookup.GetPaymentMethodId(record.payment_method);

                if (string.IsNullOrEmpty(record.payment_method_id))
                {
                    LogError(record, string.Format("No payment method was found in {0} with display name {1}.", "Sage Business Cloud Accounting", record.payment_method.displayed_as));
                    return false;
                }
            }

            if (!record.date.HasValue)
            {
                // A missing date defaults to today's local date, with the time at midnight.
                record.date = DateTime.Today;
            }

            if (string.IsNullOrEmpty(record.currency_id) && record.currency != null)
            {
                // The currency's id is copied as given, with no lookup, so a currency object with
                // an empty id leaves currency_id empty.
                record.currency_id = record.currency.id;
            }

            if (string.IsNullOrEmpty(record.tax_rate_id) && record.tax_rate != null)
            {
                // Tax rate is optional like payment method, but is matched through the tax rate
                // lookup and reported by the rate's name when not found.
                record.tax_rate_id = _taxRateLookup.GetTaxRateId(record.tax_rate);

                if (string.IsNullOrEmpty(record.tax_rate_id))
                {
                    LogError(record, string.Format("No matching tax rate was found in {0} with name '{1}'.", "Sage Business Cloud Accounting", record.tax_rate.name));
                    return false;
                }
            }

            if (record.allocated_artefacts != null)
            {
                // Allocations are checked in order, and the first failure stops the record.
                // Allocations before it keep the artefact_id they were given.
                foreach (var allocation in record.allocated_artefacts)
                {
                    if (!ProcessAllocatedArtefact(record, allocation))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Resolves one allocation's artefact_id. An existing artefact_id, or failing that the
        /// nested artefact's id, is used directly. Otherwise a sales invoice is matched for
        /// customer receipts and refunds, and a purchase invoice for vendor payments and refunds.
        /// </summary>
        private bool ProcessAllocatedArtefact(ContactPayment record, AllocatedPaymentArtefact allocation)
        {
            if (string.IsNullOrEmpty(allocation.artefact_id))
            {
                // The only unconditional error: an allocation with neither an artefact_id nor an
                // artefact object.
                if (allocation.artefact == null)
                {
                    LogError(record, "An artefact ID must be specified for each allocated artefact.");
                    return false;
                }

                if (!string.IsNullOrEmpty(allocation.artefact.id))
                {
                    allocation.artefact_id = allocation.artefact.id;
                }
                else
                {
                    // For any other transaction type, or when the matching invoice object is
                    // absent, no lookup runs and the allocation passes with artefact_id still
                    // empty.
                    if (record.transaction_type_id == TransactionTypeIdEnum.CUSTOMER_RECEIPT.ToString() || record.transaction_type_id == TransactionTypeIdEnum.CUSTOMER_REFUND.ToString())
                    {
                        if (allocation.artefact.sales_invoice != null)
                        {
                            allocation.artefact_id = _salesInvoiceLookup.GetInvoiceId(allocation.artefact.sales_invoice);
                            if (string.IsNullOrEmpty(allocation.artefact_id))
                            {
                                LogError(record, string.Format("No matching sales invoice was found in {0} with invoice number '{1}' or reference '{2}'.", "Sage Business Cloud Accounting", allocation.artefact.sales_invoice.invoice_number, allocation.artefact.sales_invoice.reference));
                                return false;
                            }
                        }
                    }
                    else if (record.transaction_type_id == TransactionTypeIdEnum.VENDOR_PAYMENT.ToString() || record.transaction_type_id == TransactionTypeIdEnum.VENDOR_REFUND.ToString())
                    {
                        if (allocation.artefact.purchase_invoice != null)
                        {
                            allocation.artefact_id = _purchaseInvoiceLookup.GetInvoiceId(allocation.artefact.purchase_invoice);
                            if (string.IsNullOrEmpty(allocation.artefact_id))
                            {
                                LogError(record, string.Format("No matching purchase invoice was found in {0} with invoice number '{1}' or reference '{2}'.", "Sage Business Cloud Accounting", allocation.artefact.purchase_invoice.invoice_number, allocation.artefact.purchase_invoice.reference));
                                return false;
                            }
                        }
                    }
                }
            }

            return true;
        }
    }
}
