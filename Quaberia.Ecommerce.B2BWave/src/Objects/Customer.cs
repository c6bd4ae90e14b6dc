/*
 * Customer account data exchanged through both Newtonsoft.Json and XmlSerializer, with property
 * names used directly as JSON member and XML element names. Both serializers honour a public
 * ShouldSerialize method named after a property. The many ShouldSerialize pairs therefore drop
 * nullable flags, dates, ids and arrays that were never set, instead of writing them as null or
 * empty. The constructor starts address_book and sales_reps as empty arrays, and those same checks
 * keep them out of the output until entries are added.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.B2BWave.Interfaces;

namespace Quaberia.Ecommerce.B2BWave.Objects
{
    [Serializable]
    public class Customer : B2BWaveBaseObject
    {
        #region Listed Properties
        /// <summary>
        /// Strings without a ShouldSerialize method follow each serializer's own null handling:
        /// XmlSerializer omits a null string, while Json.NET writes null unless its settings ignore
        /// nulls.
        /// </summary>
        public string email { get; set; }
        public DateTime? created_at { get; set; }
        /// <summary>
        /// Returns false while created_at is null, so neither JSON nor XML contains the member; the
        /// same pattern repeats for the other nullable properties below.
        /// </summary>
        public bool ShouldSerializecreated_at() { return created_at.HasValue; }
        public DateTime? updated_at { get; set; }
        public bool ShouldSerializeupdated_at() { return updated_at.HasValue; }
        public bool? approved { get; set; }
        public bool ShouldSerializeapproved() { return approved.HasValue; }
        public string company_name { get; set; }
        public string name { get; set; }
        public string company_activities { get; set; }
        /// <summary>
        /// Kept out of JSON but still written to XML; the JSON payload carries the price list only
        /// through pricelist_id, which is dropped when null or empty.
        /// </summary>
        [JsonIgnore()]
        public string pricelist { get; set; }
        public string pricelist_id { get; set; }
        public bool ShouldSerializepricelist_id() { return !string.IsNullOrEmpty(pricelist_id); }
        public bool? is_active { get; set; }
        public bool ShouldSerializeis_active() { return is_active.HasValue; }
        public string phone { get; set; }
        public string comments_admin { get; set; }
        /// <summary>
        /// Same split as pricelist: the name goes to XML only, and vat_group_id carries the value
        /// in JSON.
        /// </summary>
        [JsonIgnore()]
        public string vat_group { get; set; }
        public string vat_group_id { get; set; }
        public bool ShouldSerializevat_group_id() { return !string.IsNullOrEmpty(vat_group_id); }
        public string currency { get; set; }
        public string company_activity_id { get; set; }
        /// <summary>
        /// Numeric amounts such as this one are held as strings and passed through as text without
        /// parsing or range checks.
        /// </summary>
        public string discount_percentage { get; set; }
        public string reference_code { get; set; }
        public string minimum_order_value { get; set; }
        public string email_new_orders { get; set; }
        public string locale { get; set; }
        public bool? password_sent { get; set; }
        public bool ShouldSerializepassword_sent() { return password_sent.HasValue; }
        public string first_visit_at { get; set; }
        public string first_visit_referral { get; set; }
        public string customer_profile_id { get; set; }
        public bool? apply_shipping_costs { get; set; }
        public bool ShouldSerializeapply_shipping_costs() { return apply_shipping_costs.HasValue; }
        public string unsubscribe_hash { get; set; }
        public bool? receive_email_marketing { get; set; }
        public bool ShouldSerializereceive_email_marketing() { return receive_email_marketing.HasValue; }
        public string minimum_order_value_2 { get; set; }
        public bool? receive_email_notifications { get; set; }
        public bool ShouldSerializereceive_email_notifications() { return receive_email_notifications.HasValue; }
        public string bcc { get; set; }
        public bool? created_by_admin { get; set; }
        public bool ShouldSerializecreated_by_admin() { return created_by_admin.HasValue; }
        public bool? enable_api { get; set; }
        public bool ShouldSerializeenable_api() { return enable_api.HasValue; }
        public string api_token { get; set; }
        public bool? enable_orders_import { get; set; }
        public bool ShouldSerializeenable_orders_import() { return enable_orders_import.HasValue; }
        public string[] allow_countries { get; set; }
        /// <summary>
        /// An empty array is treated like null, so allow_countries is written only when it has at
        /// least one entry.
        /// </summary>
        public bool ShouldSerializeallow_countries() { return allow_countries != null && allow_countries.Count() > 0; }
        public string credit_amount { get; set; }
        public string supplier_id { get; set; }
        public string current_order_id { get; set; }
        public string customer_id { get; set; }
        public bool? can_confirm_order { get; set; }
        public bool ShouldSerializecan_confirm_order() { return can_confirm_order.HasValue; }
        public string receive_email_marketing_accepted_at { get; set; }
        public string receive_email_marketing_accept_ip { get; set; }
        public string subscribe_hash { get; set; }
        public bool? enable_product_feed { get; set; }
        public bool ShouldSerializeenable_product_feed() { return enable_product_feed.HasValue; }
        public string product_feed_token { get; set; }
        public string warehouse_id { get; set; }
        public bool? disable_ordering { get; set; }
        public bool ShouldSerializedisable_ordering() { return disable_ordering.HasValue; }
        public string[] trusted_ips { get; set; }
        public bool ShouldSerializetrusted_ips() { return trusted_ips != null && trusted_ips.Count() > 0; }
        public string[] trusted_uas { get; set; }
        public bool ShouldSerializedtrusted_uas() { return trusted_uas != null && trusted_uas.Count() > 0; }
        public bool? user_agent_validation_enabled { get; set; }
        public bool ShouldSerializeuser_agent_validation_enabled() { return user_agent_validation_enabled.HasValue; }
        public string user_agent_validation_token { get; set; }
        public string user_agent_validation_expires_at { get; set; }
        public bool? can_view_full_history { get; set; }
        public bool ShouldSerializecan_view_full_history() { return can_view_full_history.HasValue; }
        public string invoice_email { get; set; }
        public string invoice_template { get; set; }
        public string magic_link_token { get; set; }
        /// <summary>
        /// Typed as DateTime? like created_at and updated_at, rather than string like most
        /// timestamps here, so its JSON text must parse as a date when deserialized.
        /// </summary>
        public DateTime? magic_link_expires_at { get; set; }
        public bool ShouldSerializemagic_link_expires_at() { return magic_link_expires_at.HasValue; }
        public string overdraft_balance { get; set; }
        /// <summary>
        /// Has no ShouldSerialize method, so a null value is left to each serializer's null
        /// handling.
        /// </summary>
        public bool? require_terms { get; set; }
        public string payment_terms_frequency { get; set; }
        public string latest_order_submitted_at { get; set; }
        public string payment_terms_days { get; set; }
        public string payment_terms_starts_on { get; set; }
        public string msrp_pricelist_id { get; set; }
        public string due_date { get; set; }
        public string balance_status { get; set; }
        public string deleted_at { get; set; }
        /// <summary>
        /// In XML the array becomes a sales_reps element wrapping one sales_rep element per entry;
        /// JSON ignores these attributes and writes a plain array.
        /// </summary>
        [XmlArray("sales_reps")]
        [XmlArrayItem("sales_rep")]
        public CustomerSalesRep[] sales_reps { get; set; }
        /// <summary>
        /// Because the constructor sets an empty array, this check, not a null test, is what keeps
        /// sales_reps out of the output until an entry exists.
        /// </summary>
        public bool ShouldSerializesales_reps() { return sales_reps != null && sales_reps.Count() > 0; }
        public string address { get; set; }
        public string address2 { get; set; }
        public string city { get; set; }
        public string province { get; set; }
        public string country { get; set; }
        public string postal_code { get; set; }
        public string website { get; set; }
        public string tax_id { get; set; }
        public string tax_office { get; set; }
        public string phone2 { get; set; }
        public string fax { get; set; }
        public bool? invoice_same { get; set; }
        public bool ShouldSerializeinvoice_same() { return invoice_same.HasValue; }
        public string invoice_phone { get; set; }
        public string invoice_address { get; set; }
        public string invoice_city { get; set; }
        public string invoice_province { get; set; }
        public string invoice_country { get; set; }
        public string invoice_tax_id { get; set; }
        public string invoice_tax_office { get; set; }
        public string invoice_postal_code { get; set; }
        public string company_number { get; set; }
        public string invoice_address2 { get; set; }
        public bool? email_new_orders_attach_xls { get; set; }
        public bool ShouldSerializeemail_new_orders_attach_xls() { return email_new_orders_attach_xls.HasValue; }
        public string invoice_company_name { get; set; }
        public string invoice_name { get; set; }
        public bool? email_new_orders_attach_pdf { get; set; }
        public bool ShouldSerializeemail_new_orders_attach_pdf() { return email_new_orders_attach_pdf.HasValue; }
        /// <summary>
        /// Single-rep fields kept alongside the sales_reps array; nothing in this class keeps the
        /// two in step.
        /// </summary>
        public string sales_rep { get; set; }
        public string sales_rep_name { get; set; }

        /// <summary>
        /// The XML shape is address_book wrapping one address element per entry; JSON writes a
        /// plain array.
        /// </summary>
        [XmlArray("address_book")]
        [XmlArrayItem("address")]
        public Address[] address_book { get; set; }
        public bool ShouldSerializeaddress_book() { return address_book != null && address_book.Count() > 0; }
        #endregion //Listed Properties

        #region constructor
        /// <summary>
        /// Arrays start empty rather than null, so callers can enumerate them without null checks;
        /// the ShouldSerialize methods still omit them while empty.
        /// </summary>
        public Customer()
            : base()
        {
            address_book = new Address[] { };
            sales_reps = new CustomerSalesRep[] { };
        } 
        #endregion //constructor

    }

    /// <summary>
    /// One entry of Customer.sales_reps; sales_rep_id is omitted when null or empty, while name and
    /// email follow the serializers' default null handling.
    /// </summary>
    [Serializable]
    public class CustomerSalesRep
    {
        public string sales_rep_id { get; set; }
        public bool ShouldSerializesales_rep_id() { return !string.IsNullOrEmpty(sales_rep_id); }


        public string name { get; set; }
        public string email { get; set; }

        public CustomerSalesRep()
            : base()
        {
        }
    }
}
