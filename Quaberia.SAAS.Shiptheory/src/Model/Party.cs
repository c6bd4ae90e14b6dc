/*
 * Address and contact details for a shipment's sender or recipient, mapped to snake-case JSON
 * keys. The country is handled differently from the other fields. CountryConverter reads it from
 * the "code" value of a nested object and passes that through CountryCodeHelper.Iso3toIso2. When
 * writing, it emits the stored string as a flat value.
 */
using System;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using Quaberia.SAAS.Shiptheory.Helpers;

namespace Quaberia.SAAS.Shiptheory.Model
{
	public class Party
	{
		[JsonProperty("company")]
		public string Company { get; set; }

		[JsonProperty("firstname")]
		public string Firstname { get; set; }

		[JsonProperty("lastname")]
		public string Lastname { get; set; }

		[JsonProperty("address_line_1")]
		public string AddressLine1 { get; set; }

		[JsonProperty("address_line_2")]
		public string AddressLine2 { get; set; }

		[JsonProperty("address_line_3")]
		public string AddressLine3 { get; set; }

		[JsonProperty("city")]
		public string City { get; set; }

		[JsonProperty("county")]
		public string County { get; set; }

		[JsonProperty("country")]
		[JsonConverter(typeof(CountryConverter))]
		public string Country { get; set; }

		[JsonProperty("postcode")]
		public string Postcode { get; set; }

		[JsonProperty("telephone")]
		public string Telephone { get; set; }

		[JsonProperty("mobile")]
		public string Mobile { get; set; }

		[JsonProperty("email")]
		public string Email { get; set; }

		[JsonProperty("tax_number")]
		public string TaxNumber { get; set; }
	}

	public class CountryConverter : JsonConverter
	{
		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			// The stored string is written as is, so an outgoing country is a plain value while an
			// incoming one must be an object.
			writer.WriteValue(value.ToString());
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			// JObject.Load requires an object token such as {"code": ...}; a country sent as a
			// bare string would not load here.
			JObject jObject = JObject.Load(reader);
			return CountryCodeHelper.Iso3toIso2((string)jObject["code"]);
		}

		public override bool CanRead => true;

		public override bool CanConvert(Type objectType)
		{
			// Applies only to string targets, which matches the Country property.
			return objectType == typeof(string);
		}
	}
}
