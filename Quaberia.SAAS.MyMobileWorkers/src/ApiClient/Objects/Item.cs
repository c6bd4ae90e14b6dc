/*
 * Holds an item for upload and download, with an ItemResponse that receives the upload result. The
 * constructor builds a separate new Category for category and for category_id. Each of those
 * carries its own empty custom field list and its own CategoryResponse.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Quaberia.SAAS.MyMobileWorkers.ApiClient.Interfaces;
using Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects.ResponseObjects;

namespace Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects
{
    public class Item: BaseMyMobileWorkersObject, IUploadObject<ItemResponse>, IDownloadObject
    {
        public Item()
        {
            category = new Category();
            category_id = new Category();
            CustomFields = new List<CustomField>();
            Response = new ItemResponse();
        }

        public string name { get; set; }
        public Category category { get; set; }
        public Category category_id { get; set; }
        public string type { get; set; }
        public string notes { get; set; }
        public string price { get; set; }
        public string product_code { get; set; }
        public string status { get; set; }
        public string expected_quantity { get; set; }
        public string other { get; set; }
        public string actualy_quantity { get; set; }
        public ItemResponse Response { get; set; }
        public List<CustomField> CustomFields { get; set; }

        /// <summary>
        /// This check tests only for null. The default Category that the constructor creates is
        /// therefore still written unless a caller sets the property to null, and category_id below
        /// follows the same rule.
        /// </summary>
        public bool ShouldSerializecategory()
        {
            return category != null;
        }
        public bool ShouldSerializecategory_id()
        {
            return category_id != null;
        }

        [JsonIgnore]
        public bool ShouldSerializeResponse { get { return Response != null; } }

        public bool ShouldSerializeCustomFields()
        {
            return CustomFields != null && CustomFields.Count > 0;
        }

        [XmlIgnore]
        [JsonExtensionData]
        public IDictionary<string, JToken> Extras { get; set; }
    }
}
