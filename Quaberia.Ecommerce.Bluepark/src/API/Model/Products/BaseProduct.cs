/*
 * Fields shared by products and variants, mapped to Bluepark JSON names and also set up for XML
 * serialization. Nullable numbers and flags stay null until they are set, and each has a
 * ShouldSerialize method that Json.NET calls by name, so unset values are left out rather than
 * written as null. Nested objects and lists start as empty instances, so their guards test content
 * rather than null: a default Image, File or FileGroup with no data is omitted.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.Bluepark.API.Model.Products
{
    /// <summary>
    /// Inherits the shared import model base rather than the plain API base model.
    /// </summary>
    public class BaseProduct : Quaberia.Ecommerce.Bluepark.Model.BaseQuaberiaBlueparkImportModel
    {
        [JsonProperty("sku")]
        public string SKU { get; set; }

        [JsonProperty("bar_code")]
        public string Barcode { get; set; }

        [JsonProperty("part_number")]
        public string PartNumber { get; set; }

        [JsonProperty("active")]
        public bool? IsActive { get; set; }
        public bool ShouldSerializeIsActive() => IsActive != null;

        [JsonProperty("discontinued")]
        public bool? IsDiscontinued { get; set; }
        public bool ShouldSerializeIsDiscontinued() => IsDiscontinued != null;

        [JsonProperty("vat_rate")]
        public double? VATRate { get; set; }
        public bool ShouldSerializeVATRate() => VATRate != null;

        [JsonProperty("selling_price")]
        public double? SellingPrice { get; set; }
        public bool ShouldSerializeSellingPrice() => SellingPrice != null;

        [JsonProperty("list_price")]
        public double? ListPrice { get; set; }
        public bool ShouldSerializeListPrice() => ListPrice != null;

        [JsonProperty("cost_price")]
        public double? CostPrice { get; set; }
        public bool ShouldSerializeCostPrice() => CostPrice != null;

        [JsonProperty("weight")]
        public double? Weight { get; set; }
        public bool ShouldSerializeWeight() => Weight != null;

        [JsonProperty("commodity_code")]
        public string CommodityCode { get; set; }

        [JsonProperty("country_of_origin")]
        public string CountryOfOrigin { get; set; }

        /// <summary>
        /// Held as a string, not a number, so it has no ShouldSerialize guard.
        /// </summary>
        [JsonProperty("low_stock_threshold")]
        public string LowStockThreshold { get; set; }

        [JsonProperty("product_file")]
        public File ProductFile { get; set; } = new File();
        /// <summary>
        /// A file counts as set when it has a Value or a URL, or any Downloaded value; a Downloaded
        /// of 0 makes IsDownloaded false rather than null, so it still counts.
        /// </summary>
        public bool ShouldSerializeProductFile() => ProductFile != null && (!string.IsNullOrEmpty(ProductFile.Value) || !string.IsNullOrEmpty(ProductFile.URL) || ProductFile.IsDownloaded != null);

        [JsonProperty("file_group")]
        public FileGroup ProductFileGroup { get; set; } = new FileGroup();
        /// <summary>
        /// FileGroup is checked by the ID and Name it inherits.
        /// </summary>
        public bool ShouldSerializeProductFileGroup() => ProductFileGroup != null && (!string.IsNullOrEmpty(ProductFileGroup.ID) || !string.IsNullOrEmpty(ProductFileGroup.Name));

        [JsonProperty("warehouse_location")]
        public string Warehouse { get; set; }

        [JsonProperty("large_image")]
        public Image LargeImage { get; set; } = new Image();
        /// <summary>
        /// Image checks ignore Modified, so an image with only a time set is still omitted.
        /// </summary>
        public bool ShouldSerializeLargeImage() => LargeImage != null && (!string.IsNullOrEmpty(LargeImage.Value) || !string.IsNullOrEmpty(LargeImage.URL));

        [JsonProperty("main_image")]
        public Image MainImage { get; set; } = new Image();
        public bool ShouldSerializeMainImage() => MainImage != null && (!string.IsNullOrEmpty(MainImage.Value) || !string.IsNullOrEmpty(MainImage.URL));

        [JsonProperty("thumbnail_image")]
        public Image ThumbnailImage { get; set; } = new Image();
        public bool ShouldSerializeThumbnailImage() => ThumbnailImage != null && (!string.IsNullOrEmpty(ThumbnailImage.Value) || !string.IsNullOrEmpty(ThumbnailImage.URL));

        [JsonProperty("basket_image")]
        public Image BasketImage { get; set; } = new Image();
        public bool ShouldSerializeBasketImage() => BasketImage != null && (!string.IsNullOrEmpty(BasketImage.Value) || !string.IsNullOrEmpty(BasketImage.URL));

        /// <summary>
        /// In XML each list entry becomes an Image element; in JSON the list is named
        /// "additional_images".
        /// </summary>
        [JsonProperty("additional_images")]
        [XmlArrayItem("Image")]
        public List<AdditionalImages> Images { get; set; } = new List<AdditionalImages>();
        public bool ShouldSerializeAdditionalImages() => Images != null && Images.Count > 0;

        [JsonProperty("quantity_in_reserve")]
        public string QuantityInReserve { get; set; }
    }
}
