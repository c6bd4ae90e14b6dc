/*
 * Holds a category that can be both sent and received, paired with a CategoryResponse that
 * receives the upload result. The constructor fills CustomFields and Response, so neither starts
 * out null. The empty custom field list is still left out of output by its ShouldSerialize check.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Quaberia.SAAS.MyMobileWorkers.ApiClient.Interfaces;
using Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects.ResponseObjects;

namespace Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects
{
    public class Category: BaseMyMobileWorkersObject, IUploadObject<CategoryResponse>, IDownloadObject
    {
        public Category()
        {
            CustomFields = new List<CustomField>();
            Response = new CategoryResponse();
        }

        public string name { get; set; }
        public CategoryResponse Response { get; set; }
        public List<CustomField> CustomFields { get; set; }

        /// <summary>
        /// The JsonIgnore attribute keeps this computed flag from being written as a JSON member of
        /// its own.
        /// </summary>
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
