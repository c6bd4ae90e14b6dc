/*
 * Models a CRM record that is read from JSON and written to XML. Properties and associations pass
 * through custom JSON converters. ExternalId, Key and Errors are ignored by JSON, and ExternalId
 * and Errors are written to XML only when they hold something. LookupProperty is a plain
 * name-value pair nested under a property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Quaberia.CRM.HubSpot.Model.JsonConverters;

namespace Quaberia.CRM.HubSpot.Model
{
	public class LookupProperty
	{
		[XmlAttribute]
		public string Name { get; set; }
		[XmlAttribute]
		public string Value { get; set; }

		/// <summary>
		/// Renders as Name = 'Value', for example stage = 'won'.
		/// </summary>
		public override string ToString() => $"{Name} = '{Value}'";
	}
	
	public class HubSpotObject
	{
		/// <summary>
		/// Hubspot ID
		/// </summary>
		[JsonProperty("id")]
		public Int64? Id { get; set; }

		[JsonIgnore]
		public String ExternalId { get; set; }

		/// <summary>
		/// XmlSerializer honours this ShouldSerialize pattern, so the ExternalId element is left
		/// out when the value is null or empty.
		/// </summary>
		public bool ShouldSerializeExternalId() => !String.IsNullOrEmpty(ExternalId);

		[JsonIgnore]
		public String Key { get; set; }

		[JsonProperty("properties")]
		[JsonConverter(typeof(PropertyListConverter))]
		public List<Property> Properties { get; set; }

		[JsonProperty("associations")]
		[JsonConverter(typeof(AssociationListConverter))]
		[XmlElement("Associations")]
		public List<Association> Associations { get; set; }

		[JsonProperty("createdAt")]
		public DateTime? CreatedAt { get; set; }

		[JsonProperty("updatedAt")]
		public DateTime? UpdatedAt { get; set; }

		[JsonProperty("archived")]
		public Boolean? Archived { get; set; }

		[JsonProperty("archivedAt")]
		public DateTime? ArchivedAt { get; set; }

		/// <summary>
		/// The trace id of the batch input this record was created from.
		/// </summary>
		[JsonProperty("objectWriteTraceId")]
		[XmlIgnore]
		public String ObjectWriteTraceId { get; set; }

		[XmlArrayItem("Error")]
		[JsonIgnore]
		public List<Error> Errors { get; set; }

		/// <summary>
		/// Errors is left out of the XML when it is null or has no entries.
		/// </summary>
		public bool ShouldSerializeErrors() => Errors != null && Errors.Count > 0;


        /// <summary>
        /// True only when one property matches both name and value with ordinal, case-sensitive
        /// equality. A null Properties list yields false rather than throwing, because null == true
        /// is false.
        /// </summary>
        public Boolean IsMatch(String propertyName, String value) =>
	        Properties?.Any(p => p.Name == propertyName && p.Value == value) == true;
	}

	public class Error
	{
		public String Name { get; set; }
		public String Description { get; set; }
	}
}
