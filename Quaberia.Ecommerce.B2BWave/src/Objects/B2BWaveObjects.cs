/*
 * Declares the data shapes exchanged with B2B Wave: products with their variants, categories and
 * stock quantities, product prices, sales reps, VAT classes, groups, rates and rules, and order
 * payment updates. These classes carry attributes for both Newtonsoft.Json and XmlSerializer,
 * which steer the JSON and XML forms apart. JsonIgnore keeps working fields such as external_id
 * and errors out of the JSON while leaving them in the XML. XmlElement and JsonProperty can give
 * one property a different name in each format. Many properties pair with a ShouldSerialize
 * method, a naming convention both serializers honour, so unset nullable values and empty strings
 * or arrays are left out rather than written as null or empty.
 */
using System;
using System.Linq;
using Quaberia.Ecommerce.B2BWave.APIClient;
using Quaberia.Ecommerce.B2BWave.Extensions;
using Quaberia.Ecommerce.B2BWave.Interfaces;

namespace Quaberia.Ecommerce.B2BWave.Objects
{
    #region Products
    /// <summary>
    /// B2BWaveJSONRoot gives this class the JSON root "product", and XmlType gives its XML element
    /// the same name. Prices, quantity, weight and dimensions are held as strings, not numbers.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlType("product")]
    [B2BWaveJSONRoot("product")]
    public class Product : B2BWaveBaseObject, IB2BWaveImportObject
    {
        /// <summary>
        /// The id comes from B2BWaveBaseObject and is left out when empty, so a product without an
        /// id is sent without that key.
        /// </summary>
        public bool ShouldSerializeid()
        {
            return !string.IsNullOrEmpty(this.id);
        }

        public string name { get; set; }

        public string description { get; set; }

        public string part_number { get; set; }

        public bool? is_active { get; set; }

        public bool ShouldSerializeis_active()
        {
            return is_active.HasValue;
        }

        public string status_id { get; set; }

        public bool ShouldSerializestatus_id()
        {
            return !String.IsNullOrEmpty(this.status_id);
        }

        /// <summary>
        /// category is XML-only text, and the API body carries the numeric category_id instead.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string category { get; set; }

        public int? category_id { get; set; }

        public bool ShouldSerializecategory_id()
        {
            return category_id.HasValue;
        }

        public bool? promote_category { get; set; }

        public bool ShouldSerializepromote_category()
        {
            return promote_category.HasValue;
        }

        public bool? promote_front { get; set; }

        public bool ShouldSerializepromote_font()
        {
            return promote_front.HasValue;
        }

        public string price1 { get; set; }

        public string price2 { get; set; }

        public string price3 { get; set; }

        public DateTime? created_at { get; set; }

        public bool ShouldSerializecreated_at()
        {
            return created_at.HasValue;
        }

        public DateTime? updated_at { get; set; }

        public bool ShouldSerializeupdated_at()
        {
            return updated_at.HasValue;
        }

        public string minimum_quantity { get; set; }

        public string vat_class_id { get; set; }

        public bool ShouldSerializevat_class_id()
        {
            return !string.IsNullOrEmpty(vat_class_id);
        }

        public string meta_description { get; set; }

        public string measurement_unit_id { get; set; }

        public bool ShouldSerializemeasurement_unit_id()
        {
            return !string.IsNullOrEmpty(this.measurement_unit_id);
        }

        public int? package_quantity { get; set; }

        public bool ShouldSerializepackage_quantity()
        {
            return package_quantity.HasValue;
        }

        public bool? has_variants { get; set; }

        public bool ShouldSerializehas_variant()
        {
            return has_variants.HasValue;
        }

        public string code_upc { get; set; }

        public string import_image_url { get; set; }

        public string import_image_url_updated_at { get; set; }

        public string import_uuid { get; set; }

        public string manufacturer_id { get; set; }

        public string price_msrp { get; set; }

        public string tag_line { get; set; }

        public string box_quantity { get; set; }

        public string box_size_m3 { get; set; }

        public string location_id { get; set; }

        public string quantity { get; set; }

        public bool? quantity_monitor { get; set; }

        public bool ShouldSerializequantity_monitor()
        {
            return quantity_monitor.HasValue;
        }

        public string out_of_stock_status_id { get; set; }

        public string reference_code { get; set; }

        public string weight { get; set; }

        public bool? custom_boolean_1 { get; set; }

        public bool ShouldSerializecustom_boolean_1()
        {
            return custom_boolean_1.HasValue;
        }

        public string length { get; set; }

        public string width { get; set; }

        public string height { get; set; }

        public string supplier_id { get; set; }

        public string package_quantity_measurement_unit_id { get; set; }

        public bool ShouldSerializepackage_quantity_measurement_unit_id()
        {
            return !string.IsNullOrEmpty(package_quantity_measurement_unit_id);
        }

        public string dimension_measurement_unit_id { get; set; }

        public bool ShouldSerializedimension_measurement_unit_id()
        {
            return !String.IsNullOrEmpty(this.dimension_measurement_unit_id);
        }

        public string barcode { get; set; }

        public string cost { get; set; }

        public bool? is_private { get; set; }

        public bool ShouldSerializeis_private()
        {
            return is_private.HasValue;
        }

        public bool? can_backorder { get; set; }

        public bool ShouldSerializecan_backorder()
        {
            return can_backorder.HasValue;
        }

        public string pdf_description { get; set; }

        public string scheduled_at { get; set; }

        public string display_order { get; set; }

        public string mpn { get; set; }

        public bool? is_bundle { get; set; }

        public bool ShouldSerializeis_bundle()
        {
            return is_bundle.HasValue;
        }

        public string code { get; set; }

        public int? brand_id { get; set; }

        public bool ShouldSerializebrand_id()
        {
            return brand_id.HasValue;
        }

        public string image_url { get; set; }

        public string[] gallery_image_urls { get; set; }

        /// <summary>
        /// Null and zero-length arrays are both left out, so an empty list never reaches the output
        /// as []; the other array guards in this file behave the same way.
        /// </summary>
        public bool ShouldSerializegallery_image_urls()
        {
            return gallery_image_urls != null && gallery_image_urls.Count() > 0;
        }

        public string category_path { get; set; }

        /// <summary>
        /// In XML each variant is written as a product_variant element inside product_variants.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem("product_variant")]
        public ProductVariant[] product_variants { get; set; }

        public bool ShouldSerializeproduct_variants()
        {
            return product_variants != null && product_variants.Count() > 0;
        }

        public Category[] categories { get; set; }

        public bool ShouldSerializecategories()
        {
            return categories != null && categories.Count() > 0;
        }

        [System.Xml.Serialization.XmlArrayItem("quantity")]
        public Quantity[] quantities { get; set; }

        public bool ShouldSerializequantities()
        {
            return quantities != null && quantities.Count() > 0;
        }

        [System.Xml.Serialization.XmlArrayItem("product_category")]
        public ProductCategory[] product_categories { get; set; }

        public bool ShouldSerializeproduct_categories()
        {
            return product_categories != null && product_categories.Count() > 0;
        }

        /// <summary>
        /// external_id and errors are ignored by JSON, so only the XML form carries them, and then
        /// only when they hold something.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string external_id { get; set; }

        public bool ShouldSerializeexternal_id()
        {
            return !string.IsNullOrEmpty(external_id);
        }

        [Newtonsoft.Json.JsonIgnore]
        [System.Xml.Serialization.XmlArrayItem("error")]
        public string[] errors { get; set; }

        public bool ShouldSerializeerrors()
        {
            return errors != null && errors.Count() > 0;
        }
    }

    public class ProductCategory
    {
        /// <summary>
        /// Held as text here, unlike the nullable integer on Product, and left out when empty.
        /// </summary>
        public string category_id { get; set; }

        public bool ShouldSerializecategory_id()
        {
            return !string.IsNullOrEmpty(category_id);
        }

        public string category_name { get; set; }
    }

    /// <summary>
    /// Holds a variant's code, its option values and its image URLs, and both arrays are left out
    /// when empty.
    /// </summary>
    public class ProductVariant
    {
        public string code { get; set; }

        [System.Xml.Serialization.XmlArrayItem("option_value")]
        public OptionValue[] option_values { get; set; }

        public bool ShouldSerializeoption_values()
        {
            return option_values != null && option_values.Count() > 0;
        }

        public string[] image_urls { get; set; }

        public bool ShouldSerializeimage_urls()
        {
            return image_urls != null && image_urls.Count() > 0;
        }
    }

    public class OptionValue
    {
        public string option { get; set; }
        public string value { get; set; }
    }

    /// <summary>
    /// Holds the stock for one warehouse, given by warehouse_id or warehouse_code. Only the id has
    /// a ShouldSerialize guard, which drops it when empty.
    /// </summary>
    public class Quantity
    {
        public string warehouse_id { get; set; }

        public bool ShouldSerializewarehouse_id()
        {
            return !string.IsNullOrEmpty(warehouse_id);
        }

        public string warehouse_code { get; set; }

        public string quantity { get; set; }
    }
    #endregion

    #region Product Prices
    /// <summary>
    /// Its JSON root is "product_price", and names differ by format: PriceListId is "pricelist_id"
    /// in JSON but "price_list_id" in XML, and ProductCode and ProductName exist only in XML.
    /// </summary>
    [B2BWaveJSONRoot("product_price")]
    public class ProductPrice : B2BWaveBaseObject, IB2BWaveImportObject
    {
        [Newtonsoft.Json.JsonIgnore]
        public string external_id { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        [System.Xml.Serialization.XmlElement("product_code")]
        public string ProductCode { get; set; } = "";

        [Newtonsoft.Json.JsonProperty("product_id")]
        [System.Xml.Serialization.XmlElement("product_id")]
        public string ProductId { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        [System.Xml.Serialization.XmlElement("product_name")]
        public string ProductName { get; set; } = "";

        [Newtonsoft.Json.JsonProperty("pricelist_id")]
        [System.Xml.Serialization.XmlElement("price_list_id")]
        public string PriceListId { get; set; } = "";

        [Newtonsoft.Json.JsonProperty("price")]
        [System.Xml.Serialization.XmlElement("price")]
        public double? Price { get; set; }

        /// <summary>
        /// Starts as an empty array, so a new object never holds null errors.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Xml.Serialization.XmlArrayItem("error")]
        public string[] errors { get; set; } = new string[0];
    }
    #endregion

    #region Product Quantities
    /// <summary>
    /// Pairs an id with a full nested Product.
    /// </summary>
    public class ProductQuantity
    {
        public string id { get; set; }

        public Product product { get; set; }
    }
    #endregion

    #region Sales Reps
    /// <summary>
    /// Declares no ShouldSerialize methods, so unlike Product none of its null flags or dates are
    /// dropped by that convention.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlType("sales_rep")]
    public class SalesRep : B2BWaveBaseObject
    {
        public SalesRep() { }

        public string id
        {
            get;
            set;
        }

        public string email
        {
            get;
            set;
        }

        public string name
        {
            get;
            set;
        }

        public string commission
        {
            get;
            set;
        }

        public DateTime? created_at
        {
            get;
            set;
        }

        public DateTime? updated_at
        {
            get;
            set;
        }

        public bool? is_manager
        {
            get;
            set;
        }

        public bool? allow_pdf_catalog
        {
            get;
            set;
        }

        public bool? is_active
        {
            get;
            set;
        }

        public bool? can_edit_order_discount
        {
            get;
            set;
        }

        public bool? can_edit_order_status
        {
            get;
            set;
        }

        public string phone
        {
            get;
            set;
        }

        public string html_section
        {
            get;
            set;
        }

        public bool? hide_dashboard_orders
        {
            get;
            set;
        }

        public bool? can_edit_customer
        {
            get;
            set;
        }

        public bool? can_view_customer_payments
        {
            get;
            set;
        }

        public bool? can_view_products
        {
            get;
            set;
        }

        public bool? can_impersonate_customer
        {
            get;
            set;
        }

        public bool? receive_email_notifications
        {
            get;
            set;
        }
    }
    #endregion

    #region VAT Classes
    /// <summary>
    /// created_at and updated_at are plain DateTime, so they are always serialized and read as
    /// DateTime.MinValue until set.
    /// </summary>
    [System.Xml.Serialization.XmlType("vat_class")]
    public class VATClass : B2BWaveBaseObject
    {
        public string id { get; set; }

        public string name { get; set; }

        public bool? is_default { get; set; }

        public DateTime created_at { get; set; }

        public DateTime updated_at { get; set; }
    }

    [Serializable()]
    [System.Xml.Serialization.XmlType("vat_group")]
    public class VATGroup : B2BWaveBaseObject
    {
        public string id { get; set; }

        public string name { get; set; }

        public DateTime created_at { get; set; }

        public DateTime updated_at { get; set; }

        public bool? is_default { get; set; }
    }

    [Serializable()]
    [System.Xml.Serialization.XmlType("vat_rate")]
    public class VATRate : B2BWaveBaseObject
    {
        public VATRate() { }

        public string id { get; set; }

        public string name { get; set; }

        public string rate { get; set; }

        public DateTime created_at { get; set; }

        public DateTime updated_at { get; set; }
    }

    [Serializable()]
    [System.Xml.Serialization.XmlType("vat_rule")]
    public class VATRule : B2BWaveBaseObject
    {
        /// <summary>
        /// Creates the three nested objects up front, so the fields of a new rule's vat_class,
        /// vat_rate and vat_group can be set directly without null checks.
        /// </summary>
        public VATRule()
        {
            vat_class = new VATClass();
            vat_rate = new VATRate();
            vat_group = new VATGroup();
        }

        public string id { get; set; }

        public VATClass vat_class { get; set; }

        public VATRate vat_rate { get; set; }

        public VATGroup vat_group { get; set; }

        public string integration_ref { get; set; }
    }
    #endregion

    #region Order Payment Update
    /// <summary>
    /// Not a B2BWaveBaseObject: it carries its own order_id, goes under the JSON root "order" and
    /// is written as order_payment_update in XML.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlType("order_payment_update")]
    [B2BWaveJSONRoot("order")]
    public class OrderPaymentUpdate : IB2BWaveGenericResponseObject, IB2BWaveImportObject
    {
        public OrderPaymentUpdate()
        {
        }

        /// <summary>
        /// order_id is a long and paid_amount a decimal, so unlike Product's prices these are
        /// written as JSON numbers.
        /// </summary>
        public long? order_id { get; set; }

        public bool? is_paid { get; set; }

        public decimal? paid_amount { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public string payment_date
        {
            // Derived on every read from payment_date_xml: null when unset, otherwise only the
            // calendar date in yyyy-MM-dd form, with any time of day dropped. It is get-only and
            // XmlIgnore, so it appears only in JSON.
            get
            {
                if (!payment_date_xml.HasValue)
                    return null;
                return payment_date_xml.Value.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// The settable date lives here, and XmlElement names it payment_date, so XML and JSON both
        /// use that name while JSON gets only the date text.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Xml.Serialization.XmlElement("payment_date")]
        public DateTime? payment_date_xml { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        public B2BWaveGenericAPIResponse response { get; set; }

        /// <summary>
        /// response is ignored by JSON, and XML includes it only when it holds a non-empty Message.
        /// </summary>
        public bool ShouldSerializeresponse()
        {
            return response != null && !string.IsNullOrEmpty(response.Message);
        }

        [Newtonsoft.Json.JsonIgnore]
        public string external_id { get; set; }

        /// <summary>
        /// XML-only, and written only when non-empty.
        /// </summary>
        public bool ShouldSerializeexternal_id()
        {
            return !string.IsNullOrEmpty(external_id);
        }

        [Newtonsoft.Json.JsonIgnore]
        public string[] errors { get; set; }

        public bool ShouldSerializeerror()
        {
            return errors != null && errors.Length != 0;
        }
    }
    #endregion
}
