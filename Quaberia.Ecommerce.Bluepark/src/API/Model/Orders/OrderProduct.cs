/*
 * Maps one order line, with product identity, catalogue links, quantities, prices and add-on
 * lines, to and from JSON by Newtonsoft.Json attributes. As in Order, each nested object starts as
 * an empty instance with a ShouldSerialize check that writes it only when one of its checked
 * fields is set, nullable numbers and flags are dropped while null, and the addition lines are
 * dropped while empty. The File alias makes that name refer to the Products file model throughout.
 */
using Newtonsoft.Json;
using Quaberia.Ecommerce.Bluepark.API.Model.Products;
using File = Quaberia.Ecommerce.Bluepark.API.Model.Products.File;

namespace Quaberia.Ecommerce.Bluepark.API.Model.Orders
{
    public class OrderProduct : BaseBlueparkModel
    {
        [JsonProperty("sku")]
        public string SKU { get; set; }

        [JsonProperty("variant_id")]
        public string VariantID { get; set; }

        [JsonProperty("product_sku")]
        public string ProductSKU { get; set; }

        /// <summary>
        /// ProductID is a nullable number left out while unset, whereas SKU, VariantID and
        /// ProductSKU are strings without a check.
        /// </summary>
        [JsonProperty("product_id")]
        public long? ProductID { get; set; }
        public bool ShouldSerializeProductID() => ProductID.HasValue;

        [JsonProperty("bar_code")]
        public string Barcode { get; set; }

        [JsonProperty("part_number")]
        public string PartNumber { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("variant_title")]
        public string VariantTitle { get; set; }

        /// <summary>
        /// Qualified with Products to take the Products category type, and starts as an empty
        /// instance.
        /// </summary>
        [JsonProperty("category")]
        public Products.Category Category { get; set; } = new Products.Category();
        /// <summary>
        /// Written when ID, Title or Path is non-empty; a category holding only a Path is still
        /// sent.
        /// </summary>
        public bool ShouldSerializeCategory() => Category != null && (!string.IsNullOrEmpty(Category.ID) || !string.IsNullOrEmpty(Category.Title) || !string.IsNullOrEmpty(Category.Path));

        [JsonProperty("brand")]
        public Brand Brand { get; set; } = new Brand();
        /// <summary>
        /// Written when ID or Name is non-empty, so the default empty brand is left out.
        /// </summary>
        public bool ShouldSerializeBrand() => Brand != null && (!string.IsNullOrEmpty(Brand.ID) || !string.IsNullOrEmpty(Brand.Name));

        [JsonProperty("intangible")]
        public bool? IsIntangible { get; set; }
        public bool ShouldSerializeIsIntangible() => IsIntangible.HasValue;

        [JsonProperty("product_file")]
        public File ProductFile { get; set; } = new File();
        /// <summary>
        /// Written when Value or URL is non-empty or IsDownloaded has any value, so IsDownloaded
        /// set to false alone still writes product_file.
        /// </summary>
        public bool ShouldSerializeProductFile() => ProductFile != null && (!string.IsNullOrEmpty(ProductFile.Value) || !string.IsNullOrEmpty(ProductFile.URL) || ProductFile.IsDownloaded.HasValue);

        [JsonProperty("file_group")]
        public FileGroup ProductFileGroup { get; set; } = new FileGroup();
        /// <summary>
        /// Written when the file group's ID or Name is non-empty.
        /// </summary>
        public bool ShouldSerializeProductFileGroup() => ProductFileGroup != null && (!string.IsNullOrEmpty(ProductFileGroup.ID) || !string.IsNullOrEmpty(ProductFileGroup.Name));

        [JsonProperty("bundle")]
        public bool? IsBundled { get; set; }
        /// <summary>
        /// IsBundled maps to the bundle key, while the Bundle object below maps to bundled; the two
        /// are written independently.
        /// </summary>
        public bool ShouldSerializeIsBundled() => IsBundled.HasValue;

        [JsonProperty("bundled")]
        public Bundle Bundle { get; set; } = new Bundle();
        /// <summary>
        /// Written only when ParentID or ParentSKU is non-empty, so an empty Bundle placeholder
        /// never appears.
        /// </summary>
        public bool ShouldSerializeBundle() => Bundle != null && (!string.IsNullOrEmpty(Bundle.ParentID) || !string.IsNullOrEmpty(Bundle.ParentSKU));

        [JsonProperty("gift_voucher")]
        public bool? IsGiftVoucher { get; set; }
        public bool ShouldSerializeIsGiftVoucher() => IsGiftVoucher.HasValue;

        [JsonProperty("weight")]
        public double? Weight { get; set; }
        public bool ShouldSerializeWeight() => Weight.HasValue;

        [JsonProperty("commodity_code")]
        public string CommodityCode { get; set; }

        [JsonProperty("country_of_origin")]
        public string CountryOfOrigin { get; set; }

        /// <summary>
        /// Quantity is a nullable int dropped while unset, whereas the picked, shipped and refunded
        /// quantities below are strings with no such check.
        /// </summary>
        [JsonProperty("quantity")]
        public int? Quantity { get; set; }
        public bool ShouldSerializeQuantity() => Quantity.HasValue;

        [JsonProperty("quantity_picked")]
        public string QuantityPicked { get; set; }

        [JsonProperty("quantity_shipped")]
        public string QuantityShipped { get; set; }

        [JsonProperty("quantity_refunded")]
        public string QuantityRefunded { get; set; }

        [JsonProperty("warehouse_location")]
        public string Warehouse { get; set; }

        [JsonProperty("frequency")]
        public string Frequency { get; set; }

        [JsonProperty("instalments")]
        public string Instalments { get; set; }

        [JsonProperty("vat_rate")]
        public double? VATRate { get; set; }
        public bool ShouldSerializeVATRate() => VATRate.HasValue;

        /// <summary>
        /// Unit prices and line subtotals are each stored and written as set; nothing here
        /// multiplies UnitPrice by Quantity, so a line of quantity 2 carries whatever Subtotal the
        /// caller assigns.
        /// </summary>
        [JsonProperty("price_full_exc_vat")]
        public double? UnitPrice { get; set; }
        public bool ShouldSerializeUnitPrice() => UnitPrice.HasValue;

        [JsonProperty("price_full_inc_vat")]
        public double? UnitPriceIncludingVAT { get; set; }
        public bool ShouldSerializeUnitPriceIncludingVAT() => UnitPriceIncludingVAT.HasValue;

        [JsonProperty("price_full_vat")]
        public double? UnitPriceVAT { get; set; }
        public bool ShouldSerializeUnitPriceVAT() => UnitPriceVAT.HasValue;

        [JsonProperty("subtotal_exc_vat")]
        public double? Subtotal { get; set; }
        public bool ShouldSerializeSubtotal() => Subtotal.HasValue;

        [JsonProperty("subtotal_inc_vat")]
        public double? SubtotalIncludingVAT { get; set; }
        public bool ShouldSerializeSubtotalIncludingVAT() => SubtotalIncludingVAT.HasValue;

        [JsonProperty("subtotal_vat")]
        public double? SubtotalVAT { get; set; }
        public bool ShouldSerializeSubtotalVAT() => SubtotalVAT.HasValue;

        [JsonProperty("addition_lines")]
        public System.Collections.Generic.List<OrderProductAddition> AdditionLines { get; set; } = new System.Collections.Generic.List<OrderProductAddition>();
        /// <summary>
        /// Starts empty and is written only with at least one entry, so an empty or null list
        /// leaves addition_lines out.
        /// </summary>
        public bool ShouldSerializeAdditionLines() => AdditionLines != null && AdditionLines.Count > 0;
    }
}
