/*
 * Shared base for the API records: a nullable id and timestamps, an optional external id and an
 * error list. The ShouldSerialize methods follow the Json.NET and XmlSerializer naming convention,
 * so external_id is left out when null or empty, and errors when null or empty.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.Ecommerce.WooCommerce.Extensions;

namespace Quaberia.Ecommerce.WooCommerce.ApiClient.Objects
{
	public abstract class BaseObject
	{
		public int? id { get; set; }

		public string external_id { get; set; }

		public DateTime? created_at { get; set; }

		public DateTime? updated_at { get; set; }

		/// <summary>
		/// Json.NET skips this list, but XmlSerializer still writes it, each item as an "error"
		/// element.
		/// </summary>
		[XmlArrayItem("error")]
		[Newtonsoft.Json.JsonIgnore]
		public List<Error> errors { get; set; }

		public BaseObject()
		{
			this.errors = new List<Error>();
		}

		public bool ShouldSerializeexternal_id()
		{
			return !string.IsNullOrEmpty(this.external_id);
		}

		public bool ShouldSerializeerrors()
		{
			return !this.errors.IsNullOrEmpty();
		}
	}

	public class Error
	{
		public string name { get; set; }

		public string description { get; set; }

		public Error()
		{

		}
	}
}
