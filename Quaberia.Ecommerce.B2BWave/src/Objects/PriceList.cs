/*
 * A price list definition together with its product prices. external_id, errors and ProductPrices
 * are JsonIgnore, so they appear only in XML. The class carries a B2BWaveJSONRoot attribute with
 * the name pricelist.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Xml.Serialization;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.B2BWave.Interfaces;
using Quaberia.Ecommerce.B2BWave.APIClient;

namespace Quaberia.Ecommerce.B2BWave.Objects
{
    [XmlType("price_list")]
    [B2BWaveJSONRoot("pricelist")]
    public class PriceList : B2BWaveBaseObject, IB2BWaveImportObject
    {
        [JsonIgnore()]
        public string external_id { get; set; }

        [JsonIgnore()]
        [XmlArray(ElementName = "errors")]
        [XmlArrayItem(ElementName = "error")]
        public string[] errors { get; set; }

        #region Listed Properties        
        public string id { get; set; }
        public string name { get; set; }
        public string short_name { get; set; }
        
        public bool? for_guests { get; set; }
        public bool? cannot_delete { get; set; }
        public DateTime? created_at { get; set; }
        public DateTime? updated_at { get; set; }

        public int? sort { get; set; }
        public bool? is_default { get; set; }
        public string discount_percentage { get; set; }
        public object pricelist_id { get; set; }

        /// <summary>
        /// Starts as an empty list so prices can be added without a null check; in XML it becomes
        /// product_prices wrapping one product_price element per entry.
        /// </summary>
        [JsonIgnore()]
        [XmlArray("product_prices")]
        [XmlArrayItem("product_price")]
        public List<ProductPrice> ProductPrices { get; set; } = new List<ProductPrice>();

        #endregion
    }
}
