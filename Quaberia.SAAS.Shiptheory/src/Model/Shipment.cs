/*
 * Shipment model used both to list shipments and to book them. Shipment nests a ShipmentDetail,
 * sender and recipient parties, products and packages, and ListShipmentsResponse wraps one page of
 * shipments with its pagination. Several JsonIgnore'd names exist only so that ImportShipments can
 * resolve them to ids before booking. Carrier and service names become DeliveryServiceId, the
 * enhancement name becomes EnhancementId, and a package name becomes the package Id.
 */
using System;
using System.Collections.Generic;

using Newtonsoft.Json;

namespace Quaberia.SAAS.Shiptheory.Model
{
	/// <summary>
	/// A shipment as it is booked and listed; the carrier and service names are for lookup of the
	/// service ID before booking and are never sent.
	/// </summary>
	public class Shipment : BaseShiptheoryObject
	{
		/// <summary>
		/// The reference serves as InternalId, so a shipment without a reference has none.
		/// </summary>
		public override string InternalId => Reference;

		[JsonProperty("id")]
		public int? Id { get; set; }

		[JsonProperty("reference")]
		public string Reference { get; set; }

		[JsonProperty("reference2")]
		public string Reference2 { get; set; }

		[JsonProperty("status")]
		public string Status { get; set; }

		[JsonProperty("channel_name")]
		public string ChannelName { get; set; }

		[JsonProperty("created")]
		public DateTime? Created { get; set; }

		[JsonProperty("modified")]
		public DateTime? Modified { get; set; }

		/// <summary>
		/// Sent as the numeric service id; ImportShipments fills it from the carrier and service
		/// names when it is null.
		/// </summary>
		[JsonProperty("delivery_service")]
		public int? DeliveryServiceId { get; set; }

		/// <summary>
		/// After a successful booking, ImportShipments overwrites this with the carrier returned in
		/// the result.
		/// </summary>
		[JsonIgnore]
		public string DeliveryServiceCarrier { get; set; }

		[JsonIgnore]
		public string DeliveryServiceName { get; set; }

		[JsonProperty("courier")]
		public Courier Courier { get; set; }

		[JsonProperty("shipment_detail")]
		public ShipmentDetail ShipmentDetail { get; set; }

		[JsonProperty("recipient")]
		public Party Recipient { get; set; }

		[JsonProperty("sender")]
		public Party Sender { get; set; }

		[JsonProperty("products")]
		public List<Product> Products { get; set; }

		[JsonProperty("packages")]
		public List<Package> Packages { get; set; }
	}

	/// <summary>
	/// EnhancementName is never sent; it exists only for lookup of the enhancement ID.
	/// </summary>
	public class ShipmentDetail
	{
		[JsonProperty("weight")]
		public double? Weight { get; set; }

		[JsonProperty("parcels")]
		public int? Parcels { get; set; }

		[JsonProperty("value")]
		public double? Value { get; set; }

		[JsonProperty("enhancement_id")]
		public int? EnhancementId { get; set; }

		[JsonIgnore]
		public string EnhancementName { get; set; }

		/// <summary>
		/// Filled from the carrier result's tracking value after a successful booking.
		/// </summary>
		[JsonProperty("tracking_number")]
		public string TrackingNumber { get; set; }
	}

	public class ListShipmentsResponse
	{
		[JsonProperty("shipments")]
		public List<Shipment> Shipments { get; set; }

		[JsonProperty("pagination")]
		public PaginationInfo Pagination { get; set; }
	}

	public class Package
	{
		[JsonProperty("id")]
		public int? Id { get; set; }

		/// <summary>
		/// Not sent; when Id is null, ImportShipments matches this name against package sizes to
		/// fill Id.
		/// </summary>
		[JsonIgnore]
		public string Name { get; set; }

		[JsonProperty("weight")]
		public double? Weight { get; set; }
	}
}
