/*
 * Full product record as read from and written to the Bluepark product JSON, extending the shared
 * product fields with content, pricing, shipping, stock, SEO and custom data. It implements
 * IModified, so callers can treat its Modified time like that of other modified-aware models. As
 * in the base class, nullable values and nested objects or lists are written only when set: lists
 * must be non-empty, and reference objects need a non-empty ID or Name. Variants are BaseProduct
 * instances, so each variant carries the shared fields but none of these product-only ones.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.Ecommerce.Bluepark.API.Interfaces;
using Quaberia.Ecommerce.Bluepark.API.Model.Orders;

namespace Quaberia.Ecommerce.Bluepark.API.Model.Products
{
    public class Product : BaseProduct, IModified
    {
        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("url_text")]
        public string URLText { get; set; }

        [JsonProperty("brand")]
        public Brand Brand { get; set; } = new Brand();
        /// <summary>
        /// Brand starts as an empty instance, so a Brand with both ID and Name empty is left out
        /// even though it is not null.
        /// </summary>
        public bool ShouldSerializeBrand() => Brand != null && (!string.IsNullOrEmpty(Brand.ID) || !string.IsNullOrEmpty(Brand.Name));

        [JsonProperty("supplier")]
        public Supplier Supplier { get; set; } = new Supplier();
        /// <summary>
        /// Supplier uses the same test; IsDropShipper does not affect whether the supplier is
        /// written.
        /// </summary>
        public bool ShouldSerializeSupplier() => Supplier != null && (!string.IsNullOrEmpty(Supplier.ID) || !string.IsNullOrEmpty(Supplier.Name));

        [JsonProperty("featured_globally")]
        public bool? IsGlobal { get; set; }
        public bool ShouldSerializeIsGlobal() => IsGlobal != null;

        /// <summary>
        /// The release date is a nullable DateTime and is written only when set.
        /// </summary>
        [JsonProperty("release_date")]
        public DateTime? ReleaseDate { get; set; }
        public bool ShouldSerializeReleaseDate() => ReleaseDate != null;

        [JsonProperty("intangible")]
        public bool? IsIntangible { get; set; }
        public bool ShouldSerializeIsIntangible() => IsIntangible != null;

        [JsonProperty("optional_extra")]
        public bool? IsOptionalExtra { get; set; }
        public bool ShouldSerializeIsOptionalExtra() => IsOptionalExtra != null;

        [JsonProperty("gift_card")]
        public bool? IsGiftCard { get; set; }
        public bool ShouldSerializeIsGiftCard() => IsGiftCard != null;

        [JsonProperty("gift_voucher")]
        public bool? IsGiftVoucher { get; set; }
        public bool ShouldSerializeIsGiftVoucher() => IsGiftVoucher != null;

        [JsonProperty("bundle")]
        public bool? IsBundle { get; set; }
        public bool ShouldSerializeIsBundle() => IsBundle != null;

        [JsonProperty("short_description")]
        public string ShortDescription { get; set; }

        [JsonProperty("page_content")]
        public string PageContent { get; set; }

        [JsonProperty("additional_content")]
        public string AdditionalContent { get; set; }

        /// <summary>
        /// Tabs, categories, attributes, options, additions and channels all follow one rule: an
        /// empty list, which is the default, is not written.
        /// </summary>
        [JsonProperty("product_tabs")]
        public List<Tab> Tabs { get; set; } = new List<Tab>();
        public bool ShouldSerializeTabs() => Tabs != null && Tabs.Count > 0;

        [JsonProperty("youtube_video_id")]
        public string YouTubeID { get; set; }

        [JsonProperty("product_label")]
        public Label Label { get; set; } = new Label();
        /// <summary>
        /// Label follows the same ID-or-Name rule as Brand.
        /// </summary>
        public bool ShouldSerializeLabel() => Label != null && (!string.IsNullOrEmpty(Label.ID) || !string.IsNullOrEmpty(Label.Name));

        [JsonProperty("tax_code")]
        public string TaxCode { get; set; }

        [JsonProperty("pricing_code")]
        public string PricingCode { get; set; }

        /// <summary>
        /// Loyalty points are a long, which allows values beyond the int range.
        /// </summary>
        [JsonProperty("loyalty_points")]
        public long? LoyaltyPoints { get; set; }
        public bool ShouldSerializeLoyaltyPoints() => LoyaltyPoints != null;

        [JsonProperty("shipping_code")]
        public string ShippingCode { get; set; }

        [JsonProperty("shipping_surcharge")]
        public double? ShippingSurcharge { get; set; }
        public bool ShouldSerializeShippingSurcharge() => ShippingSurcharge != null;

        /// <summary>
        /// Free shipping is a double, not a flag, and is omitted when null.
        /// </summary>
        [JsonProperty("free_shipping")]
        public double? FreeShipping { get; set; }
        public bool ShouldSerializeFreeShipping() => FreeShipping != null;

        /// <summary>
        /// Stock quantity is a nullable int, while the per-order limits below are strings without
        /// guards.
        /// </summary>
        [JsonProperty("quantity_in_stock")]
        public int? QuantityInStock { get; set; }
        public bool ShouldSerializeQuantityInStock() => QuantityInStock != null;

        /// <summary>
        /// Minimum, maximum and sell-multiple quantities are strings, so no number parsing or range
        /// check happens here.
        /// </summary>
        [JsonProperty("minimum_per_order")]
        public string MinimumPerOrder { get; set; }

        [JsonProperty("maximum_per_order")]
        public string MaximumPerOrder { get; set; }

        [JsonProperty("sell_multiples_of")]
        public string QuantityPerSale { get; set; }

        [JsonProperty("categories")]
        public List<Category> Categories { get; set; } = new List<Category>();
        public bool ShouldSerializeCategories() => Categories != null && Categories.Count > 0;

        /// <summary>
        /// XML writes each related product as a RelatedProduct element; JSON uses
        /// "related_products".
        /// </summary>
        [JsonProperty("related_products")]
        [XmlArrayItem("RelatedProduct")]
        public List<Relation> RelatedProducts { get; set; } = new List<Relation>();
        public bool ShouldSerializeRelatedProducts() => RelatedProducts != null && RelatedProducts.Count > 0;

        [JsonProperty("attributes")]
        public List<Attribute> Attributes { get; set; } = new List<Attribute>();
        public bool ShouldSerializeAttributes() => Attributes != null && Attributes.Count > 0;

        [JsonProperty("options")]
        public List<Option> Options { get; set; } = new List<Option>();
        public bool ShouldSerializeOptions() => Options != null && Options.Count > 0;

        /// <summary>
        /// Each Variant is a BaseProduct, so variants carry the SKU, prices and images but none of
        /// the product-only fields here.
        /// </summary>
        [JsonProperty("variants")]
        public List<Variant> Variants { get; set; } = new List<Variant>();
        public bool ShouldSerializeVariants() => Variants != null && Variants.Count > 0;

        [JsonProperty("additions")]
        public List<Addition> Additions { get; set; } = new List<Addition>();
        public bool ShouldSerializeAdditions() => Additions != null && Additions.Count > 0;

        /// <summary>
        /// Import and export codes are plain strings with no guard.
        /// </summary>
        [JsonProperty("import_code")]
        public string ImportCode { get; set; }

        [JsonProperty("export_code")]
        public string ExportCode { get; set; }

        [JsonProperty("google_category")]
        public string GoogleCategory { get; set; }

        [JsonProperty("channels")]
        public List<Channel> Channels { get; set; } = new List<Channel>();
        public bool ShouldSerializeChannels() => Channels != null && Channels.Count > 0;

        /// <summary>
        /// Ten free-form custom data strings map one to one onto custom_data_1 through
        /// custom_data_10.
        /// </summary>
        [JsonProperty("custom_data_1")]
        public string CustomData1 { get; set; }

        [JsonProperty("custom_data_2")]
        public string CustomData2 { get; set; }

        [JsonProperty("custom_data_3")]
        public string CustomData3 { get; set; }

        [JsonProperty("custom_data_4")]
        public string CustomData4 { get; set; }

        [JsonProperty("custom_data_5")]
        public string CustomData5 { get; set; }

        [JsonProperty("custom_data_6")]
        public string CustomData6 { get; set; }

        [JsonProperty("custom_data_7")]
        public string CustomData7 { get; set; }

        [JsonProperty("custom_data_8")]
        public string CustomData8 { get; set; }

        [JsonProperty("custom_data_9")]
        public string CustomData9 { get; set; }

        [JsonProperty("custom_data_10")]
        public string CustomData10 { get; set; }

        /// <summary>
        /// The title bar, meta tags, head section and onload values are raw strings passed through
        /// as given.
        /// </summary>
        [JsonProperty("title_bar")]
        public string TitleBar { get; set; }

        [JsonProperty("meta_description")]
        public string MetaDescription { get; set; }

        [JsonProperty("meta_keywords")]
        public string MetaKeywords { get; set; }

        [JsonProperty("head_section")]
        public string HeadSection { get; set; }

        [JsonProperty("onload_values")]
        public string OnloadValues { get; set; }

        /// <summary>
        /// The meta data group uses the base model type directly and, like Brand, is written only
        /// when it has a non-empty ID or Name.
        /// </summary>
        [JsonProperty("meta_data_group")]
        public BaseBlueparkModel MetaDataGroup { get; set; } = new BaseBlueparkModel();
        public bool ShouldSerializeMetaDataGroup() => MetaDataGroup != null && (!string.IsNullOrEmpty(MetaDataGroup.ID) || !string.IsNullOrEmpty(MetaDataGroup.Name));

        /// <summary>
        /// Satisfies IModified; the guard below drops the time from JSON when it is null.
        /// </summary>
        [JsonProperty("modified")]
        public DateTime? Modified { get; set; }
        public bool ShouldSerializeModified() => Modified != null;
    }
}
