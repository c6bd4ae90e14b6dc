/*
 * Order data in two layouts. In XML an order is wrapped twice, with B2BWaveOrder's order element
 * holding order_info, and each line item sits under order_products, then order_product, then
 * order_product_info. JSON writes the same objects with plain property names. Order keeps the
 * header totals, addresses and payment state, its lines, sales reps and submitter, plus a customer
 * that JSON never sees. Each wrapper constructor pre-creates its inner object, so the chain from
 * wrapper to nested record starts out non-null.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Quaberia.Ecommerce.B2BWave.Objects
{
    [Serializable]
    [XmlType("order")]
    public class B2BWaveOrder
    {
        /// <summary>
        /// Creates the inner Order so order_info is present as soon as the wrapper exists.
        /// </summary>
        public B2BWaveOrder()
        {
            order = new Order();
        }

        [XmlElement("order_info")]
        public Order order { get; set; }
    }

    [Serializable]
    public class Order : B2BWaveBaseObject
    {

        #region listed properties
        public string id { get; set; }
        public string status_order_id { get; set; }
        public string status_order_name { get; set; }
        public string customer_id { get; set; }
        /// <summary>
        /// Not nullable, like request_delivery_at: an absent value stays DateTime.MinValue and is
        /// still written, and a JSON null makes Json.NET fail on this property.
        /// </summary>
        public DateTime submitted_at { get; set; }
        public string comments_customer { get; set; }
        public string comments_wholesaler { get; set; }
        public string address { get; set; }
        public string address2 { get; set; }
        public string city { get; set; }
        public string province { get; set; }
        public string country { get; set; }
        public string postal_code { get; set; }
        public string customer_order_reference { get; set; }
        public string shipping_option_id { get; set; }
        /// <summary>
        /// Money amounts and percentages on the order are strings, passed through as text with no
        /// arithmetic here.
        /// </summary>
        public string shipping_costs { get; set; }
        public string shipping_tracking { get; set; }
        public string total_products_before_discount { get; set; }
        public string discount_percentage { get; set; }
        public string discount_total { get; set; }
        public string total_products_before_vat { get; set; }
        public string total_before_vat { get; set; }
        public string total_vat { get; set; }
        public string total_products_after_vat { get; set; }
        public string gross_total { get; set; }
        public DateTime request_delivery_at { get; set; }
        public string integration_ref { get; set; }
        public string payment_token { get; set; }
        public string paid_amount { get; set; }
        public bool? is_paid { get; set; }
        public DateTime? payment_date { get; set; }
        public string deleted_at { get; set; }
        public string customer_email { get; set; }
        public string customer_company { get; set; }
        public string customer_name { get; set; }
        public string customer_phone { get; set; }
        public string customer_reference_code { get; set; }
        public string customer_pricelist_id { get; set; }
        public string shipping_option_name { get; set; }
        public string payment_option_name { get; set; }
        public string addressbook_reference_code { get; set; }
        public string addressbook_type { get; set; }
        public string addressbook_company_name { get; set; }
        public string addressbook_name { get; set; }
        public string addressbook_phone { get; set; }
        public string currency { get; set; }
        [XmlArray("order_products")]
        [XmlArrayItem("order_product")]
        public B2BWaveOrderProduct[] order_products { get; set; }
        [XmlArray("sales_reps")]
        [XmlArrayItem("sales_rep")]
        public SalesOrderSalesRep[] sales_reps { get; set; }

        public SubmittedBy submitted_by { get; set; }
        public string submitted_by_class { get; set; }
        #endregion

        #region unlisted properties
        /// <summary>
        /// Excluded from JSON; in XML it appears only when ShouldSerializecustomer returns true.
        /// </summary>
        [JsonIgnore]
        public Objects.Customer customer { get; set; }

        /// <summary>
        /// Returns true only for a customer with a non-empty id, so the empty Customer created by
        /// the constructor is left out.
        /// </summary>
        public new bool ShouldSerializecustomer() { return customer != null && !string.IsNullOrEmpty(customer.id); }
        #endregion

        #region Constructor
        public Order()
        {
            customer = new Objects.Customer();            
            // Arrays start empty; because they have no ShouldSerialize methods, XmlSerializer
            // still writes empty order_products and sales_reps wrappers.
            order_products = new B2BWaveOrderProduct[] { };
            sales_reps = new SalesOrderSalesRep[] { };
        }
        #endregion
    }

    [Serializable]
    public class B2BWaveOrderProduct
    {
        public B2BWaveOrderProduct()
        {
            // Pre-creates the line record so order_product_info has an object to write until it is
            // replaced.
            order_product = new OrderProduct();
        }

        [XmlElement("order_product_info")]
        public OrderProduct order_product { get; set; }
    }

    [Serializable]
    public class OrderProduct
    {
        #region Listed Properties
        public string id { get; set; }
        /// <summary>
        /// id, order_id and product_id are dropped when null or empty, so a line without assigned
        /// ids serializes without those members.
        /// </summary>
        public bool ShouldSerializeid() { return !string.IsNullOrEmpty(id); }

        public string order_id { get; set; }
        public bool ShouldSerializeorder_id() { return !string.IsNullOrEmpty(order_id); }

        public string product_id { get; set; }
        public bool ShouldSerializeproduct_id() { return !string.IsNullOrEmpty(product_id); }

        public string quantity { get; set; }
        public string price { get; set; }
        public string final_price { get; set; }
        public string discount_percentage { get; set; }
        public string vat_percentage { get; set; }
        public string total_before_vat { get; set; }
        public string total_vat { get; set; }
        public string total_after_vat { get; set; }
        public string status_order_id { get; set; }
        public string status_order_name { get; set; }

        public string product_name { get; set; }
        public string product_code { get; set; }
        public string product_variant_code { get; set; }        
        #endregion

        #region Unlisted Properties
        public Product product { get; set; }
        /// <summary>
        /// The nested product is written only when one is attached.
        /// </summary>
        public bool ShouldSerializeproduct() { return product != null; }
        #endregion
    }

    public class SubmittedBy
    {
        public string id { get; set; }
        public string company_name { get; set; }
        /// <summary>
        /// company_name is omitted when null or empty; id and name follow the serializers' default
        /// null handling.
        /// </summary>
        public bool ShouldSerializecompany_name() { return !string.IsNullOrEmpty(company_name); }
        public string name { get; set; }
    }

    public class SalesOrderSalesRep
    {
        public SalesOrderSalesRep()
        {
            // Pre-creates the rep so each sales_rep entry has an object to serialize.
            sales_rep = new SalesRep();
        }

        public SalesRep sales_rep { get; set; }
    }
}
