/*
 * Reply to a shipment booking, with a nullable success flag, an error message and the carrier's
 * result holding status, tracking and carrier.
 */
namespace Quaberia.SAAS.Shiptheory.Model
{
	using Newtonsoft.Json;

	public class BookShipmentResponse
	{
		/// <summary>
		/// ImportShipments accepts only a true value here, so a null counts as a failed booking.
		/// </summary>
		[JsonProperty("success")]
		public bool? Success { get; set; }

		[JsonProperty("carrier_result")]
		public CarrierResult CarrierResult { get; set; }

		[JsonProperty("message")]
		public string Message { get; set; }
	}

	public class CarrierResult
	{
		[JsonProperty("status")]
		public string Status { get; set; }

		[JsonProperty("tracking")]
		public string Tracking { get; set; }

		[JsonProperty("carrier")]
		public string Carrier { get; set; }

		[JsonProperty("no_tracking")]
		public string NoTracking { get; set; }
	}
}
