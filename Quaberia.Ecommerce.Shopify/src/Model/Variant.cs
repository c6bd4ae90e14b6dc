/*
 * Variant model with paired JSON and XML mappings, plus VariantOptions, PresentmentPrice and the
 * single and list response wrappers. Most fields use snake_case JSON names and hyphenated XML
 * names. InventoryItem, InventoryLevels and MetaFields are marked JsonIgnore, so only the XML form
 * carries them. Numeric and boolean fields are nullable, so absent values stay null.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.Shopify.Model
{
    #region snippet_Variant

    [Serializable]
    [XmlType("variant")]
    public class Variant : BaseDateFilterableObject
    {
        [JsonProperty("available")]
        [XmlElement("available")]
        public int? Available { get; set; }

        [JsonProperty("barcode")]
        [XmlElement("barcode")]
        public string Barcode { get; set; }

        [JsonProperty("compare_at_price")]
        [XmlElement("compare-at-price")]
        public decimal? CompareAtPrice { get; set; }

        [JsonProperty("fulfillment_service")]
        [XmlElement("fulfillment-service")]
        public string FulfillmentService { get; set; }

        /// <summary>
        /// Grams and Weight are separate nullable decimals, and nothing here converts between them
        /// or applies WeightUnit.
        /// </summary>
        [JsonProperty("grams")]
        [XmlElement("grams")]
        public decimal? Grams { get; set; }

        [JsonProperty("image_id")]
        [XmlElement("image-id")]
        public long? ImageId { get; set; }

        [JsonProperty("inventory_item_id")]
        [XmlElement("inventory-item-id")]
        public long? InventoryItemId { get; set; }

        /// <summary>
        /// JSON carries only InventoryItemId, and the full inventory item object exists only in
        /// XML.
        /// </summary>
        [JsonIgnore]
        [XmlElement("inventory-item")]
        public InventoryItem InventoryItem { get; set; }

        /// <summary>
        /// Both the wrapper and each item element are named inventory_levels, with underscores,
        /// unlike the hyphenated names used elsewhere.
        /// </summary>
        [JsonIgnore]
        [XmlArray("inventory_levels")]
        [XmlArrayItem("inventory_levels", Type=typeof(InventoryLevel))]
        public List<InventoryLevel> InventoryLevels { get; set; }

        [JsonProperty("inventory_management")]
        [XmlElement("inventory-management")]
        public string InventoryManagement { get; set; }

        [JsonProperty("inventory_policy")]
        [XmlElement("inventory-policy")]
        public string InventoryPolicy { get; set; }

        [JsonProperty("inventory_quantity")]
        [XmlElement("inventory-quantity")]
        public int? InventoryQuantity { get; set; }

        /// <summary>
        /// Three fixed option value slots, named the same in JSON and XML.
        /// </summary>
        [JsonProperty("option1")]
        [XmlElement("option1")]
        public string Option1 { get; set; }

        [JsonProperty("option2")]
        [XmlElement("option2")]
        public string Option2 { get; set; }

        [JsonProperty("option3")]
        [XmlElement("option3")]
        public string Option3 { get; set; }

        /// <summary>
        /// Each presentment price holds Money objects for the price and the compare-at price,
        /// written as presentment-price items.
        /// </summary>
        [JsonProperty("presentment_prices")]
        [XmlArray("presentment-prices")]
        [XmlArrayItem("presentment-price", Type=typeof(PresentmentPrice))]
        public PresentmentPrice[] PresentmentPrices { get; set; }

        [JsonProperty("position")]
        [XmlElement("position")]
        public int? Position { get; set; }

        /// <summary>
        /// Price and CompareAtPrice are nullable decimals, so a price of 19.99 keeps its exact
        /// decimal digits rather than a binary floating-point value.
        /// </summary>
        [JsonProperty("price")]
        [XmlElement("price")]
        public decimal? Price { get; set; }

        [JsonProperty("product_id")]
        [XmlElement("product-id")]
        public long? ProductId { get; set; }

        [JsonProperty("sku")]
        [XmlElement("sku")]
        public string Sku { get; set; }

        [JsonProperty("taxable")]
        [XmlElement("taxable")]
        public bool? Taxable { get; set; }

        /// <summary>
        /// The XML name tax_code keeps an underscore, so XML readers must use that exact name.
        /// </summary>
        [JsonProperty("tax_code")]
        [XmlElement("tax_code")]
        public string TaxCode { get; set; }

        [JsonProperty("title")]
        [XmlElement("title")]
        public string Title { get; set; }

        [JsonProperty("weight")]
        [XmlElement("weight")]
        public decimal? Weight { get; set; }

        [JsonProperty("weight_unit")]
        [XmlElement("weight-unit")]
        public string WeightUnit { get; set; }

        [JsonIgnore]
        [XmlArray("metafields")]
        [XmlArrayItem("metafield", Type=typeof(MetaField))]
        public List<MetaField> MetaFields { get; set; }
    }
    #endregion

    /// <summary>
    /// Carries only the three option values, with the same JSON and XML names as on Variant.
    /// </summary>
    [Serializable]
    public class VariantOptions
    {
        [JsonProperty("option1")]
        [XmlElement("option1")]
        public string Option1 { get; set; }

        [JsonProperty("option2")]
        [XmlElement("option2")]
        public string Option2 { get; set; }

        [JsonProperty("option3")]
        [XmlElement("option3")]
        public string Option3 { get; set; }
    }

    [Serializable]
    public class PresentmentPrice
    {
        [JsonProperty("price")]
        [XmlElement("price")]
        public Money Price { get; set; }

        [JsonProperty("compare_at_price")]
        [XmlElement("compare-at-price")]
        public Money CompareAtPrice { get; set; }
    }

    #region snippet_VariantResponse
    public class VariantResponse : BaseObjectResponse<Variant>
    {
        [JsonProperty("variant")]
        public Variant Variant { get; set; }
        /// <summary>
        /// Returns the same object as Variant, read from the variant key.
        /// </summary>
        public override Variant Value { get { return Variant; } }
    }
    #endregion

    #region snippet_VariantListResponse
    public class VariantListResponse : BaseListResponse<Variant>
    {
        [JsonProperty("variants")]
        public List<Variant> Variants { get; set; }
        /// <summary>
        /// Exposes the Variants list itself, which is null when the reply had no variants key.
        /// </summary>
        public override IEnumerable<Variant> Values { get { return Variants; } }
    }
    #endregion

}
