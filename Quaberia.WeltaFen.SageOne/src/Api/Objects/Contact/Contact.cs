/*
 * Describes a contact as a data object used with both XML and JSON serialization. Linked records
 * such as ledger accounts, tax rate, price type and currency appear as an id string beside the
 * nested object. The XmlArrayItem attributes set the element name used for each item inside an
 * array or list, and the two lists at the end are marked JsonIgnore, so they take part only in
 * XML.
 */
using System.Xml.Serialization;
using Newtonsoft.Json;
using System.Collections.Generic;
using WeltaFen.SageOne.Api.Objects.LedgerAccount;
using WeltaFen.SageOne.Api.Objects.Product;
using WeltaFen.SageOne.Api.Objects.Tax;
using WeltaFen.SageOne.Api.Objects.Currency;
using WeltaFen.SageOne.Api.Objects.BankAccount;

namespace WeltaFen.SageOne.Api.Objects.Contact
{
    public class Contact : BaseSageOneFilterableObject
    {
        public string deleted_at { get; set; }
        /// <summary>
        /// In XML each id is written as a contact_type_id element inside the contact_type_ids
        /// element.
        /// </summary>
        [XmlArrayItem("contact_type_id")]
        public string[] contact_type_ids { get; set; }
        /// <summary>
        /// Items are written as contact_type elements and typed only as BaseSageOneObject, so no
        /// contact-type-specific fields are read or written.
        /// </summary>
        [XmlArrayItem("contact_type")]
        public BaseSageOneObject[] contact_types { get; set; }
        public string name { get; set; }
        public string reference { get; set; }
        public string default_sales_ledger_account_id { get; set; }
        public LedgerAccount.LedgerAccount default_sales_ledger_account { get; set; }
        public string default_sales_tax_rate_id { get; set; }
        public TaxRate default_sales_tax_rate { get; set; }
        public string default_purchase_ledger_account_id { get; set; }
        public LedgerAccount.LedgerAccount default_purchase_ledger_account { get; set; }
        public string tax_number { get; set; }
        public string notes { get; set; }
        public string locale { get; set; }
        public Address main_address { get; set; }
        public Address delivery_address { get; set; }
        public ContactPerson main_contact_person { get; set; }
        public BankAccountDetails bank_account_details { get; set; }
        public double? credit_limit { get; set; }
        public int? credit_days { get; set; }
        public string credit_terms_and_conditions { get; set; }
        public string product_sales_price_type_id { get; set; }
        public ProductSalesPriceType product_sales_price_type { get; set; }
        public string source_guid { get; set; }
        public string currency_id { get; set; }
        public Currency.Currency currency { get; set; }
        public string aux_reference { get; set; }
        public string registered_number { get; set; }
        public bool? deletable { get; set; }

        /// <summary>
        /// Json.NET skips this list entirely, so in JSON a contact's addresses travel only through
        /// main_address and delivery_address.
        /// </summary>
        [XmlArrayItem("address")]
        [JsonIgnore]
        public List<Address> addresses{ get; set; }
        [XmlArrayItem("contact_person")]
        [JsonIgnore]
        public List<ContactPerson> contact_persons{ get; set; }
    }
}
