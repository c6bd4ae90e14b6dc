/*
 * Shared base for Bluepark API records, mapping the id, href, help and name JSON fields to string
 * properties.
 */
using Newtonsoft.Json;
using Quaberia.Ecommerce.Bluepark.API.Interfaces;

namespace Quaberia.Ecommerce.Bluepark.API.Model
{
	public class BaseBlueparkModel : IBlueparkModel
	{
		[JsonProperty("id")]
		public string ID { get; set; }

		[JsonProperty("href")]
		public string URL { get; set; }

		[JsonProperty("help")]
		public string HelpURL { get; set; }

		[JsonProperty("name")]
		public string Name { get; set; }
	}
}
