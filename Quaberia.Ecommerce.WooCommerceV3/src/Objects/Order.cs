using Newtonsoft.Json;
using Quaberia.Ecommerce.WooCommerceV3.Serialization;
using System;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.WooCommerceV3.Objects
{
    /// <summary>
    /// A WooCommerce order.
    /// </summary>
    [XmlType("order")]
    [JsonRoot("order")]
    public class Order : BaseWooCommerceObject
    {
        /// <summary>
        /// Parent order ID.
        /// </summary>
        public int? parent_id { get; set; }

        /// <summary>
        /// Held as a string rather than an integer, so non-numeric order numbers are kept as they
        /// are.
        /// </summary>
        public string number { get; set; }

        /// <summary>
        /// Order key.
        /// </summary>
        public string order_key { get; set; }

        /// <summary>
        /// Order created via (checkout, admin, rest-api, etc).
        /// </summary>
        public string created_via { get; set; }

        /// <summary>
        /// Version of WooCommerce when the order was made.
        /// </summary>
        public string version { get; set; }

        /// <summary>
        /// Kept as free text. Nothing here checks it against a fixed set of order statuses.
        /// </summary>
        public string status { get; set; }

        /// <summary>
        /// Currency for the order.
        /// </summary>
        public string currency { get; set; }

        /// <summary>
        /// Amount discounted by coupons\discounts.
        /// </summary>
        public decimal? discount_total { get; set; }

        /// <summary>
        /// Amount of discounted tax by coupons\discounts.
        /// </summary>
        public decimal? discount_tax { get; set; }

        /// <summary>
        /// Shipping costs.
        /// </summary>
        public decimal? shipping_total { get; set; }

        /// <summary>
        /// Shipping costs tax.
        /// </summary>
        public decimal? shipping_tax { get; set; }

        /// <summary>
        /// Cart tax cost.
        /// </summary>
        public decimal? cart_tax { get; set; }

        /// <summary>
        /// Grand total.
        /// </summary>
        public decimal? total { get; set; }

        /// <summary>
        /// Sum of all taxes.
        /// </summary>
        public decimal? total_tax { get; set; }

        /// <summary>
        /// Should prices include taxes?
        /// </summary>
        public bool? prices_include_tax { get; set; }

        /// <summary>
        /// Customer ID.
        /// </summary>
        public int? customer_id { get; set; }

        /// <summary>
        /// Customer IP address.
        /// </summary>
        public string customer_ip_address { get; set; }

        /// <summary>
        /// Customer user agent.
        /// </summary>
        public string customer_user_agent { get; set; }

        /// <summary>
        /// Customer note.
        /// </summary>
        public string customer_note { get; set; }

        /// <summary>
        /// Billing address.
        /// </summary>
        public Address billing { get; set; }

        /// <summary>
        /// Shipping address.
        /// </summary>
        public Address shipping { get; set; }

        /// <summary>
        /// Payment method (method slug).
        /// </summary>
        public string payment_method { get; set; }

        /// <summary>
        /// Payment method.
        /// </summary>
        public string payment_method_title { get; set; }

        /// <summary>
        /// Unique transaction ID.
        /// </summary>
        public string transaction_id { get; set; }

        /// <summary>
        /// Time when the payment was made.
        /// </summary>
        public DateTime? date_paid { get; set; }

        /// <summary>
        /// Time when the payment was made, as GMT.
        /// </summary>
        public DateTime? date_paid_gmt { get; set; }

        /// <summary>
        /// Time when the order was completed.
        /// </summary>
        public DateTime? date_completed { get; set; }

        /// <summary>
        /// Time when the order was completed, as GMT.
        /// </summary>
        public DateTime? date_completed_gmt { get; set; }

        /// <summary>
        /// MD5 hash from the cart.
        /// </summary>
        public string cart_hash { get; set; }

        /// <summary>
        /// Order meta data.
        /// </summary>
        [XmlArrayItem("meta")]
        public Meta[] meta_data { get; set; }

        /// <summary>
        /// Line items data.
        /// </summary>
        [XmlArrayItem("line_item")]
        public LineItem[] line_items { get; set; }

        /// <summary>
        /// Tax lines data.
        /// </summary>
        [XmlArrayItem("tax_line")]
        public TaxLine[] tax_lines { get; set; }

        /// <summary>
        /// Shipping lines data.
        /// </summary>
        [XmlArrayItem("shipping_line")]
        public ShippingLine[] shipping_lines { get; set; }

        /// <summary>
        /// Fee lines data.
        /// </summary>
        [XmlArrayItem("fee_line")]
        public FeeLine[] fee_lines { get; set; }

        /// <summary>
        /// Coupons line data.
        /// </summary>
        [XmlArrayItem("coupon_line")]
        public CouponLine[] coupon_lines { get; set; }

        /// <summary>
        /// Order refunds data.
        /// </summary>
        [XmlArrayItem("refund")]
        public Refund[] refunds { get; set; }

        /// <summary>
        /// Define if the order is paid. It will set the status to processing and reduce stock items.
        /// </summary>
        public bool? set_paid { get; set; }

        /// <summary>
        /// The order customer.
        /// </summary>
        [JsonIgnore]
        public Customer customer { get; set; }

        /// <summary>
        /// Notes for the order.
        /// </summary>
        [JsonIgnore]
        [XmlArrayItem("order_note")]
        public OrderNote[] order_notes { get; set; }
    }
}
