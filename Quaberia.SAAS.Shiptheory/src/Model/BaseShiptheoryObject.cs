using System.Collections.Generic;
using System.Xml.Serialization;

using Newtonsoft.Json;

using Quaberia.Core.Extensions;

namespace Quaberia.SAAS.Shiptheory.Model
{
	/// <summary>
	/// Base of the records the tasks read and write as XML: the key the platform knows a record by,
	/// the id of the source record it came from, and the errors met while processing it. None of
	/// these is sent to the platform.
	/// </summary>
	public abstract class BaseShiptheoryObject
	{
		[XmlIgnore]
		[JsonIgnore]
		public abstract string InternalId { get; }

		[JsonIgnore]
		public string ExternalId { get; set; }

		[XmlArrayItem("Error")]
		[JsonIgnore]
		public List<Error> Errors { get; set; } = new List<Error>();

		public bool ShouldSerializeExternalId() => !string.IsNullOrEmpty(ExternalId);

		public bool ShouldSerializeErrors() => Errors != null && Errors.Count > 0;

		/// <summary>
		/// Names the record for the log by its ExternalId, else by its key, else by its type alone.
		/// </summary>
		public virtual string GetFriendlyIdentifier()
		{
			if (!string.IsNullOrEmpty(ExternalId))
			{
				return $"{GetType().GetFriendlyName()} with ExternalId {ExternalId}";
			}

			if (!string.IsNullOrEmpty(InternalId))
			{
				return $"{GetType().GetFriendlyName()} {InternalId}";
			}

			return GetType().GetFriendlyName();
		}
	}
}
