/*
 * Models a product in the catalogue, and Section.Items reuses it for the line items of a
 * quotation. It therefore carries both catalogue fields and line flags such as kit, comment,
 * required and sort position. Almost every value is nullable, so under the client's null-ignoring
 * Serialize any unset field is left out of the JSON. Links to tax and account codes are
 * QuikflwReference values, and the extra prices for each price list are kept in Prices.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.SAAS.Quikflw;

namespace Quaberia.SAAS.Quikflw.Objects
{
    public class Product : QuikflwRecord
    {
        [JsonProperty("product_code")]
        public string ProductCode { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("detailed_description")]
        public string DetailedDescription { get; set; }

        [JsonProperty("category")]
        public string Category { get; set; }

        /// <summary>
        /// Nullable, so null means the key was absent or unset, as opposed to false.
        /// </summary>
        [JsonProperty("deleted")]
        public bool? Deleted { get; set; }

        [JsonProperty("information")]
        public Information Information { get; set; }

        [JsonProperty("unit")]
        public string Unit { get; set; }

        [JsonProperty("quantity")]
        public double? Quantity { get; set; }

        [JsonProperty("setup_cost")]
        public double? SetupCost { get; set; }

        [JsonProperty("vat")]
        public double? Vat { get; set; }

        [JsonProperty("markup")]
        public double? Markup { get; set; }

        [JsonProperty("discount")]
        public double? Discount { get; set; }

        /// <summary>
        /// This key is camelCase ("listPrice") while the keys around it are snake_case; when the
        /// record is written, the key is sent exactly as spelled here.
        /// </summary>
        [JsonProperty("listPrice")]
        public double? ListPrice { get; set; }

        [JsonProperty("price")]
        public double? Price { get; set; }

        [JsonProperty("list_cost")]
        public double? ListCost { get; set; }

        [JsonProperty("cost")]
        public double? Cost { get; set; }

        [JsonProperty("labour_name")]
        public string LabourName { get; set; }

        [JsonProperty("labour_hours")]
        public double? LabourHours { get; set; }

        /// <summary>
        /// Note the capital R in "labour_Rate"; this exact spelling is the key that is written.
        /// </summary>
        [JsonProperty("labour_Rate")]
        public double? LabourRate { get; set; }

        [JsonProperty("labour_cost_rate")]
        public double? LabourCostRate { get; set; }

        [JsonProperty("labour_price")]
        public double? LabourPrice { get; set; }

        [JsonProperty("labour_cost")]
        public double? LabourCost { get; set; }

        [JsonProperty("margin")]
        public double? Margin { get; set; }

        [JsonProperty("margin_price")]
        public double? MarginPrice { get; set; }

        [JsonProperty("total")]
        public double? Total { get; set; }

        [JsonProperty("image_url")]
        public string ImageUrl { get; set; }

        [JsonProperty("is_kit")]
        public bool? IsKit { get; set; }

        [JsonProperty("is_kit_item")]
        public bool? IsKitItem { get; set; }

        [JsonProperty("is_comment")]
        public bool? IsComment { get; set; }

        /// <summary>
        /// Kept as a plain string id, not as a QuikflwReference like the other links.
        /// </summary>
        [JsonProperty("parent_item_id")]
        public string ParentItemId { get; set; }

        [JsonProperty("hide_prices")]
        public bool? HidePrices { get; set; }

        [JsonProperty("can_delete")]
        public bool? CanDelete { get; set; }

        [JsonProperty("hide_on_pdf")]
        public bool? HideOnPdf { get; set; }

        [JsonProperty("is_required")]
        public bool? IsRequired { get; set; }

        [JsonProperty("sort_pos")]
        public int? SortPos { get; set; }

        [JsonProperty("allow_client_to_customize")]
        public bool? AllowClientToCustomize { get; set; }

        /// <summary>
        /// There are three tax-code links: sales, plain and purchases. Each is a reference of id
        /// and value, not a full TaxCode.
        /// </summary>
        [JsonProperty("sales_tax_code")]
        public QuikflwReference SalesTaxCode { get; set; }

        [JsonProperty("tax_code")]
        public QuikflwReference TaxCode { get; set; }

        [JsonProperty("purchases_tax_code")]
        public QuikflwReference PurchasesTaxCode { get; set; }

        [JsonProperty("purchases_account_code")]
        public QuikflwReference PurchasesAccountCode { get; set; }

        [JsonProperty("sales_account_code")]
        public QuikflwReference SalesAccountCode { get; set; }

        [JsonProperty("custom_fields")]
        public List<CustomField> CustomFields { get; set; }

        /// <summary>
        /// Read from "additional_prices". In XML each element is named Price, which matches the
        /// XmlRoot of ProductPrice.
        /// </summary>
        [JsonProperty("additional_prices")]
        [XmlArrayItem("Price")]
        public List<ProductPrice> Prices { get; set; }

        /// <summary>
        /// Unlike the other flags, this bool is not nullable, so Serialize always writes it, as
        /// false when it was never set.
        /// </summary>
        [JsonProperty("inactive")]
        public bool Inactive { get; set; }

    }
}
