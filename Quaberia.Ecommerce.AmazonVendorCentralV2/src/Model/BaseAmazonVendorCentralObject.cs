using Newtonsoft.Json;
using System.Collections.Generic;
using Quaberia.Core.Extensions;
using Quaberia.Ecommerce.AmazonSpApi.Model;

namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Model
{
	public abstract class BaseAmazonVendorCentralObject
	{
		// The 'ExternalId' is populated when a record fails to import through Quaberia
		[JsonIgnore]
		public string ExternalId { get; set; }

		// Store the 'Errors' that we get back from the response, so we can log them properly if/when we recognise them
		[JsonIgnore]
		public List<Error> Errors { get; set; }

		/// <summary>
		/// Errors starts empty so callers can add to it without a null check.
		/// </summary>
		public BaseAmazonVendorCentralObject()
		{
			Errors = new List<Error>();
		}

		/// <summary>
		/// Json.NET calls these ShouldSerialize methods by name, though JsonIgnore already excludes
		/// both properties.
		/// </summary>
		public bool ShouldSerializeExternalId()
		{
			return !string.IsNullOrEmpty( ExternalId );
		}

		public bool ShouldSerializeErrors()
		{
			return Errors != null && Errors.Count > 0;
		}

		/// <summary>
		/// Includes the ExternalId only when it is set, otherwise just the type name.
		/// </summary>
		public virtual string GetFriendlyIdentifier()
		{
			if ( string.IsNullOrEmpty( ExternalId ) == false )
				return $"{GetType().GetFriendlyName()} with ExternalId {ExternalId}";
			else
				return $"{GetType().GetFriendlyName()}";
		}
	}
}
