using Newtonsoft.Json;
using Quaberia.Ecommerce.WooCommerceV3.Serialization;
using Quaberia.Core.Extensions;
using System;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.WooCommerceV3.Objects
{
    /// <summary>
    /// A WooCommerce product variation.
    /// </summary>
    [XmlType("variation")]
    [JsonRoot("variation")]
    public class Variation : BaseWooCommerceObject
    {
        /// <summary>
        /// Variation description.
        /// </summary>
        public string description { get; set; }

        /// <summary>
        /// Variation permalink.
        /// </summary>
        public string permalink { get; set; }

        /// <summary>
        /// Variation stock keeping unit.
        /// </summary>
        public string sku { get; set; }

        /// <summary>
        /// Variation price.
        /// </summary>
        public string price { get; set; }

        /// <summary>
        /// Variation regular price.
        /// </summary>
        public string regular_price { get; set; }

        /// <summary>
        /// Variation sale price.
        /// </summary>
        public string sale_price { get; set; }

        /// <summary>
        /// Variation sale price dates; Start: From date.
        /// </summary>
        public DateTime? date_on_sale_from { get; set; }

        /// <summary>
        /// Variation sale price dates; Start: From date GMT.
        /// </summary>
        public DateTime? date_on_sale_from_gmt { get; set; }

        /// <summary>
        /// Variation sale price dates; End: To date.
        /// </summary>
        public DateTime? date_on_sale_to { get; set; }

        /// <summary>
        /// Variation sale price dates; End: To date GMT.
        /// </summary>
        public DateTime? date_on_sale_to_gmt { get; set; }

        /// <summary>
        /// Whether this variation is currently on sale.
        /// </summary>
        public bool? on_sale { get; set; }

        /// <summary>
        /// Variation status.
        /// </summary>
        public string status { get; set; }

        /// <summary>
        /// Whether or not the variation will be visible on the product page.
        /// </summary>
        [JsonIgnore]
        public bool? visible
        {
            // Derived entirely from status, so JSON ignores it and only status travels over the
            // wire; XML still writes both elements.
            get
            {
                // A null or empty status gives null rather than false, so "unknown" stays distinct
                // from "hidden". Any status other than "publish", such as "private" or "draft",
                // reads as false.
                return (!string.IsNullOrEmpty(this.status))
                    ? this.status == "publish"
                    : new bool?();
            }
            // Writing this overwrites status. Setting false always yields "private", so a previous
            // "draft" or "pending" is lost.
            set
            {
                // Null clears status, so the getter returns null again and the round trip holds.
                if (value == null)
                {
                    this.status = null;
                }
                else if (value == true)
                {
                    this.status = "publish";
                }
                else
                {
                    this.status = "private";
                }
            }
        }

        /// <summary>
        /// Whether the variation is purchasable or not - if no price is set, it's non-purchasable.
        /// </summary>
        public bool? purchaseable { get; set; }

        /// <summary>
        /// Whether the variation is virtual. Virtual variations are not shipped.
        /// </summary>
        [JsonProperty("virtual")]
        [XmlElement(ElementName = "virtual")]
        public bool? is_virtual { get; set; }

        /// <summary>
        /// Whether the variation is downloadable.
        /// </summary>
        public bool? downloadable { get; set; }

        /// <summary>
        /// List of downloadable files.
        /// </summary>
        [XmlArrayItem("download")]
        public Download[] downloads { get; set; }

        /// <summary>
        /// Amount of times a customer can download the file.
        /// </summary>
        public int? download_limit { get; set; }

        /// <summary>
        /// Time a downloadable file is available for.
        /// </summary>
        public int? download_expiry { get; set; }

        /// <summary>
        /// Tax status.
        /// </summary>
        public string tax_status { get; set; }

        /// <summary>
        /// Tax class.
        /// </summary>
        public string tax_class { get; set; }

        /// <summary>
        /// Held as a string but written to JSON through the converter as a nullable bool, so the
        /// value should be text that converts to a bool or is left null.
        /// </summary>
        [JsonConverter(typeof(SerializeStringAsDifferentTypeJsonConverter<bool?>))]
        public string manage_stock { get; set; }

        /// <summary>
        /// Stock quantity.
        /// </summary>
        public long? stock_quantity { get; set; }

        /// <summary>
        /// Variation stock status.
        /// </summary>
        public string stock_status { get; set; }

        /// <summary>
        /// Whether the variation is in stock or not.
        /// </summary>
        [JsonIgnore]
        public bool? in_stock
        {
            // Derived from stock_status and kept out of JSON, so the API only ever receives
            // stock_status.
            get
            {
                // Only "instock" reads as true. "onbackorder" and "outofstock" both read as false,
                // and an empty or null status reads as null.
                return (!string.IsNullOrEmpty(this.stock_status))
                    ? this.stock_status == "instock"
                    : new bool?();
            }
            // Setting this replaces stock_status. False always writes "outofstock", so an
            // "onbackorder" status cannot be restored through this setter.
            set
            {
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
        /// If backorders are allowed in this variation.
        /// </summary>
        public bool? backorders_allowed { get; set; }

        /// <summary>
        /// If this variations is that on backorder.
        /// </summary>
        public bool? backordered { get; set; }

        /// <summary>
        /// Variation weight.
        /// </summary>
        public string weight { get; set; }

        /// <summary>
        /// Variation dimensions.
        /// </summary>
        public Dimensions dimensions { get; set; }

        /// <summary>
        /// Shipping class slug.
        /// </summary>
        public string shipping_class { get; set; }

        /// <summary>
        /// Shipping class ID.
        /// </summary>
        public int? shipping_class_id { get; set; }

        /// <summary>
        /// Variation image data.
        /// </summary>
        public Image image { get; set; }

        /// <summary>
        /// Each element is written as "attribute" in XML. The type here is VariationAttribute, not
        /// the product Attribute, so the two are not interchangeable when converting.
        /// </summary>
        [XmlArrayItem("attribute")]
        public VariationAttribute[] attributes { get; set; }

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
        public Variation()
            : base()
        {
        }

        /// <summary>
        /// Constructor.
        /// copy full Product data
        /// </summary>
        public Variation(Product product)
            : base()
        {
            // Copies the product's own id, so the new variation carries the parent product's id
            // unless the caller replaces it.
            this.id               = product.id;
            this.date_created     = product.date_created;
            this.date_created_gmt = product.date_created_gmt;
            this.date_modified    = product.date_modified;
            this.date_modified_gmt= product.date_modified_gmt;
            this.description      = product.description;
            this.permalink        = product.permalink;
            this.sku              = product.sku;
            this.price            = product.price;
            this.regular_price    = product.regular_price;
            this.sale_price       = product.sale_price;
            this.date_on_sale_from     =product.date_on_sale_from;
            this.date_on_sale_from_gmt =product.date_on_sale_from_gmt;
            this.date_on_sale_to       =product.date_on_sale_to;
            this.date_on_sale_to_gmt   =product.date_on_sale_to_gmt;
            this.on_sale          = product.on_sale;
            this.purchaseable     = product.purchaseable;
            this.is_virtual       = product.is_virtual;
            this.downloadable     = product.downloadable;
            // Downloads, dimensions and meta_data are assigned by reference, so changes to those
            // arrays or objects show on both the product and the variation.
            this.downloads        = product.downloads;
            this.download_limit   = product.download_limit;
            this.download_expiry  = product.download_expiry;
            this.tax_status       = product.tax_status;
            this.tax_class        = product.tax_class;
            // A null or empty manage_stock on the product leaves the variation's value as it was
            // rather than copying the blank.
            if (!String.IsNullOrEmpty(product.manage_stock))
            {
                this.manage_stock  = product.manage_stock;
            }
            this.stock_quantity   = product.stock_quantity;
            // Copies the raw stock status, so "onbackorder" is kept.
            this.stock_status     = product.stock_status;
            this.backorders       = product.backorders;
            this.backorders_allowed = product.backorders_allowed;
            this.backordered      = product.backordered;
            this.weight           = product.weight;
            this.dimensions       = product.dimensions;
            this.shipping_class   = product.shipping_class;
            this.shipping_class_id= product.shipping_class_id;
            this.menu_order       = product.menu_order;
            // Name, slug, type, status, images, attributes and the product-only fields are not
            // copied, and image and attributes stay null.
            this.meta_data        = product.meta_data;
        }
    }

    /// <summary>
    /// A variation attribute.
    /// </summary>
    public class VariationAttribute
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
        /// Selected attribute term name.
        /// </summary>
        public string option { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        public VariationAttribute()
            : base()
        {
        }
    }
}
