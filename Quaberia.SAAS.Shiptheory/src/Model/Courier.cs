/*
 * Courier as nested in a shipment, holding only the name read from "couriername".
 */
namespace Quaberia.SAAS.Shiptheory.Model
{
	using Newtonsoft.Json;

	public class Courier
	{
		[JsonProperty("couriername")]
		public string CourierName { get; set; }
	}
}
