using Newtonsoft.Json;
using Quaberia.Ecommerce.WooCommerceV3.Serialization;
using Quaberia.Core.Extensions;
using System;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.WooCommerceV3.Objects
{
    /// <summary>
    /// A WooCommerce product.
    /// </summary>
    [XmlType("product")]
    [JsonRoot("product")]
    public class Product : BaseWooCommerceObject
    {
        /// <summary>
        /// Product name.
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// Product slug.
        /// </summary>
        public string slug { get; set; }

        /// <summary>
        /// Product URL.
        /// </summary>
        public string permalink { get; set; }

        /// <summary>
        /// Product type.
        /// </summary>
        public string type { get; set; }

        /// <summary>
        /// Product status (post status).
        /// </summary>
        public string status { get; set; }

        /// <summary>
        /// Featured product.
        /// </summary>
        public bool? featured { get; set; }

        /// <summary>
        /// Catalog visibility.
        /// </summary>
        public string catalog_visibility { get; set; }

        /// <summary>
        /// Product description.
        /// </summary>
        public string description { get; set; }

        /// <summary>
        /// Product short description.
        /// </summary>
        public string short_description { get; set; }

        /// <summary>
        /// Product SKU (stock-keeping unit).
        /// </summary>
        public string sku { get; set; }

        /// <summary>
        /// Current product price.
        /// </summary>
        public string price { get; set; }

        /// <summary>
        /// Product regular price.
        /// </summary>
        public string regular_price { get; set; }

        /// <summary>
        /// Product sale price.
        /// </summary>
        public string sale_price { get; set; }

        /// <summary>
        /// Product sale prices; Start: From date.
        /// </summary>
        public DateTime? date_on_sale_from { get; set; }

        /// <summary>
        /// Product sale prices; Start: From date GMT.
        /// </summary>
        public DateTime? date_on_sale_from_gmt { get; set; }

        /// <summary>
        /// Product sale prices; End: To date.
        /// </summary>
        public DateTime? date_on_sale_to { get; set; }

        /// <summary>
        /// Product sale prices; End: To date GMT.
        /// </summary>
        public DateTime? date_on_sale_to_gmt { get; set; }

        /// <summary>
        /// Price formatted in HTML.
        /// </summary>
        public string price_html { get; set; }

        /// <summary>
        /// Shows if the product is on sale.
        /// </summary>
        public bool? on_sale { get; set; }

        /// <summary>
        /// Whether the product is available for purchase.
        /// </summary>
        public bool? purchaseable { get; set; }

        /// <summary>
        /// Total sales.
        /// </summary>
        public int? total_sales { get; set; }

        /// <summary>
        /// Whether the product is virtual.
        /// </summary>
        [JsonProperty("virtual")]
        [XmlElement(ElementName = "virtual")]
        public bool? is_virtual { get; set; }

        /// <summary>
        /// Whether the product is downloadable.
        /// </summary>
        public bool? downloadable { get; set; }

        /// <summary>
        /// List of downloadable files.
        /// </summary>
        [XmlArrayItem("download")]
        public Download[] downloads { get; set; }

        /// <summary>
        /// Amount of times the file can be downloaded.
        /// </summary>
        public int? download_limit { get; set; }

        /// <summary>
        /// Time until the file is no longer available for download.
        /// </summary>
        public int? download_expiry { get; set; }

        /// <summary>
        /// Download URL for external products.
        /// </summary>
        public string external_url { get; set; }

        /// <summary>
        /// Shopping button text for external products.
        /// </summary>
        public string button_text { get; set; }

        /// <summary>
        /// Tax status.
        /// </summary>
        public string tax_status { get; set; }

        /// <summary>
        /// Tax class.
        /// </summary>
        public string tax_class { get; set; }

        /// <summary>
        /// Sent to JSON as a nullable bool while held as text, so the text must be convertible to a
        /// bool or left null.
        /// </summary>
        [JsonConverter(typeof(SerializeStringAsDifferentTypeJsonConverter<bool?>))]
        public string manage_stock { get; set; }

        /// <summary>
        /// Stock quantity.
        /// </summary>
        public long? stock_quantity { get; set; }

        /// <summary>
        /// Stock status (instock, outofstock, onbackorder).
        /// </summary>
        public string stock_status { get; set; }

        /// <summary>
        /// If this product is in stock.
        /// </summary>
        [JsonIgnore]
        public bool? in_stock
        {
            // Read only from stock_status and ignored by JSON, so the API sees just stock_status.
            get
            {
                // Only "instock" gives true. "onbackorder" gives false, and null or empty gives
                // null.
                return (!string.IsNullOrEmpty(this.stock_status))
                    ? this.stock_status == "instock"
                    : new bool?();
            }
            // Overwrites stock_status. False always becomes "outofstock", so the backorder state
            // is not kept.
            set
            {
                // Null clears stock_status, so the getter goes back to null.
                if (value == null)
                {
                    this.stock_status = null;
                }
                else if (value == true)
                {
                    this.stock_status = "instock";
                }
                else
                {
                    this.stock_status = "outofstock";
                }
            }
        }

        /// <summary>
        /// If managing stock, this controls if backorders are allowed.
        /// </summary>
        public string backorders { get; set; }

        /// <summary>
        /// If backorders are allowed.
        /// </summary>
        public bool? backorders_allowed { get; set; }

        /// <summary>
        /// If this product is on backorder.
        /// </summary>
        public bool? backordered { get; set; }

        /// <summary>
        /// Whether this product can only be purchased individually.
        /// </summary>
        public bool? sold_individually { get; set; }

        /// <summary>
        /// Product weight.
        /// </summary>
        public string weight { get; set; }

        /// <summary>
        /// Product dimensions.
        /// </summary>
        public Dimensions dimensions { get; set; }

        /// <summary>
        /// If a shipping address should be collected during checkout.
        /// </summary>
        public bool? shipping_required { get; set; }

        /// <summary>
        /// If the item is taxable.
        /// </summary>
        public bool? shipping_taxable { get; set; }

        /// <summary>
        /// Shipping class slug.
        /// </summary>
        public string shipping_class { get; set; }

        /// <summary>
        /// Shipping class ID.
        /// </summary>
        public int? shipping_class_id { get; set; }

        /// <summary>
        /// If reviews are allowed.
        /// </summary>
        public bool? reviews_allowed { get; set; }

        /// <summary>
        /// Reviews average rating.
        /// </summary>
        public string average_rating { get; set; }

        /// <summary>
        /// Amount of reviews that the product has.
        /// </summary>
        public int? rating_count { get; set; }

        /// <summary>
        /// List of related products IDs.
        /// </summary>
        [XmlArrayItem("related_id")]
        public int[] related_ids { get; set; }

        /// <summary>
        /// List of up-sell products IDs.
        /// </summary>
        [XmlArrayItem("upsell_id")]
        public int[] upsell_ids { get; set; }

        /// <summary>
        /// List of cross-sell products IDs.
        /// </summary>
        [XmlArrayItem("cross_sell_id")]
        public int[] cross_sell_ids { get; set; }

        /// <summary>
        /// Product parent ID.
        /// </summary>
        public int? parent_id { get; set; }

        /// <summary>
        /// Optional note to send the customer after purchase.
        /// </summary>
        public string purchase_note { get; set; }

        /// <summary>
        /// List of categories.
        /// </summary>
        [XmlArrayItem("category")]
        public Category[] categories { get; set; }

        /// <summary>
        /// List of tags.
        /// </summary>
        [XmlArrayItem("tag")]
        public Tag[] tags { get; set; }

        /// <summary>
        /// List of images.
        /// </summary>
        [XmlArrayItem("image")]
        public Image[] images { get; set; }

        /// <summary>
        /// List of attributes.
        /// </summary>
        [XmlArrayItem("attribute")]
        public Attribute[] attributes { get; set; }

        /// <summary>
        /// Defaults variation attributes.
        /// </summary>
        [XmlArrayItem("default_attribute")]
        public DefaultAttribute[] default_attributes { get; set; }

        /// <summary>
        /// List of variations for grouped products.
        /// </summary>
        [XmlArrayItem("variation")]
        public int[] variations { get; set; }

        /// <summary>
        /// List of variations for grouped products.
        /// </summary>
        [XmlArrayItem("product_variation")]
        [JsonIgnore]
        public Variation[] product_variations { get; set; }

        /// <summary>
        /// List of grouped products ID.
        /// </summary>
        [XmlArrayItem("grouped_product")]
        public int[] grouped_products { get; set; }

        /// <summary>
        /// Menu order, used to custom sort products.
        /// </summary>
        public int? menu_order { get; set; }

        /// <summary>
        /// Product meta data.
        /// </summary>
        [XmlArrayItem("meta")]
        public Meta[] meta_data { get; set; }


        /// <summary>
        /// Constructor.
        /// </summary>
        public Product()
            : base()
        {
        }

        /// <summary>
        /// Constructor.
        /// copy full Variation data
        /// </summary>
        public Product(Variation variation)
            : base()
        {
            // Takes the variation's own id, so the product stands for the variation rather than
            // its parent, and parent_id is left null.
            this.id               = variation.id;
            this.date_created     = variation.date_created;
            this.date_created_gmt = variation.date_created_gmt;
            this.date_modified    = variation.date_modified;
            this.date_modified_gmt= variation.date_modified_gmt;
            this.permalink        = variation.permalink;
            // Always marks the result as type "variation" so that it can be told apart from a real
            // product.
            this.type             = "variation";
            this.description      = variation.description;
            this.sku              = variation.sku;
            this.price            = variation.price;
            this.regular_price    = variation.regular_price;
            this.sale_price       = variation.sale_price;
            this.date_on_sale_from    = variation.date_on_sale_from;
            this.date_on_sale_from_gmt= variation.date_on_sale_from_gmt;
            this.date_on_sale_to      = variation.date_on_sale_to;
            this.date_on_sale_to_gmt  = variation.date_on_sale_to_gmt;
            this.on_sale          = variation.on_sale;
            this.purchaseable     = variation.purchaseable;
            this.is_virtual       = variation.is_virtual;
            this.downloadable     = variation.downloadable;
            // Downloads, dimensions and meta_data are shared by reference with the source
            // variation.
            this.downloads        = variation.downloads;
            this.download_limit   = variation.download_limit;
            this.download_expiry  = variation.download_expiry;
            this.tax_status       = variation.tax_status;
            this.tax_class        = variation.tax_class;
            // Copied unconditionally, unlike the product-to-variation direction, so a null here
            // clears the field.
            this.manage_stock     = variation.manage_stock;
            this.stock_quantity   = variation.stock_quantity;
            // Copies the raw stock status, so "onbackorder" is kept.
            this.stock_status     = variation.stock_status;
            this.backorders       = variation.backorders;
            this.backorders_allowed = variation.backorders_allowed;
            this.backordered      = variation.backordered;
            this.weight           = variation.weight;
            this.dimensions       = variation.dimensions;
            this.shipping_class   = variation.shipping_class;
            this.shipping_class_id= variation.shipping_class_id;
            this.menu_order       = variation.menu_order;
            // Name, status, images, attributes and variation image are not carried over and stay
            // null.
            this.meta_data        = variation.meta_data;
        }

    }

    /// <summary>
    /// A product download file.
    /// </summary>
    public class Download
    {
        /// <summary>
        /// File ID.
        /// </summary>
        public string id { get; set; }

        /// <summary>
        /// File name.
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// File URL.
        /// </summary>
        public string file { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        public Download()
        {
        }
    }

    /// <summary>
    /// A class holding product dimension information.
    /// </summary>
    public class Dimensions
    {
        /// <summary>
        /// Product length.
        /// </summary>
        public string length { get; set; }

        /// <summary>
        /// Product width.
        /// </summary>
        public string width { get; set; }

        /// <summary>
        /// Product height.
        /// </summary>
        public string height { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        public Dimensions()
        {
        }
    }

    /// <summary>
    /// A product category.
    /// </summary>
    public class Category
    {
        /// <summary>
        /// Category ID.
        /// </summary>
        public int? id { get; set; }

        /// <summary>
        /// Category name.
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// Category slug.
        /// </summary>
        public string slug { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        public Category()
        {
        }
    }

    /// <summary>
    /// A product tag.
    /// </summary>
    public class Tag
    {
        /// <summary>
        /// Tag ID.
        /// </summary>
        public int? id { get; set; }

        /// <summary>
        /// Tag name.
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// Tag slug.
        /// </summary>
        public string slug { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        public Tag()
        {
        }
    }

    /// <summary>
    /// A product image.
    /// </summary>
    public class Image : BaseWooCommerceObject
    {
        /// <summary>
        /// Image URL.
        /// </summary>
        public string src { get; set; }

        /// <summary>
        /// Image name.
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// Image alternative text.
        /// </summary>
        public string alt { get; set; }

        /// <summary>
        /// Image position.
        /// </summary>
        public int? position { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        public Image()
        {
        }
    }

    /// <summary>
    /// A product attribute.
    /// </summary>
    public class Attribute
    {
        /// <summary>
        /// Attribute ID.
        /// </summary>
        public int? id { get; set; }

        /// <summary>
        /// Attribute name.
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// Attribute position.
        /// </summary>
        public int? position { get; set; }

        /// <summary>
        /// Whether this attribute is visible or not.
        /// </summary>
        public bool? visible { get; set; }

        /// <summary>
        /// Whether this attribute could have variations or not; only applies to global attributes.
        /// </summary>
        public bool? variation { get; set; }

        /// <summary>
        /// List of possible values.
        /// </summary>
        [XmlArrayItem("option")]
        public string[] options { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        public Attribute()
        {
        }
    }

    /// <summary>
    /// The default value for an attribute.
    /// </summary>
    public class DefaultAttribute
    {
        /// <summary>
        /// Attribute ID.
        /// </summary>
        public int? id { get; set; }

        /// <summary>
        /// Attribute name.
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// Default attribute value name.
        /// </summary>
        public string option { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        public DefaultAttribute()
        {
        }
    }
}
