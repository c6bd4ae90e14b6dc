using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.Ekm.Objects
{
	/// <summary>
	/// Base of every record exchanged with the shop: the shop's id, and the fields that only
	/// Quaberia uses (external id, operation type, errors), which are never sent to the API.
	/// </summary>
	public abstract class BaseEkmObject
	{
		[JsonProperty("id")]
		public long? Id { get; set; }

		[JsonIgnore]
		public string ExternalId { get; set; }

		[JsonIgnore]
		[DefaultValue(RecordOperationTypeEnum.Upsert)]
		public RecordOperationTypeEnum RecordOperationType { get; set; }

		[JsonIgnore]
		[XmlArrayItem("Error")]
		public List<Error> Errors { get; set; }

		protected BaseEkmObject()
		{
			RecordOperationType = RecordOperationTypeEnum.Upsert;
			Errors = new List<Error>();
		}

		public bool ShouldSerializeId()
		{
			return Id.HasValue;
		}

		public bool ShouldSerializeErrors()
		{
			return Errors != null && Errors.Count > 0;
		}

		public virtual DateTime? GetModifiedDate()
		{
			return null;
		}

		public virtual DateTime? GetCreatedDate()
		{
			return null;
		}
	}
}
