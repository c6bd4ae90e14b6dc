/*
 * Data classes for a product variant and the option values that define it. Prices, dimensions,
 * shipping settings and inventory levels are all nullable. Unset fields therefore stay null, and
 * the client's serializer leaves them out of request bodies. XmlType sets the element names for
 * XML output.
 */
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.BigCommerceV3.Objects
{
    [XmlType("variant")]
    public class Variant
    {
        public int? id { get; set; }
        public int? product_id { get; set; }
        public string sku { get; set; }
        public int? sku_id { get; set; }
        public decimal? cost_price { get; set; }
        public decimal? price { get; set; }
        public decimal? sale_price { get; set; }
        public decimal? retail_price { get; set; }
        public decimal? weight { get; set; }
        public decimal? width { get; set; }
        public decimal? height { get; set; }
        public decimal? depth { get; set; }
        public bool? is_free_shipping { get; set; }
        public decimal? fixed_cost_shipping_price { get; set; }
        public bool? purchasing_disabled { get; set; }
        public string purchasing_disabled_message { get; set; }
        public string image_url { get; set; }
        public string upc { get; set; }
        public int? inventory_level { get; set; }
        public int? inventory_warning_level { get; set; }
        public string bin_picking_number { get; set; }
        /// <summary>
        /// Each entry pairs an option id and display name with the label this variant uses for that
        /// option.
        /// </summary>
        public OptionValue[] option_values { get; set; }
        public decimal? calculated_price { get; set; }
    }

    [XmlType("option_value")]
    public class OptionValue
    {
        public int? id { get; set; }
        public int? option_id { get; set; }
        public string option_display_name { get; set; }
        public string label { get; set; }
    }
}
