/*
 * Serves as the root object for XML serialization, gathering every kind of record into typed
 * lists. The constructor starts each list empty, so a fresh instance can be filled with Add and
 * never needs null checks. Each list has an XmlArrayItem name for its items and a matching
 * ShouldSerialize method, which XmlSerializer and Json.NET both consult. A list that is null or
 * empty is therefore left out of the output instead of being written as an empty element.
 * Customers, suppliers and contacts share the Contact type and differ only by the item element
 * name.
 */
using System.Collections.Generic;

using WeltaFen.SageOne.Api.Objects.Artefact;
using WeltaFen.SageOne.Api.Objects.BankAccount;
using WeltaFen.SageOne.Api.Objects.Contact;
using WeltaFen.SageOne.Api.Objects.Country;
using WeltaFen.SageOne.Api.Objects.LedgerAccount;
using WeltaFen.SageOne.Api.Objects.Product;
using WeltaFen.SageOne.Api.Objects.Tax;
using WeltaFen.SageOne.Api.Objects.Invoice.Purchase;
using WeltaFen.SageOne.Api.Objects.Invoice.Sales;
using System.Xml.Serialization;

namespace WeltaFen.SageOne.Api.Objects
{
    /// <summary>
    /// Gives the class the XML name sage_one_company in place of its C# name.
    /// </summary>
    [XmlType("sage_one_company")]
    public class SageOneCompany
    {
        /// <summary>
        /// Creates all 23 lists empty; a deserialized document that lacks an element for some list
        /// leaves that list as this empty instance rather than null.
        /// </summary>
        public SageOneCompany()
        {
            artefact_statuses = new List<Artefact.Artefact>();
            bank_accounts = new List<BankAccount.BankAccount>();
            contacts = new List<Contact.Contact>();
            contact_payments = new List<ContactPayment>();
            countries = new List<Country.Country>();
            customers = new List<Contact.Contact>();
            ledger_accounts = new List<LedgerAccount.LedgerAccount>();
            products = new List<Product.Product>();
            purchase_corrective_invoices = new List<PurchaseCorrectiveInvoice>();
            purchase_credit_notes = new List<PurchaseCreditNote>();
            purchase_invoices = new List<PurchaseInvoice>();
            purchase_quick_entries = new List<PurchaseQuickEntry>();
            sales_corrective_invoices = new List<SalesCorrectiveInvoice>();
            sales_credit_notes = new List<SalesCreditNote>();
            sales_estimates = new List<SalesEstimate>();
            sales_invoices = new List<SalesInvoice>();
            sales_quick_entries = new List<SalesQuickEntry>();
            sales_quotes = new List<SalesQuote>();
            service_rate_types = new List<ServiceRateType>();
            services = new List<Service>();
            stock_items = new List<StockItem>();
            suppliers = new List<Contact.Contact>();
            tax_rates = new List<TaxRate>();
        }

        /// <summary>
        /// The outer element keeps the property name artefact_statuses, while each item inside it
        /// is written as artefact_status.
        /// </summary>
        [XmlArrayItem("artefact_status")]
        public List<Artefact.Artefact> artefact_statuses { get; set; }
        [XmlArrayItem("bank_account")]
        public List<BankAccount.BankAccount> bank_accounts { get; set; }
        [XmlArrayItem("contact")]
        public List<Contact.Contact> contacts { get; set; }
        [XmlArrayItem("contact_payment")]
        public List<ContactPayment> contact_payments { get; set; }
        [XmlArrayItem("country")]
        public List<Country.Country> countries { get; set; }
        /// <summary>
        /// Holds the same Contact type as contacts and suppliers; only the item element name,
        /// customer here, tells these lists apart in XML.
        /// </summary>
        [XmlArrayItem("customer")]
        public List<Contact.Contact> customers { get; set; }
        [XmlArrayItem("ledger_account")]
        public List<LedgerAccount.LedgerAccount> ledger_accounts { get; set; }
        /// <summary>
        /// Typed as the Product base class, while stock items go into their own list with
        /// stock_item elements.
        /// </summary>
        [XmlArrayItem("product")]
        public List<Product.Product> products { get; set; }
        [XmlArrayItem("purchase_corrective_invoice")]
        public List<PurchaseCorrectiveInvoice> purchase_corrective_invoices { get; set; }
        [XmlArrayItem("purchase_credit_note")]
        public List<PurchaseCreditNote> purchase_credit_notes { get; set; }
        [XmlArrayItem("purchase_invoice")]
        public List<PurchaseInvoice> purchase_invoices { get; set; }
        [XmlArrayItem("purchase_quick_entry")]
        public List<PurchaseQuickEntry> purchase_quick_entries { get; set; }
        [XmlArrayItem("sales_corrective_invoice")]
        public List<SalesCorrectiveInvoice> sales_corrective_invoices { get; set; }
        [XmlArrayItem("sales_credit_note")]
        public List<SalesCreditNote> sales_credit_notes { get; set; }
        [XmlArrayItem("sales_estimate")]
        public List<SalesEstimate> sales_estimates { get; set; }
        [XmlArrayItem("sales_invoice")]
        public List<SalesInvoice> sales_invoices { get; set; }
        [XmlArrayItem("sales_quick_entry")]
        public List<SalesQuickEntry> sales_quick_entries { get; set; }
        [XmlArrayItem("sales_quote")]
        public List<SalesQuote> sales_quotes { get; set; }
        [XmlArrayItem("service_rate_type")]
        public List<ServiceRateType> service_rate_types { get; set; }
        [XmlArrayItem("service")]
        public List<Service> services { get; set; }
        [XmlArrayItem("stock_item")]
        public List<StockItem> stock_items { get; set; }
        [XmlArrayItem("supplier")]
        public List<Contact.Contact> suppliers { get; set; }
        [XmlArrayItem("tax_rate")]
        public List<TaxRate> tax_rates { get; set; }

        /// <summary>
        /// The serializer finds this by the exact pattern ShouldSerialize plus the property name,
        /// so renaming either side silently turns the check off. Returns false for null or zero
        /// items, so a fresh instance with no artefacts writes no artefact_statuses element at all.
        /// </summary>
        public bool ShouldSerializeartefact_statuses()
        {
            return artefact_statuses != null && artefact_statuses.Count > 0;
        }
        public bool ShouldSerializebank_accounts()
        {
            return bank_accounts != null && bank_accounts.Count > 0;
        }
        public bool ShouldSerializecontacts()
        {
            return contacts != null && contacts.Count > 0;
        }
        public bool ShouldSerializecontact_payments()
        {
            return contact_payments != null && contact_payments.Count > 0;
        }
        public bool ShouldSerializecountries()
        {
            return countries != null && countries.Count > 0;
        }
        /// <summary>
        /// Same test for customers; a list holding one Contact returns true and is written as a
        /// customers element with one customer item.
        /// </summary>
        public bool ShouldSerializecustomers()
        {
            return customers != null && customers.Count > 0;
        }
        public bool ShouldSerializeledger_accounts()
        {
            return ledger_accounts != null && ledger_accounts.Count > 0;
        }
        public bool ShouldSerializeproducts()
        {
            return products != null && products.Count > 0;
        }
        public bool ShouldSerializepurchase_corrective_invoices()
        {
            return purchase_corrective_invoices != null && purchase_corrective_invoices.Count > 0;
        }
        public bool ShouldSerializepurchase_credit_notes()
        {
            return purchase_credit_notes != null && purchase_credit_notes.Count > 0;
        }
        public bool ShouldSerializepurchase_invoices()
        {
            return purchase_invoices != null && purchase_invoices.Count > 0;
        }
        public bool ShouldSerializepurchase_quick_entries()
        {
            return purchase_quick_entries != null && purchase_quick_entries.Count > 0;
        }
        public bool ShouldSerializesales_corrective_invoices()
        {
            return sales_corrective_invoices != null && sales_corrective_invoices.Count > 0;
        }
        public bool ShouldSerializesales_credit_notes()
        {
            return sales_credit_notes != null && sales_credit_notes.Count > 0;
        }
        public bool ShouldSerializesales_estimates()
        {
            return sales_estimates != null && sales_estimates.Count > 0;
        }
        public bool ShouldSerializesales_invoices()
        {
            return sales_invoices != null && sales_invoices.Count > 0;
        }
        public bool ShouldSerializesales_quick_entries()
        {
            return sales_quick_entries != null && sales_quick_entries.Count > 0;
        }
        public bool ShouldSerializesales_quotes()
        {
            return sales_quotes != null && sales_quotes.Count > 0;
        }
        public bool ShouldSerializeservice_rate_types()
        {
            return service_rate_types != null && service_rate_types.Count > 0;
        }
        public bool ShouldSerializeservices()
        {
            return services != null && services.Count > 0;
        }
        /// <summary>
        /// Method order here has no effect, because each method is matched to its property by name,
        /// not by position.
        /// </summary>
        public bool ShouldSerializesuppliers()
        {
            return suppliers != null && suppliers.Count > 0;
        }
        public bool ShouldSerializestock_items()
        {
            return stock_items != null && stock_items.Count > 0;
        }
        /// <summary>
        /// Also returns false if tax_rates was set to null after construction, so that case is
        /// skipped rather than written out.
        /// </summary>
        public bool ShouldSerializetax_rates()
        {
            return tax_rates != null && tax_rates.Count > 0;
        }
    }
}
