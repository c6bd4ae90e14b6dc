/*
 * Books each imported shipment after resolving names to ids. ProcessRecord first fills
 * DeliveryServiceId from the carrier and service names, then EnhancementId from the enhancement
 * name within that service, then package ids from package-size names, and books only when every
 * lookup succeeds. A failed lookup or booking logs an error and returns false. The
 * delivery-service list and all package sizes are fetched lazily once and cached across records,
 * and Deinitialise clears them so the next run fetches them again.
 */
using System.Collections.Generic;
using System.Linq;

using RestSharp;

using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Shiptheory.Model;

namespace Quaberia.SAAS.Shiptheory.Tasks
{
	[Task("Import Shipments", "Workflow")]
	[HelpLink("shiptheory/import-shipments.html")]
	public class ImportShipments : BaseImportTask<Shipment>
	{
		private List<DeliveryService> _deliveryServices;
		private List<PackageSize> _packageSizes;

		public ImportShipments()
			: base("shipments")
		{
			Name = "Import Shipments";
		}

		protected override bool ProcessRecord(Shipment record)
		{
			Parent.Log.Debug($"Importing the {record.GetFriendlyIdentifier()}");

			// Name lookup runs only when no id is set and both names are present, so an explicit
			// id is never replaced.
			if (record.DeliveryServiceId == null && !string.IsNullOrEmpty(record.DeliveryServiceCarrier) && !string.IsNullOrEmpty(record.DeliveryServiceName))
			{
				if (_deliveryServices == null)
				{
					_deliveryServices = Client.DeliveryServices.GetOutgoingServices().DeliveryServices;
				}

				// Matching ignores case and surrounding spaces, so " Express " matches "express";
				// the first match wins.
				DeliveryService service = _deliveryServices.FirstOrDefault(d => d.CarrierName.Trim().ToLower() == record.DeliveryServiceCarrier.Trim().ToLower());

				if (service != null)
				{
					Service shipService = service.Services.FirstOrDefault(s => s.Name.Trim().ToLower() == record.DeliveryServiceName.Trim().ToLower());

					if (shipService != null)
					{
						record.DeliveryServiceId = shipService.Id;

						Parent.Log.Debug($"Found matching delivery service '{record.DeliveryServiceName}' for carrier '{record.DeliveryServiceCarrier}', ID = {shipService.Id}");
					}
					else
					{
						LogError(record, $"Unable to find the service '{record.DeliveryServiceName}' for carrier '{record.DeliveryServiceCarrier}' in Shiptheory", "Error");

						return false;
					}
				}
				else
				{
					LogError(record, $"Unable to find the carrier '{record.DeliveryServiceCarrier}' in Shiptheory", "Error");

					return false;
				}
			}

			// Runs after the block above, so it can use an id just resolved from names; a null
			// ShipmentDetail skips this block.
			if (record.DeliveryServiceId != null && record.ShipmentDetail?.EnhancementId == null && !string.IsNullOrEmpty(record.ShipmentDetail?.EnhancementName))
			{
				if (_deliveryServices == null)
				{
					_deliveryServices = Client.DeliveryServices.GetOutgoingServices().DeliveryServices;
				}

				// Finds the carrier that owns this service id; the First call below cannot fail,
				// because this carrier was chosen for containing that id.
				DeliveryService service = _deliveryServices.FirstOrDefault(d => d.Services.Any(s => s.Id == record.DeliveryServiceId));

				if (service != null)
				{
					// A service without enhancements yields null through ?. and is reported as not
					// found.
					Enhancement enhancement = service.Services.First(s => s.Id == record.DeliveryServiceId).Enhancements?.FirstOrDefault(e => e.Name.Trim().ToLower() == record.ShipmentDetail.EnhancementName.Trim().ToLower());

					if (enhancement != null)
					{
						record.ShipmentDetail.EnhancementId = enhancement.Id;

						Parent.Log.Debug($"Found matching enhancement '{record.ShipmentDetail.EnhancementName}' for delivery service with ID '{record.DeliveryServiceId}', ID = {enhancement.Id}");
					}
					else
					{
						LogError(record, $"Unable to find the enhancement '{record.ShipmentDetail.EnhancementName}' for delivery service with ID '{record.DeliveryServiceId}' in Shiptheory", "Error");

						return false;
					}
				}
				else
				{
					LogError(record, $"Unable to find the delivery service with ID '{record.DeliveryServiceId}' in Shiptheory", "Error");

					return false;
				}
			}

			if (record.Packages != null)
			{
				// Only packages without an id need a name; packages that have an id are sent as
				// given.
				if (record.Packages.Any(p => p.Id == null))
				{
					foreach (Package package in record.Packages.Where(p => p.Id == null))
					{
						if (!string.IsNullOrEmpty(package.Name))
						{
							if (_packageSizes == null)
							{
								// All pages of package sizes are loaded on first need and reused
								// for later records.
								_packageSizes = GetAllPackageSizes();
							}

							PackageSize packageSize = _packageSizes.FirstOrDefault(p => p.Name.Trim().ToLower() == package.Name.Trim().ToLower());

							if (packageSize != null)
							{
								package.Id = packageSize.Id;
							}
							else
							{
								LogError(record, $"Unable to find the package size '{package.Name}' in Shiptheory", "Error");

								return false;
							}
						}
						else
						{
							LogError(record, "An Id or Name must be provided for each package", "Error");

							return false;
						}
					}
				}
			}

			// Reached only after every lookup has succeeded, so the record is sent with its
			// resolved ids.
			var result = Client.Shipments.BookShipment(record);

			// A null Success counts as failure, and the reply's message is logged.
			if (result.Success != null && result.Success.Value)
			{
				if (record.ShipmentDetail == null)
				{
					// Created so that the tracking number has a place to go when the record had no
					// detail.
					record.ShipmentDetail = new ShipmentDetail();
				}

				record.ShipmentDetail.TrackingNumber = result.CarrierResult?.Tracking;
				record.DeliveryServiceCarrier = result.CarrierResult?.Carrier;

				return true;
			}
			else
			{
				LogError(record, result.Message, "Error");

				return false;
			}
		}

		private List<PackageSize> GetAllPackageSizes()
		{
			List<PackageSize> result = new List<PackageSize>();

			int page = 1;
			bool moreResults = true;
			while (moreResults)
			{
				// Fetches 100 per page; with Pages = 3 it reads pages 1, 2 and 3 and stops because
				// 3 > 3 is false, while a null Pages stops after page 1.
				var packagingResponse = Client.Packages.GetPackageSizes(page, 100);

				result.AddRange(packagingResponse.PackageSizes);

				moreResults = packagingResponse.Pagination.Pages > page;
				page++;
			}

			return result;
		}

		protected override void Deinitialise()
		{
			// Dropping the caches makes the next run fetch current services and package sizes.
			_deliveryServices = null;
			_packageSizes = null;
		}
	}
}
