/*
 * Imports shipments, posting each one to the shipments resource of its own order. The order_id
 * checked in PreValidateRecord is stored in _currentOrderId during ProcessRecord, and GetResource
 * reads it back when base.ProcessRecord builds the URL, so the field must be set before the base
 * call. The order is looked up first to confirm that it exists. A missing address id is filled
 * from the order's first shipping address, and any item missing an order product id is matched by
 * SKU to the order's product lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RestSharp;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.BigCommerceV3.ApiClient;
using Quaberia.Ecommerce.BigCommerceV3.Objects;

namespace Quaberia.Ecommerce.BigCommerceV3.Tasks
{
    [Serializable]
    [Task("Import Shipments", "Workflow")]
    [HelpLink("bigcommerce-v3/import-shipments.html")]
    public class ImportShipments : BaseImportTask<Shipment, Shipment>
    {
      
        /// <summary>
        /// State shared between ProcessRecord and GetResource. It holds the order id of the
        /// shipment being processed and stays 0 until the first record is processed.
        /// </summary>
        private int _currentOrderId;
        
        public ImportShipments()
        {
            Name = "Import Shipments";
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "big_commerce_import_shipments_success.xml");
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "big_commerce_import_shipments_fail.xml");
            PreventReprocessing = true;
        }

        protected override string GetResource()
        {
            // For order 105 this gives "v2/orders/105/shipments".
            return string.Format("v2/orders/{0}/shipments", _currentOrderId);
        }

        /// <summary>
        /// Rejecting a record without order_id here lets ProcessRecord read order_id.Value without
        /// a check.
        /// </summary>
        protected override bool PreValidateRecord(Shipment record)
        {
            if (!record.order_id.HasValue)
            {
                LogError(record, "The order_id is required to import a shipment.");
                return false;
            }
          

            return true;
        }

        protected override bool ProcessRecord(ref Shipment record)
        {
            _currentOrderId = record.order_id.Value; // Needed to know the current URL in the overriden GetResource method

            // Setting min_id and max_id to the same value narrows the order search to that single
            // order.
            var parameters = new List<Parameter>
            {
                new QueryParameter("min_id", _currentOrderId.ToString()),
                new QueryParameter("max_id", _currentOrderId.ToString())
            };
            var order = SearchRecords<Order, ApiResponseV2Array<Order>>("v2/orders", parameters);
            if (order == null)
            {
                LogError(record, string.Format("The order_id {0} is invalid, the order does not exist in BigCommerce", _currentOrderId));
                return false;
            }
            
            // When no address is given, the shipment uses the order's first shipping address. An
            // order with no shipping address rejects the shipment.
            if (!record.order_address_id.HasValue)
            {
                LinkedResourceHelper.FetchLinkedData(order.shipping_addresses);
                if (order.shipping_addresses.records.Count > 0)
                {
                    record.order_address_id = order.shipping_addresses.records[0].id;
                }
                else
                {
                    LogError(record, string.Format("No shipping address was not found on order {0}", _currentOrderId));
                    return false;
                }

            }

            // Items that already have an order_product_id are sent as they are. For the others,
            // the SKU is used to find the matching product line on the order.
            foreach (var item in record.items)
            {
                if (!item.order_product_id.HasValue)
                {
                    if (!string.IsNullOrEmpty(item.sku))
                    {


                        // The order's product lines are fetched only when they have not been
                        // loaded yet, so they are fetched at most once per shipment.
                        if (order.products.records == null)
                        {
                            LinkedResourceHelper.FetchLinkedData(order.products);
                        }
                        // Takes the id of the first product line whose SKU matches exactly. When
                        // no line matches, FirstOrDefault returns null and the check below fails.
                        var orderProductId = order.products.records.Where(p => p.sku == item.sku).Select(p => p.id).FirstOrDefault();
                        if (orderProductId.HasValue)
                        {
                            item.order_product_id = orderProductId;
                        }
                        else
                        {
                            // An unknown SKU throws an exception, while the other checks in this
                            // method log an error and return false.
                            throw new Exception(string.Format("The product with sku '{0}' was not found on order {1}.", item.sku, _currentOrderId));
                        }
                      
                    }
                    else
                    {
                        // A single item with neither a SKU nor an order_product_id rejects the
                        // whole shipment.
                        LogError(record, "A sku or order_product_id must be provided for each item on the shipment.");
                        return false;
                    }
                }
            }

            // order_id has already been used to pick the URL, so it is left out of the shipment
            // sent, and put back on a shipment that fails.
            record.order_id = null;
            var imported = base.ProcessRecord(ref record);
            if (!imported)
            {
                record.order_id = _currentOrderId;
            }

            return imported;
        }

        /// <summary>
        /// A tracking number is preferred in messages, then the order id, and if neither is present
        /// the base identifier is used.
        /// </summary>
        protected override string GetFriendlyRecordIdentifier(Shipment record)
        {
            if (!string.IsNullOrEmpty(record.tracking_number))
            {
                return "shipment with tracking number " + record.tracking_number;
            }
            else if (record.order_id.HasValue)
            {
                return string.Format("shipment for order with ID {0}", record.order_id);
            }
            else
            {
                return base.GetFriendlyRecordIdentifier(record);
            }
        }
    }
}
