/*
 * Sends shipment tracking numbers to Magento's shipment/track resource and uses POST for both
 * create and update. PreValidateRecord fills in the ids Magento needs: parent_id comes from the
 * shipment entity_id or from a shipments search on increment_id, and order_id comes through
 * OrderHelper. After that it checks the required tracking fields and fills in a default
 * description. OrderHelper is set only for the duration of base.RunMagentoInternal, so code that
 * uses it must run within that call. Because the constructor turns PreventReprocessing on, records
 * whose external_id was already processed are rejected.
 */
using System.Collections.Generic;
using System.ComponentModel;
using RestSharp;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.MagentoV2.ApiClient;
using Quaberia.Ecommerce.MagentoV2.Objects;

namespace Quaberia.Ecommerce.MagentoV2.Tasks
{
	/// <summary>
	/// See: https://magento.redoc.ly/2.3.7-admin/tag/shipment#operation/sales-shipment-track-post
	/// </summary>
	[Task("Import Tracking", "Workflow")]
	[HelpLink("magento-v2/import-tracking.html")]
	public class ImportTracking : BaseMagentoV2UpsertTask<Tracking>
	{
		[Category("Import Settings")]
		[DisplayName("Tracking Description")]
		[Description("You can optionally provide the tracking comment in your XML, using the <description> element. Alternatively, if you do not provide the value in your XML, you can use the setting here.")]
		public QuaberiaObject Description { get; set; } = "The tracking number has been updated";

		/// <summary>
		/// A cache of shipment details used when pre-validating shipment id.
		/// </summary>
		private Dictionary<string, Shipment> _shipmentCache;

		private OrderHelper _orderHelper;

		private string Resource
		{
			get
			{
				return "shipment/track";
			}
		}

		protected override string RecordTypeName
		{
			get
			{
				return "tracking";
			}
		}

		protected override string GetCreateResource(Tracking record)
		{
			return Resource;
		}

		protected override string GetFriendlyRecordIdentifier(Tracking record)
		{
			// Builds text for log messages and prefers increment ids over numeric ids. For
			// example, track_number "1Z9", shipment increment_id "100000012" and order
			// increment_id "100000034" give "tracking number '1Z9' for shipment 100000012 on order
			// 100000034".
			string identifier = string.IsNullOrEmpty(record.track_number) ? "tracking number" : "tracking number '" + record.track_number + "'";

			if (!string.IsNullOrEmpty(record.shipment.increment_id))
			{
				identifier += " for shipment " + record.shipment.increment_id;
			}
			else if ((record.shipment.entity_id ?? record.parent_id) != null)
			{
				identifier += string.Format(" for shipment with id {0}", record.shipment.entity_id ?? record.parent_id);
			}

			if (!string.IsNullOrEmpty(record.order.increment_id))
			{
				identifier += " on order " + record.order.increment_id;
			}
			else if ((record.order.entity_id ?? record.order_id) != null)
			{
				identifier += string.Format(" on order with id {0}", record.order.entity_id ?? record.order_id);
			}

			return identifier;
		}

		protected override Method GetUpdateMethod()
		{
			// An update is the same POST to shipment/track as a create.
			return Method.Post;
		}

		protected override string GetUpdateResource(Tracking record)
		{
			return Resource;
		}

		protected override void Initialise()
		{
			// The cache is created once and kept across later Initialise calls, not cleared.
			if (_shipmentCache == null)
			{
				_shipmentCache = new Dictionary<string, Shipment>();
			}
		}

		public ImportTracking() : base("magento_import_tracking_success.xml", "magento_import_tracking_fail.xml")
		{
			Name = "Import Tracking";
			PreventReprocessing = true;
		}

		/// <summary>
		/// Use PreValidateRecord to make sure that:
		///		The shipment_id is not null.
		///		The track_number is not null.
		/// </summary>
		protected override bool PreValidateRecord(Tracking record)
		{
			bool isValid = true;

			// Failing this check does not end the method. Every later check still runs, so all
			// problems with the record are logged together.
			if (PreventReprocessing && !string.IsNullOrEmpty(record.external_id) && Core.RunTime.Truth.RecordExistsWithExternalId(record, record.external_id, Parent.Id))
			{
				LogError(record, string.Format("The tracking update with external_id {0} has already been processed.", record.external_id), "Prevent Reprocessing");
				isValid = false;
			}

			// With no parent_id, no shipment entity_id and no shipment increment_id, the shipment
			// cannot be identified.
			if (record.parent_id == null && record.shipment.entity_id == null && string.IsNullOrEmpty(record.shipment.increment_id))
			{
				LogError(record, "You must provide a parent_id (the id of the shipment). If you are not able to provide the shipment id, you can provide a <shipment> element with an <increment_id> instead.", "Error");
				isValid = false;
			}
			else if (record.parent_id == null && (record.shipment.entity_id != null || !string.IsNullOrEmpty(record.shipment.increment_id)))
			{
				if (record.shipment.entity_id != null)
				{
					record.parent_id = record.shipment.entity_id;
				}

				// If the shipment_id is still null, we will need to retrieve the shipment details based on provided increment_id.
				if (record.parent_id == null)
				{
					// If the shipment is already in the cache, use it to avoid making unnecessary requests to the Magento API.
					if (_shipmentCache.ContainsKey(record.shipment.increment_id))
					{
						record.parent_id = _shipmentCache[record.shipment.increment_id].entity_id;
					}
					else
					{
						Filter filter = new Filter
						{
							Field = "increment_id",
							Value = record.shipment.increment_id,
							condition_type_enum = ConditionTypeEnum.Equal
						};

						// The search asks for a single result on the first page. That is enough to
						// tell whether a shipment with this increment_id exists.
						SearchCriteria searchCriteria = new SearchCriteria
						{
							page_size = 1,
							current_page = 1
						};

						FilterGroup filterGroup = new FilterGroup
						{
							filters = new List<Filter> { filter }
						};

						searchCriteria.filter_groups.Add(filterGroup);

						MagentoRestRequest request = new MagentoRestRequest
						{
							Resource = "shipments",
							Method = Method.Get
						};

						request.AddSearchCriteria(searchCriteria);

						RestResponse<ListResponse<Shipment>> response = ApiClient.Execute<ListResponse<Shipment>>(request);
						// A null response, null data or null item list is logged as an unexpected
						// error, not as a missing shipment.
						if (response != null && response.Data != null && response.Data.items != null)
						{
							if (response.Data.items.Count == 1)
							{
								_log.Debug("Found matching shipment in shipment in Magento where increment_id = " + record.shipment.increment_id + ".");
								record.parent_id = response.Data.items[0].entity_id;
							}
							else
							{
								LogError(record, "The shipment with increment_id = " + record.shipment.increment_id + " does not exist in Magento.", "Error");
								isValid = false;
							}
						}
						else
						{
							LogError(record, "An unexpected error occurred when trying to find the shipment with increment_id = " + record.shipment.increment_id + " in Magento", "Error");
							isValid = false;
						}
					}
				}
			}

			// The order follows the same pattern as the shipment, but OrderHelper resolves the id
			// from the order element.
			if (record.order_id == null && record.order.entity_id == null && string.IsNullOrEmpty(record.order.increment_id))
			{
				LogError(record, "You must provide an order_id. If you are not able to provide the order_id, you can provide an <order> element with an <increment_id> instead.", "Error");
				isValid = false;
			}
			else if (record.order_id == null && (record.order.entity_id != null || !string.IsNullOrEmpty(record.order.increment_id)))
			{
				bool fromCache = false;
				record.order_id = _orderHelper.GetOrderId(record.order, _log, out fromCache);
				// A null id from the helper is treated as the order not existing in Magento.
				if (record.order_id == null)
				{
					LogError(record, "The order with increment_id = " + record.order.increment_id + " does not exist in Magento", "Pre-Validation");
					isValid = false;
				}
			}

			// The three required fields are checked even when resolving the ids failed, so a
			// single record can log several errors.
			if (string.IsNullOrEmpty(record.track_number))
			{
				LogError(record, "You must provide a track_number.", "Error");
				isValid = false;
			}

			if (string.IsNullOrEmpty(record.title))
			{
				LogError(record, "You must provide a title.", "Error");
				isValid = false;
			}

			if (string.IsNullOrEmpty(record.carrier_code))
			{
				LogError(record, "You must provide a carrier_code", "Error");
				isValid = false;
			}

			// The description fallback comes last and never makes the record invalid.
			if (string.IsNullOrEmpty(record.description))
			{
				record.description = (string)Description;
			}

			return isValid;
		}

		protected override QuaberiaObject RunMagentoInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			// The helper is built on the current ApiClient for this run and released afterwards,
			// which is why PreValidateRecord relies on running inside base.RunMagentoInternal.
			_orderHelper = new OrderHelper(ApiClient);

			QuaberiaObject result = base.RunMagentoInternal(progress, log, input);

			_orderHelper = null;

			return result;
		}
	}
}
