/*
 * Models one section of a quotation: its display and customisation flags, its section totals and
 * its list of line items, each one a Product. The values are non-nullable, so absent keys leave 0
 * or false and are always written back.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.SAAS.Quikflw;

namespace  Quaberia.SAAS.Quikflw.Objects
{
    public class Section : QuikflwRecord
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("note")]
        public string Note { get; set; }

        /// <summary>
        /// This flag is only stored here; no totals are worked out in this class.
        /// </summary>
        [JsonProperty("include_in_total")]
        public bool IncludeInTotal { get; set; }

        [JsonProperty("hide_from_client")]
        public bool HideFromClient { get; set; }

        [JsonProperty("is_required")]
        public bool IsRequired { get; set; }

        [JsonProperty("allow_client_to_customize")]
        public bool AllowClientToCustomize { get; set; }

        [JsonProperty("sort_pos")]
        public int SortPos { get; set; }

        [JsonProperty("currency_symbol")]
        public string CurrencySymbol { get; set; }

        [JsonProperty("discount")]
        public double Discount { get; set; }

        [JsonProperty("margin")]
        public double Margin { get; set; }

        [JsonProperty("total_labour")]
        public double TotalLabour { get; set; }

        [JsonProperty("total_labour_cost")]
        public double TotalLabourCost { get; set; }

        [JsonProperty("total_labour_hours")]
        public double TotalLabourHours { get; set; }

        [JsonProperty("total_vat")]
        public double TotalVat { get; set; }

        [JsonProperty("total_discount")]
        public double TotalDiscount { get; set; }

        [JsonProperty("total_margin")]
        public double TotalMargin { get; set; }

        [JsonProperty("total_cost")]
        public double TotalCost { get; set; }

        [JsonProperty("total_net")]
        public double TotalNet { get; set; }

        [JsonProperty("total_price")]
        public double TotalPrice { get; set; }

        /// <summary>
        /// Read from "items"; in XML each element is named Item, not Product.
        /// </summary>
        [JsonProperty("items")]
        [XmlArrayItem("Item")]
        public List<Product> Items { get; set; }

    }

 }
