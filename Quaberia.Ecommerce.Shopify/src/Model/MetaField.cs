/*
 * Models a metafield: a namespaced key/value entry attached to an owner, which is identified by
 * OwnerId and OwnerResource. The wrappers read it from the "metafield" JSON key or, as a list,
 * from the "metafields" key.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.Shopify.Model
{
    [Serializable]
    public class MetaField : BaseDateFilterableObject
    {
        [JsonProperty("admin_graphql_api_id")]
        [System.Xml.Serialization.XmlElement("admin-graphql-api-id")]
        public string AdminGraphqlApiId { get; set; }

        [JsonProperty("description")]
        [System.Xml.Serialization.XmlElement("description")]
        public string Description { get; set; }

        [JsonProperty("key")]
        [System.Xml.Serialization.XmlElement("key")]
        public string Key { get; set; }

        [JsonProperty("namespace")]
        [System.Xml.Serialization.XmlElement("namespace")]
        public string Namespace { get; set; }

        /// <summary>
        /// The owner's id and resource name together identify what the metafield belongs to. Either
        /// one alone is ambiguous.
        /// </summary>
        [JsonProperty("owner_id")]
        [System.Xml.Serialization.XmlElement("owner-id")]
        public long? OwnerId { get; set; }

        [JsonProperty("owner_resource")]
        [System.Xml.Serialization.XmlElement("owner-resource")]
        public string OwnerResource { get; set; }

        /// <summary>
        /// The value is always held as a string. Type says how to interpret it, so any conversion
        /// is left to callers.
        /// </summary>
        [JsonProperty("value")]
        [System.Xml.Serialization.XmlElement("value")]
        public string Value { get; set; }

        [JsonProperty("type")]
        [System.Xml.Serialization.XmlElement("type")]
        public string Type { get; set; }
    }

    public class MetaFieldResponse : BaseObjectResponse<MetaField>
    {
        [JsonProperty("metafield")]
        public MetaField MetaField { get; set; }

        /// <summary>
        /// Returns the metafield found under "metafield", or null when that key was absent.
        /// </summary>
        public override MetaField Value
        {
            get { return MetaField; }
        }
    }

    public class MetaFieldListResponse : BaseListResponse<MetaField>
    {
        [JsonProperty("metafields")]
        public List<MetaField> MetaFields { get; set; }

        /// <summary>
        /// Returns the list from "metafields" unchanged, or null when that key was missing.
        /// </summary>
        public override IEnumerable<MetaField> Values
        {
            get { return MetaFields; }
        }
    }
}
