/*
 * JSON shape that pairs a nullable numeric service id with its service name.
 */
namespace Quaberia.SAAS.Shiptheory.Model
{
	using Newtonsoft.Json;

	public class CourierService
	{
		[JsonProperty("id")]
		public int? Id { get; set; }

		[JsonProperty("serviceName")]
		public string ServiceName { get; set; }
	}
}
