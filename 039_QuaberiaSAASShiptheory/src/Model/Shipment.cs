using System.Collections.Generic;

using Newtonsoft.Json;

namespace Quaberia.SAAS.Shiptheory.Model
{
	public class ListShipmentsResponse
	{
		[JsonProperty("shipments")]
		public List<Shipment> Shipments { get; set; }

		[JsonProperty("pagination")]
		public PaginationInfo Pagination { get; set; }
	}

	/// <summary>
	/// Name is never sent; it exists only for lookup of the package size ID before booking.
	/// </summary>
	public class Package
	{
		[JsonProperty("id")]
		public int? Id { get; set; }

		[JsonIgnore]
		public string Name { get; set; }

		[JsonProperty("weight")]
		public double? Weight { get; set; }
	}
}
