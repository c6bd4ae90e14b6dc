/*
 * Catalog product record with the small types it embeds, laid out for both JSON and XML
 * serialization. Product inherits id and created and modified dates, and nearly all its value
 * fields are nullable so a missing value stays distinct from zero or false. Array properties carry
 * XmlArrayItem names so each element gets a singular XML tag, and gift_wrapping_options takes a
 * different name in JSON than its property name. CustomUrl is shared with Category.
 */
using System;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.BigCommerceV3.Objects
{
    /// <summary>
    /// Represents a BigCommerce product in a BigCommerce catalog.
    /// </summary>
    [XmlType("product")]
    public class Product : BaseFilterableBigCommerceObject
    {
        public string name { get; set; }
        public string type { get; set; } // read-only
        public string sku { get; set; }
        public string description { get; set; }
        public decimal? weight { get; set; }
        public decimal? width { get; set; }
        public decimal? depth { get; set; }
        public decimal? height { get; set; }
        /// <summary>
        /// Prices are decimal? for exact currency digits; among them only calculated_price is
        /// marked read-only.
        /// </summary>
        public decimal? price { get; set; }
        public decimal? cost_price { get; set; }
        public decimal? retail_price { get; set; }
        public decimal? sale_price { get; set; }
        public decimal? calculated_price { get; set; } // read-only
        public int? tax_class_id { get; set; }
        public string product_tax_code { get; set; }
        /// <summary>
        /// XML writes each category id as its own &lt;category&gt; element inside categories, so
        /// ids 18 and 23 give two &lt;category&gt; children.
        /// </summary>
        [XmlArrayItem("category")]
        public int[] categories { get; set; }

        public int? brand_id { get; set; }
        public int? inventory_level { get; set; }
        public int? inventory_warning_level { get; set; }
        public string inventory_tracking { get; set; }
        public decimal? fixed_cost_shipping_price { get; set; }
        public bool? is_free_shipping { get; set; }
        public bool? is_visible { get; set; }
        public bool? is_featured { get; set; }

        [XmlArrayItem("related_product")]
        public int[] related_products { get; set; }
        public string warranty { get; set; }
        public string bin_picking_number { get; set; }
        public string layout_file { get; set; }
        public string upc { get; set; }
        public string search_keywords { get; set; }
        public string availability { get; set; }
        public string availability_description { get; set; }
        public string gift_wrapping_options_type { get; set; }
        /// <summary>
        /// In JSON this property is named gift_wrapping_options_list; in XML it keeps the name
        /// gift_wrapping_options with &lt;gift_wrapping_option&gt; items.
        /// </summary>
        [XmlArrayItem("gift_wrapping_option")]
        [Newtonsoft.Json.JsonProperty("gift_wrapping_options_list")]
        public int[] gift_wrapping_options { get; set; }
        public int? sort_order { get; set; }
        public string condition { get; set; }
        public bool? is_condition_shown { get; set; }
        public int? order_quantity_minimum { get; set; }
        public int? order_quantity_maximum { get; set; }
        public string page_title { get; set; }
        /// <summary>
        /// A string array, matching Category.meta_keywords, with each keyword written as
        /// &lt;meta_keyword&gt;.
        /// </summary>
        [XmlArrayItem("meta_keyword")]
        public string[] meta_keywords { get; set; }
        public string meta_description { get; set; }
        public int? view_count { get; set; } // read-only
        public DateTime? preorder_release_date { get; set; }
        public string preorder_message { get; set; }
        public bool? is_preorder_only { get; set; }
        public bool? is_price_hidden { get; set; }
        public string price_hidden_label { get; set; }
        public CustomUrl custom_url { get; set; }
        public string open_graph_type { get; set; }
        public string open_graph_title { get; set; }
        public string open_graph_description { get; set; }
        public bool? open_graph_use_meta_description { get; set; }
        public bool? open_graph_use_product_name { get; set; }
        public bool? open_graph_use_image { get; set; }
        public string brand_name { get; set; }
        public string gtin { get; set; }
        public string mpn { get; set; }
        public int? reviews_rating_sum { get; set; } // read-only
        public int? reviews_count { get; set; } // read-only
        public int? total_sold { get; set; } // read-only
        /// <summary>
        /// Custom fields, bulk pricing rules, images, videos and variants nest as arrays inside the
        /// product.
        /// </summary>
        public CustomField[] custom_fields { get; set; }
        public BulkPricingRule[] bulk_pricing_rules { get; set; }
        public Image[] images { get; set; } // used only when creating a product via the API
        public Video[] videos { get; set; }
        public Variant[] variants { get; set; }
        public int? base_variant_id { get; set; }
    }

    /// <summary>
    /// Url and flag pair shared by Product and Category; is_customized is nullable so it can be
    /// left unset.
    /// </summary>
    public class CustomUrl
    {
        public string url { get; set; }
        public bool? is_customized { get; set; }
    }

    /// <summary>
    /// Pricing rule over a quantity range, written as &lt;bulk_pricing_rule&gt;; both bounds are
    /// int? so either can be absent.
    /// </summary>
    [XmlType("bulk_pricing_rule")]
    public class BulkPricingRule
    {
        public int? id { get; set; }
        public int? quantity_min { get; set; }
        public int? quantity_max { get; set; }
        public string type { get; set; }
        public decimal? amount { get; set; }
    }
}
