/*
 * Order record and the child types it links to, shaped to match the API's JSON and XML field
 * names. Order implements IApiResponse<Order> by wrapping itself in a one-item list, so a
 * single-order response can be handled as a record list. Line items, shipping addresses and
 * coupons are LinkedResource values whose records list is left out of JSON and written to XML only
 * when non-empty. OrderStatus holds the store's status list, which OrderStatusOptionProvider shows
 * by id and custom_label and UpdateOrderStatus searches by name and custom_label.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.Ecommerce.BigCommerceV3.Interfaces;

namespace Quaberia.Ecommerce.BigCommerceV3.Objects
{
    /// <summary>
    /// An order is submitted by a customer and contains order data, header data, and order status data. 
    /// </summary>
    [XmlType("order")]
    public class Order : BaseFilterableBigCommerceObject, IApiResponse<Order>
    {
        public int? customer_id { get; set; }
        public DateTime? date_shipped { get; set; }
        /// <summary>
        /// UpdateOrderStatus copies only id and status_id into the order it sends, so any other
        /// field set on an incoming record is dropped there.
        /// </summary>
        public int? status_id { get; set; }
        public string cart_id { get; set; }
        /// <summary>
        /// When status_id is absent, UpdateOrderStatus matches this text against OrderStatus.name,
        /// and custom_status against OrderStatus.custom_label.
        /// </summary>
        public string status { get; set; } // writable via API v2, but not v3
        public string custom_status { get; set; }

        // Mathing fields
        public decimal? subtotal_ex_tax { get; set; }
        /// <summary>
        /// Money amounts are decimal? so they keep exact decimal digits and an absent amount is
        /// null rather than zero.
        /// </summary>
        public decimal? subtotal_inc_tax { get; set; }
        public decimal? subtotal_tax { get; set; }
        public decimal? base_shipping_cost { get; set; }
        public decimal? shipping_cost_ex_tax { get; set; }
        public decimal? shipping_cost_inc_tax { get; set; }
        public decimal? shipping_cost_tax { get; set; }
        /// <summary>
        /// The tax class fields are ids, not amounts, so they are int? unlike the surrounding
        /// decimal costs.
        /// </summary>
        public int? shipping_cost_tax_class_id { get; set; }
        public decimal? base_handling_cost { get; set; }
        public decimal? handling_cost_ex_tax { get; set; }
        public decimal? handling_cost_inc_tax { get; set; }
        public decimal? handling_cost_tax { get; set; }
        public int? handling_cost_tax_class_id { get; set; }
        public decimal? base_wrapping_cost { get; set; }
        public decimal? wrapping_cost_ex_tax { get; set; }
        public decimal? wrapping_cost_inc_tax { get; set; }
        public decimal? wrapping_cost_tax { get; set; }
        public int? wrapping_cost_tax_class_id { get; set; }
        public decimal? total_ex_tax { get; set; }
        public decimal? total_inc_tax { get; set; }
        public decimal? total_tax { get; set; }

        public int? items_total { get; set; }
        public int? items_shipped { get; set; }
        public string payment_method { get; set; }
        public string payment_provider_id { get; set; }
        public string payment_status { get; set; }
        public decimal? refunded_amount { get; set; }
        public bool? order_is_digital { get; set; }
        public decimal? store_credit_amount { get; set; }
        public decimal? gift_certificate_amount { get; set; }
        public string ip_address { get; set; }
        public string goeip_country { get; set; }
        public string goeip_country_iso2 { get; set; }
        public int? currency_id { get; set; }
        public string currency_code { get; set; }
        public decimal? currency_exchange_rate { get; set; }
        public int? default_currency_id { get; set; }
        public string default_currency_code { get; set; }
        public string staff_notes { get; set; }
        public string customer_message { get; set; }
        public decimal? discount_amount { get; set; }
        public decimal? coupon_discount { get; set; }
        public int? shipping_address_count { get; set; }
        public bool? is_deleted { get; set; }
        public bool? is_email_opt_in { get; set; }
        public string ebay_order_id { get; set; } // readable and writable
        /// <summary>
        /// billing_address is embedded as a full Address, while shipping_addresses below is only a
        /// LinkedResource, so shipping data sits in its records list rather than inline.
        /// </summary>
        public Address billing_address { get; set; }
        public string order_source { get; set; } // readable and writable
        public string external_source { get; set; } // readable and writable
        /// <summary>
        /// products, shipping_addresses and coupons each hold a resource and url; the child rows
        /// themselves live in records, typed OrderProduct, Address and OrderCoupon.
        /// </summary>
        public LinkedResource<OrderProduct> products { get; set; }
        public LinkedResource<Address> shipping_addresses { get; set; }
        public LinkedResource<OrderCoupon> coupons { get; set; }
        public string external_id { get; set; } // readable and writable
        public string external_merchant_id { get; set; } // readable and writable
        public FormField[] form_fields { get; set; }
        public int? channel_id { get; set; }
        public string tax_provider_id { get; set; }

        /// <summary>
        /// Builds a new one-item list on each call so IApiResponse&lt;Order&gt; callers can treat a
        /// single order as a record list.
        /// </summary>
        public List<Order> GetRecords()
        {
            return new List<Order>() { this };
        }
    }

    #region Order Children

    /// <summary>
    /// One order line item, written as &lt;order_product&gt;; nearly every field is marked
    /// read-only, and options and discounts nest as arrays.
    /// </summary>
    [XmlType("order_product")]
    public class OrderProduct
    {
        public int? id { get; set; } // readonly
        public int? order_id { get; set; } // readonly
        public int? product_id { get; set; } // readonly
        public int? order_address_id { get; set; } // readonly
        public string name { get; set; } // readonly
        public string sku { get; set; } // readonly
        public string type { get; set; }
        public decimal? base_price { get; set; } // readonly
        public decimal? price_exc_tax { get; set; } // readonly
        public decimal? price_inc_tax { get; set; } // readonly
        public decimal? price_tax { get; set; } // readonly
        public decimal? base_total { get; set; } // readonly
        public decimal? total_exc_tax { get; set; } // readonly
        public decimal? total_inc_tax { get; set; } // readonly
        public decimal? total_tax { get; set; } // readonly
        public int? quantity { get; set; } // readonly
        public decimal? base_cost_price { get; set; }// readonly
        public decimal? cost_price_inc_tax { get; set; } // readonly
        public decimal? cost_price_ex_tax { get; set; } // readonly
        public decimal? weight { get; set; } // readonly
        public decimal? width { get; set; } // readonly
        public decimal? depth { get; set; } // readonly
        public decimal? height { get; set; } // readonly
        public decimal? cost_price_tax { get; set; } // readonly
        public bool? is_refunded { get; set; } // readonly
        public decimal? refunded_amount { get; set; } // readonly
        public int? return_id { get; set; } // readonly
        public string wrapping_name { get; set; } // readonly
        public decimal? base_wrapping_cost { get; set; } // readonly
        public decimal? wrapping_cost_ex_tax { get; set; } // readonly
        public decimal? wrapping_cost_inc_tax { get; set; } // readonly
        public string wrapping_message { get; set; } // readonly
        public int? quantity_shipped { get; set; } // readonly
        public string event_name { get; set; } // readonly
        public DateTime? event_date { get; set; } // readonly
        public decimal? fixed_shipping_cost { get; set; } // readonly;
        public string ebay_item_id { get; set; }
        public string ebay_transaction_id { get; set; }
        public int? option_set_id { get; set; }
        public int? parent_order_product_id { get; set; }
        public bool? is_bundled_product { get; set; }
        public string bin_picking_number { get; set; }
        public AppliedDiscount[] applied_discounts { get; set; }
        public OrderProductOption[] product_options { get; set; }
        /// <summary>
        /// external_id is an int? here, while Order.external_id is a string.
        /// </summary>
        public int? external_id { get; set; }
    }

    /// <summary>
    /// Discount applied to a line item; amount is kept as a string, not a decimal, so it is passed
    /// through without parsing.
    /// </summary>
    [XmlType("applied_discount")]
    public class AppliedDiscount
    {
        public string id { get; set; } //readonly
        public string amount { get; set; } //readonly
        public string name { get; set; } //readonly
        public string code { get; set; } //readonly
    }

    /// <summary>
    /// Option chosen on a line item, written as &lt;product_option&gt;; it points back to its line
    /// through order_product_id.
    /// </summary>
    [XmlType("product_option")]
    public class OrderProductOption
    {
        public int? id { get; set; } //readonly
        public int? option_id { get; set; } //readonly
        public int? order_product_id { get; set; } //readonly
        public int? product_option_id { get; set; } //readonly
        public string display_name { get; set; } //readonly
        public string display_value { get; set; } //readonly
        public string value { get; set; } //readonly
        public string type { get; set; } //readonly
        public string name { get; set; } //readonly
        public string display_style { get; set; } //readonly
    }

    /// <summary>
    /// Coupon used on an order; amount and discount are strings, like AppliedDiscount.amount.
    /// </summary>
    [XmlType("order_coupon")]
    public class OrderCoupon
    {
        public int? id { get; set; } //readonly
        public int? coupon_id { get; set; } //readonly
        public int? order_id { get; set; } //readonly
        public string code { get; set; } //readonly
        public string amount { get; set; } //readonly
        public string type { get; set; } //readonly
        public string discount { get; set; } //readonly
    }

    /// <summary>
    /// Reference to a child collection: resource and url are plain strings, and records, when
    /// filled, holds the typed child rows.
    /// </summary>
    public class LinkedResource<T>
    {
        public string resource { get; set; }
        public string url { get; set; }
        // Has to be ignored because it is written to at the order level, not the child object level
        [Newtonsoft.Json.JsonIgnore]
        public List<T> records { get; set; }

        /// <summary>
        /// XmlSerializer calls this, so records is written to XML only when it holds at least one
        /// item; a null or empty list is left out.
        /// </summary>
        public bool ShouldSerializerecords()
        {
            return records != null && records.Count > 0;
        }
    }

    #endregion

    #region Import Elements

    /// <summary>
    /// Represents an order status of a BigCommerce order.
    /// </summary>
    public class OrderStatus
    {
        /// <summary>
        /// UpdateOrderStatus sends this id as the new status_id once name or custom_label matches;
        /// OrderStatusOptionProvider uses id and custom_label as the option value and label.
        /// </summary>
        public int? id { get; set; }
        public string name { get; set; }
        public string system_label { get; set; }
        public string custom_label { get; set; }
        public string system_description { get; set; }
        public int? count { get; set; } // [DEPRECATED] Workaround
        public int? sort_order { get; set; } // read only
    }
    #endregion
}
