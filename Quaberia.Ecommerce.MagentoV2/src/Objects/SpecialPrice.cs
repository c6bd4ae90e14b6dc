/*
 * Holds a special price for a sku and store over a from/to range, and SpecialPriceInfo wraps an
 * array of them under prices.
 */
using System;
using RestSharp;
using System.Xml.Serialization;
using Quaberia.Ecommerce.MagentoV2.ApiClient;
using Quaberia.Ecommerce.MagentoV2.Interfaces;
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.MagentoV2.Objects
{
    [Serializable]
    public class SpecialPrice : BaseMagentoObject, IUniqueIdObject
    {
        private string _unique_id;
        public double? price { get; set; }
        public int store_id { get; set; }
        public string sku { get; set; }
        public string price_from { get; set; }
        public string price_to { get; set; }

        [XmlIgnore]
        [JsonIgnore]
        public string unique_id
        {
            get
            {
                // The first read with no id set stores the sku for good. For example, reading with
                // sku "A" and then setting sku to "B" leaves unique_id at "A" until it is set to
                // null or empty.
                if (string.IsNullOrEmpty(_unique_id))
                {
                    _unique_id = sku;
                }
                return _unique_id;
            }
            set { _unique_id = value; }
        }
    }

    [Serializable]
    public class SpecialPriceInfo
    {
        public SpecialPrice[] prices { get; set; }
    }
}
