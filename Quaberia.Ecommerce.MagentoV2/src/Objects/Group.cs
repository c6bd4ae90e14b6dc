/*
 * Describes a customer group in snake_case form, carrying the "group" JSON root name; unique_id is
 * a view over id, converted by the nullable-int extension methods and excluded from both XML and
 * JSON.
 */
using System;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Quaberia.Ecommerce.MagentoV2.ApiClient;
using Quaberia.Ecommerce.MagentoV2.Extensions;
using Quaberia.Ecommerce.MagentoV2.Interfaces;
namespace Quaberia.Ecommerce.MagentoV2.Objects
{
    [Serializable]
    [JsonRoot("group")]
    public class Group : BaseMagentoObject, IUniqueIdObject
    {
        public int? id { get; set; }
        public string code { get; set; }
        public int? tax_class_id { get; set; }
        public string tax_class_name { get; set; }

        [XmlIgnore]
        [JsonIgnore]
        public string unique_id
        {
            get { return id.GetNullableIntAsString(); }
            set { id = value.GetStringAsNullableInt(); }
        }
    }
}
