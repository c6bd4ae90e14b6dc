/*
 * Links a product sku to an inventory source with a quantity and status; unique_id is the sku
 * itself, and SourceItemList wraps several items under sourceItems.
 */
using RestSharp;
using System;
using System.Xml.Serialization;
using Quaberia.Ecommerce.MagentoV2.ApiClient;
using Quaberia.Ecommerce.MagentoV2.Interfaces;
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.MagentoV2.Objects
{
    [Serializable]
    public class SourceItem : BaseMagentoObject, IUniqueIdObject
    {
        public string sku { get; set; }
        public string source_code { get; set; }
        public double? quantity { get; set; }
        public int? status { get; set; }

        [JsonIgnore]
        public Product product { get; set; }

        /// <summary>
        /// XmlSerializer finds this by name and writes product only when it is set; JSON already
        /// skips product through JsonIgnore.
        /// </summary>
        public bool ShouldSerializeproduct()
        {
            return product != null;
        }


        [XmlIgnore]
        [JsonIgnore]
        public string unique_id
        {
            get { return sku; }
            set { sku = value; }
        }
    }

    [Serializable]
    public class SourceItemList
    {
        public System.Collections.Generic.List<SourceItem> sourceItems { get; set; }
    }
}
