/*
 * Turns the delivery-services reply into lists of carriers, services and enhancements; in that
 * reply carriers are keyed by name, and each carrier's services are keyed by name in turn. The
 * attribute on DeliveryServiceCollection sends deserialization through
 * DeliveryServiceCollectionConverter, which loads the whole object with JObject.Load and walks its
 * properties in order. Writing is not supported. Ids may arrive as numbers or strings and are kept
 * only when they parse as integers; otherwise they stay null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using Quaberia.SAAS.Shiptheory.Model;

namespace Quaberia.SAAS.Shiptheory.Model
{
	[JsonConverter(typeof(DeliveryServiceCollectionConverter))]
	public class DeliveryServiceCollection
	{
		public List<DeliveryService> DeliveryServices { get; set; }
	}

	public class DeliveryService : BaseShiptheoryObject
	{
		/// <summary>
		/// DeliveryService has no numeric id, so the carrier name serves as InternalId.
		/// </summary>
		public override string InternalId => CarrierName;

		public string CarrierName { get; set; }
		public List<Service> Services { get; set; }
	}

	public class Service
	{
		public int? Id { get; set; }
		public string Name { get; set; }
		public List<Enhancement> Enhancements { get; set; }
	}

	public class Enhancement
	{
		public int? Id { get; set; }
		public string Name { get; set; }
	}

	public class DeliveryServiceCollectionConverter : JsonConverter
	{
		/// <summary>
		/// With CanWrite false, Json.NET never calls WriteJson and falls back to default
		/// serialization.
		/// </summary>
		public override bool CanWrite => false;

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			throw new NotSupportedException();
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			DeliveryServiceCollection result = new DeliveryServiceCollection()
			{
				DeliveryServices = new List<DeliveryService>()
			};

			//get the carrier list
			foreach (JProperty carrierProperty in (JObject.Load(reader)["delivery_services"] as JObject).Properties().ToList())
			{
				// Each property under "delivery_services" becomes one carrier named by its key, so
				// {"delivery_services":{"X":{...}}} yields a single DeliveryService named X.
				DeliveryService carrier = new DeliveryService()
				{
					CarrierName = carrierProperty.Name,
					Services = new List<Service>()
				};

				//get the services
				JObject servicesObject = carrierProperty.Value as JObject;

				// A carrier whose value is not an object, such as an empty array, is still added,
				// with an empty service list.
				if (servicesObject != null)
				{
					foreach (JProperty serviceProperty in servicesObject.Properties().ToList())
					{
						Service service = new Service()
						{
							Name = serviceProperty.Name
						};

						JObject serviceObject = serviceProperty.Value as JObject;

						// The string cast reads numeric and string ids alike, so 12 and "12" both
						// give 12; a missing or non-numeric id leaves Id null.
						if (int.TryParse((string)serviceObject["id"], out int tempServiceId))
						{
							service.Id = tempServiceId;
						}

						//try and get the enhancements
						if (serviceObject["enhancements"] != null && serviceObject["enhancements"] is JObject)
						{
							JObject enhancements = serviceObject["enhancements"] as JObject;

							// Enhancements stays null unless the service has an "enhancements"
							// object; ImportShipments searches it with ?. for that reason.
							service.Enhancements = new List<Enhancement>();

							foreach (JProperty enhancementProperty in enhancements.Properties())
							{
								JObject enhancementObject = enhancementProperty.Value as JObject;

								// Unlike carriers and services, an enhancement takes its name from
								// the inner "name" value and not from the property key.
								Enhancement enhancement = new Enhancement()
								{
									Name = (string)enhancementObject["name"],
								};

								if (int.TryParse((string)enhancementObject["id"], out int tempEnhancementId))
								{
									enhancement.Id = tempEnhancementId;
								}

								service.Enhancements.Add(enhancement);
							}
						}

						carrier.Services.Add(service);
					}
				}

				result.DeliveryServices.Add(carrier);
			}

			return result;
		}

		public override bool CanConvert(Type objectType)
		{
			// Matches DeliveryServiceCollection and any type derived from it.
			return typeof(DeliveryServiceCollection).GetTypeInfo().IsAssignableFrom(objectType.GetTypeInfo());
		}
	}
}
