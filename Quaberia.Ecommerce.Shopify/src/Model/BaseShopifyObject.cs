/*
 * Base class for model records: it carries the numeric id that derived records share, plus
 * client-side bookkeeping (an external id, a success flag and an error list) that is never written
 * as JSON. Its ShouldSerialize methods keep empty values out of the serialized output.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.Shopify.Model
{
    [Serializable]
    public class BaseShopifyObject
    {
		[JsonIgnore]
		[XmlElement("external_id")]
		public string ExternalId { get; set; }

        [JsonProperty("id")]
        [XmlElement("id")]
        public long? Id { get; set; }

		[JsonIgnore]
		[XmlIgnore]
		public bool Success { get; set; }

	    [JsonIgnore]
		[XmlArray("errors")]
		[XmlArrayItem("error")]
		public List<string> Errors { get; set; }

        public BaseShopifyObject()
        {
            Errors = new List<string>();
        }
        
        /// <summary>
        /// XmlSerializer and Json.NET both call ShouldSerialize methods by property name.
        /// ExternalId is already JsonIgnore, so this only drops an empty external-id element from
        /// XML.
        /// </summary>
        public bool ShouldSerializeExternalId()
		{
			return !String.IsNullOrEmpty(ExternalId);
		}

        public bool ShouldSerializeId()
        {
            return Id.HasValue;
        }

        public bool ShouldSerializeErrors()
        {
            return Errors != null && Errors.Count > 0;
        }

        internal string GetTruthType()
        {
            return GetType().Name.Replace(".Model.", ".Objects.");
        }
    }
}
