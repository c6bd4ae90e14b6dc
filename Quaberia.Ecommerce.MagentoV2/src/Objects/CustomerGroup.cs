/*
 * Describes a customer group with camel-case fields and inherits the custom entry list; unique_id
 * is an unserialized string view of id, converted through the nullable-int extension methods in
 * both directions.
 */
using System;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Quaberia.Ecommerce.MagentoV2.Extensions;
using Quaberia.Ecommerce.MagentoV2.Interfaces;
namespace Quaberia.Ecommerce.MagentoV2.Objects
{
    [Serializable]
    public class CustomerGroup : CustomObject, IUniqueIdObject
    {
        public int? id { get; set; }
        public string code { get; set; }
        public int? taxClassId { get; set; }
        public string taxClassName { get; set; }

        [XmlIgnore]
        [JsonIgnore]
        public string unique_id
        {
            get { return id.GetNullableIntAsString(); }
            set { id = value.GetStringAsNullableInt(); }
        }
    }
}
