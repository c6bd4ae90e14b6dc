/*
 * Imports shipments into Magento. Each record is checked against its order, resolved to an order
 * entity_id, posted to order/{id}/ship, and stored with its returned id so the same external_id is
 * refused on later runs. The shared _orderHelper is created in RunMagentoInternal and cleared
 * after it, so PreValidateRecord, ProcessRecord, CheckOrderItems and GetResource only work while
 * that call is running. Item checks fill in whichever of sku or order_item_id is missing, and they
 * cap each qty at what the order still has left to ship. When a shipment succeeds and capture is
 * true, ProcessRecord also creates an invoice for the shipped items and fetches its full data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RestSharp;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.MagentoV2.ApiClient;
using Quaberia.Ecommerce.MagentoV2.Objects;

namespace Quaberia.Ecommerce.MagentoV2.Tasks
{
	[Task("Import Shipments", "Workflow")]
	[HelpLink("magento-v2/import-shipments.html")]
	public class UploadShipments : BaseMagentoV2UpsertTask<Shipment>
	{
		/// <summary>
		/// Order lookup helper built on ApiClient; it is non-null only for the duration of
		/// RunMagentoInternal.
		/// </summary>
		private OrderHelper _orderHelper;

		protected override string RecordTypeName { get; }

		public UploadShipments() : base("magento_import_shipments_success.xml", "magento_import_shipments_fail.xml")
		{
			Name = "Import Shipments";

			// With this on, PreValidateRecord rejects any record whose external_id is already
			// stored for this parent.
			this.PreventReprocessing = true;
		}

		protected override QuaberiaObject RunMagentoInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			// This must be set before the base run starts, because the per-record methods
			// dereference it.
			_orderHelper = new OrderHelper(this.ApiClient);
			
			QuaberiaObject rtnVal = base.RunMagentoInternal(progress, log, input);

			// The helper is dropped after the run, and each run builds its own at the start of
			// this method.
			_orderHelper = null;

			return rtnVal;
		}

		/// <summary>
		/// Every check runs and logs, so all problems for one record are reported together. Only a
		/// failed CheckOrderItems returns early.
		/// </summary>
		protected override bool PreValidateRecord(Shipment record)
		{
			bool rtnVal = true;

			// An order must be identified by at least one of entity_id, increment_id or
			// external_id.
			if (record.order == null || (record.order.entity_id == null && string.IsNullOrEmpty(record.order.increment_id) && string.IsNullOrEmpty(record.order.external_id)))
			{
				LogError(record, "The order entity_id, increment_id or external_id must be provided", "Pre-Validation");

				rtnVal = false;
			}
			else
			{
				// Overwrites entity_id with the id the helper resolves from whichever identifiers
				// are present. A null result means no order matched.
				record.order.entity_id = _orderHelper.GetOrderId(record.order, Parent.Log, out bool hasError);

				if (record.order.entity_id == null)
				{
					LogError(record, "Unable to determine the order ID based on the data provided.", "Pre-Validation");

					rtnVal = false;
				}
			}

			// Looks up this external_id in the Truth store under this parent's id. Records without
			// an external_id skip the check.
			if (PreventReprocessing && !string.IsNullOrEmpty(record.external_id) && Core.RunTime.Truth.RecordExistsWithExternalId(record, record.external_id, this.Parent.Id))
			{
				LogError(record, string.Format("The shipment with external_id {0} has already been processed.", record.external_id), "Prevent Reprocessing");

				rtnVal = false;
			}

			//by default the sku and order_item_id need to be populated to identify the order item which the shipment is for
			if (record.items != null && record.items.Where(i => i.order_item_id == null && string.IsNullOrEmpty(i.sku)).Count() > 0)
			{
				LogError(record, string.Format("You must provide either the order_item_id or sku for each item in the shipment.", record.external_id), "Pre-Validation");

				rtnVal = false;
			}

			//by default the qty to ship needs to be populated
			if (record.items != null && record.items.Where(i => i.qty == null).Count() > 0)
			{
				LogError(record, string.Format("You must provide the qty for each item in the shipment.", record.external_id), "Pre-Validation");

				rtnVal = false;
			}

			// Item checks against the live order need a resolved entity_id, so they are skipped
			// when the order could not be resolved above.
			if (record.order != null && record.order.entity_id != null)
			{
				//check the order level info if the order_id is populated
				if (record.items != null && record.items.Length > 0 && !CheckOrderItems(record))
				{
					return false;
				}
			}

			return rtnVal;
		}

		/// <summary>
		/// Posts the shipment itself and then optionally invoices. It returns true only when
		/// Magento answers with a quoted id; failed checks and logged errors return false.
		/// </summary>
		protected override bool ProcessRecord(ref Shipment record)
		{
			bool rtnVal = false;

			try
			{
				//validate the order exists in magento
				if (record.order != null)
				{
					// A false result skips every request and logs that no matching order was
					// found.
					if (_orderHelper.ValidateOrder(record.order, _log))
					{
						//validate the order items sku and qty to ship
						if (record.items != null && record.items.Length > 0)
						{
							// CheckOrderItems throws if the order cannot be fetched. That
							// exception lands in the general catch below and is logged against the
							// record.
							if (!CheckOrderItems(record))
							{
								return false;
							}
						}

						MagentoRestRequest request = new MagentoRestRequest();

						request.Resource = string.Format("order/{0}/ship", record.order.entity_id);
						request.Method = RestSharp.Method.Post;

						request.AddJsonBody(record);

						var response = ApiClient.Execute<Shipment>(request);

						// A successful call returns the new shipment id as a JSON string. For
						// example, content "\"42\"" has length 4, starts and ends with a quote,
						// and Substring(1, 2) gives 42. Any other body leaves rtnVal false, so no
						// invoice is attempted.
						if (response.Content.Length > 2 && response.Content.StartsWith("\"") && response.Content.EndsWith("\""))
						{
							rtnVal = true;

							string uniqueId = response.Content.Substring(1, response.Content.Length - 2);

							record.unique_id = uniqueId;

							// Stores the id under the same external_id and Parent.Id that the
							// reprocessing check in PreValidateRecord looks up.
							Core.RunTime.Truth.InsertRecord(record, uniqueId, record.external_id, this.Parent.Id);
						}

						if (rtnVal)
						{
							if (record.capture != null)
							{
								// capture is nullable; both null and false skip invoicing.
								if (record.capture.Value == true)
								{
									//if capture is true, create an invoice for the order
									Invoice invoice = new Invoice();
									invoice.order = new SalesOrder();
									invoice.order.entity_id = record.order.entity_id;
									invoice.capture = record.capture;

									//add the shipped items to the invoice: order_item_id, qty
									if (record.items != null && record.items.Count() > 0)
									{
										List<SalesDataInvoiceItem> items = new List<SalesDataInvoiceItem>();

										foreach (SalesDataShipmentItemCreation shipmentItem in record.items)
										{
											SalesDataInvoiceItem item = new SalesDataInvoiceItem();

											item.order_item_id = shipmentItem.order_item_id;
											item.qty = shipmentItem.qty;

											items.Add(item);
										}

										invoice.items = items.ToArray();
									}

									var invoiceRequest = new MagentoRestRequest();
									invoiceRequest.Resource = string.Format("order/{0}/invoice", invoice.order.entity_id);
									invoiceRequest.Method = RestSharp.Method.Post;

									invoiceRequest.AddJsonBody(invoice);

									var invoiceResponse = ApiClient.Execute<Invoice>(invoiceRequest);

									// Uses the same quoted-id convention as the shipment response.
									if (invoiceResponse.Content.Length > 2 && invoiceResponse.Content.StartsWith("\"") && invoiceResponse.Content.EndsWith("\""))
									{
										record.invoice = new Invoice();

										record.invoice.unique_id = invoiceResponse.Content.Substring(1, invoiceResponse.Content.Length - 2);

										rtnVal = true;

										//get the full invoice data
										MagentoRestRequest invoiceRequest2 = new MagentoRestRequest();

										invoiceRequest2.Resource = string.Format("invoices/{0}", record.invoice.unique_id);
										invoiceRequest2.Method = RestSharp.Method.Get;

										// Fetches the full invoice. If Data is null,
										// record.invoice keeps only the unique_id set above.
										RestSharp.RestResponse<Invoice> invoiceResponse2 = ApiClient.Execute<Invoice>(invoiceRequest2);

										if (invoiceResponse2.Data != null)
										{
											record.invoice = invoiceResponse2.Data;
										}

										_log.Debug(String.Format("The invoice '{0}' was successfully created from shipment '{1}'", record.invoice.unique_id, GetFriendlyRecordIdentifier(record)), LogLevelEnum.Task);
									}
									else
									{
										// An invoice failure is only logged. rtnVal stays true, so
										// the shipment still counts as successful.
										_log.Error(string.Format("Unable to create invoice for shipment '{0}': {1}", GetFriendlyRecordIdentifier(record), "Failed to parse the response from the Magento API."));
									}
								}
							}
						}
					}
					else
					{
						LogError(record, "No matching order was found in Magento.", "Error");
					}
				}
				else
				{
					LogError(record, "No order was specified, shipments are associated with an order so this must be provided in the data.", "Error");
				}
			}
			catch (ConnectionException)
			{
				// Connection failures are rethrown to the caller instead of being logged as a
				// record error like other exceptions.
				throw;
			}
			catch (Exception ex)
			{
				LogError(record, ex, "Error");
			}

			return rtnVal;
		}

		/// <summary>
		/// Fetches the order once and checks each shipment item against its lines, filling in the
		/// missing identifier. It logs each failing item and returns false if any fail, and it
		/// throws if the order itself cannot be loaded.
		/// </summary>
		private bool CheckOrderItems(Shipment shipment)
		{
			bool rtnVal = true;

			SalesOrder order = _orderHelper.GetOrder(shipment.order.entity_id, Parent.Log, false);
			
			if (order != null)
			{
				foreach (var item in shipment.items)
				{
					SalesDataOrderItem orderItem;

					// order_item_id takes priority: when both are given, the sku is replaced by
					// the order line's sku.
					if (item.order_item_id != null)
					{
						orderItem = order.items.FirstOrDefault(i => i.item_id == item.order_item_id);

						if (orderItem == null)
						{
							LogError(shipment, string.Format("No item with ID {0} was found on order {1}", item.order_item_id, shipment.order.increment_id), "Error");

							rtnVal = false;

							continue;
						}

						item.sku = orderItem.sku;
					}
					else
					{
						orderItem = order.items.FirstOrDefault(i => i.sku == item.sku);

						if (orderItem == null)
						{
							LogError(shipment, string.Format("No item with sku {0} was found on order {1}", item.sku, shipment.order.increment_id), "Error");
							
							rtnVal = false;
							
							continue;
						}

						item.order_item_id = orderItem.item_id;
					}

					// Remaining quantity is ordered minus shipped minus canceled, with a missing
					// shipped or canceled count taken as 0. For example, ordered 10, shipped 3 and
					// canceled 2 gives 5, so a qty of 6 is rejected.
					double qtyToShip = orderItem.qty_ordered.Value - (orderItem.qty_shipped ?? 0) - (orderItem.qty_canceled ?? 0);

					if (item.qty > qtyToShip)
					{
						LogError(shipment, string.Format("The qty specified for the order item with sku {0} exceeds the quantity that can be shipped: {1}", item.sku, qtyToShip), "Error");

						rtnVal = false;
					}
				}
				return rtnVal;
			}
			else
			{
				throw new Exception(string.Format("An unexpected error occurred when trying to find the sales order with id = {0} in Magento", shipment.order.entity_id));
			}
		}

		/// <summary>
		/// Applies the same quoted-id convention as ProcessRecord and also registers each track in
		/// the Truth store. A body that does not match is turned into an error message by
		/// ParseErrorResponse.
		/// </summary>
		protected override Shipment ProcessResponse(ref Shipment record, RestSharp.RestResponse<Shipment> response, ref bool rtnVal, string externalId)
		{
			if (response.Content.Length > 2 && response.Content.StartsWith("\"") && response.Content.EndsWith("\""))
			{
				//Shipment ID is returned
				rtnVal = true;

				string uniqueId = response.Content.Substring(1, response.Content.Length - 2);

				record.unique_id = uniqueId;

				Core.RunTime.Truth.InsertRecord(record, uniqueId, record.external_id, this.Parent.Id);

				//do the same for all tracks
				if (record.tracks != null && record.tracks.Any())
				{
					foreach (SalesDataShipmentTrackCreation sdstc in record.tracks)
					{
						// Each track is converted to Tracking so it is stored with its own
						// unique_id and external_id.
						var tracking = (Tracking)sdstc;

						Core.RunTime.Truth.InsertRecord(tracking, tracking.unique_id, tracking.external_id, this.Parent.Id);
					}
				}
			}
			else
			{
				LogError(record, ApiClient.ParseErrorResponse(response), "Error");

				rtnVal = false;
			}

			return record;
		}

		/// <summary>
		/// Prefers the increment_id, then the entity_id. For example, increment_id "100000123"
		/// gives "shipment for order 100000123". Falls back to the base identifier when neither is
		/// set.
		/// </summary>
		protected override string GetFriendlyRecordIdentifier(Shipment record)
		{
			if(record.order != null)
			{
				if(!string.IsNullOrEmpty(record.order.increment_id))
				{
					return "shipment for order " + record.order.increment_id;
				}
				else if(record.order.entity_id != null)
				{
					return "shipment for order ID " + record.order.entity_id.ToString();
				}
			}

			return base.GetFriendlyRecordIdentifier(record);
		}

		protected override string GetUpdateResource(Shipment record)
		{
			return GetResource(record);
		}


		protected override string GetCreateResource(Shipment record)
		{
			return GetResource(record);
		}

		/// <summary>
		/// Shared by create and update. It resolves the order id again through the helper, writes
		/// it back into the record, and builds order/{id}/ship from it.
		/// </summary>
		private string GetResource(Shipment record)
		{
			record.order.entity_id = _orderHelper.GetOrderId(record.order, Parent.Log, out _);

			return string.Format("order/{0}/ship", record.order.entity_id);
		}

		/// <summary>
		/// Update also uses POST, the same as create on the ship endpoint.
		/// </summary>
		protected override RestSharp.Method GetUpdateMethod()
		{
			return RestSharp.Method.Post;

		}
	}
}
