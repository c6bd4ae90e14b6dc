/*
 * Serves as the common base of the API models, giving each an id and an OData etag from JSON plus
 * an ExternalId and an Errors list that the serializer ignores. Newtonsoft.Json finds the
 * ShouldSerialize methods by naming convention. GetFriendlyIdentifier builds a readable label from
 * the type name and an identifier, and subclasses may override it.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Quaberia.Core.Extensions;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Model
{
	public class BaseDynamics365Object
	{
        [JsonProperty("id")]
        public string Id { get; set; }
        [JsonIgnore]
        public string ExternalId { get; set; }
        [JsonProperty("@odata.etag")]
        public string ODataETag { get; set; }
        [JsonIgnore]
        public List<Error> Errors { get; set; }

        public BaseDynamics365Object()
		{
			Errors = new List<Error>();
		}

		/// <summary>
		/// Newtonsoft.Json calls this by name and leaves "id" out when it is null or empty, so a
		/// new record is sent without an empty id.
		/// </summary>
		public bool ShouldSerializeId()
		{
			return !string.IsNullOrEmpty(Id);
		}

		public bool ShouldSerializeExternalId()
		{
			return !string.IsNullOrEmpty(ExternalId);
		}

		public bool ShouldSerializeErrors()
		{
			return Errors != null && Errors.Count > 0;
		}

		/// <summary>
		/// MemberwiseClone copies field values only, so the copy shares the same Errors list and
		/// nested objects with the original.
		/// </summary>
		public object ShallowCopy()
		{
			return this.MemberwiseClone();
		}

		/// <summary>
		/// ExternalId wins over Id: with ExternalId "C1" the result is the friendly type name plus
		/// " with ExternalId 'C1'", with only Id "42" it is the name plus " with Id 42", and with
		/// neither it is the bare name.
		/// </summary>
		public virtual string GetFriendlyIdentifier()
		{
			string id = GetType().GetFriendlyName();

			if (!string.IsNullOrEmpty(ExternalId))
			{
				id += String.Format(" with ExternalId '{0}'", ExternalId);
			}
			else if (!string.IsNullOrEmpty(Id))
			{
				id += " with Id " + Id;
			}

			return id;
		}
	}
}
