/*
 * Looks up a single Shopify order by numeric id or, failing that, by order name, through the
 * client's order list call. It reports the outcome as a bool plus out values instead of throwing.
 * The identifier field and value are recorded before the request, so the not-found, multiple-match
 * and exception messages can all name the criteria used. When several orders match, the first is
 * taken, and a warning goes to the active workflow log if logging is available.
 */
using System;
using System.Collections.Generic;
using Quaberia.Core;
using Quaberia.Ecommerce.Shopify.Api;
using Quaberia.Ecommerce.Shopify.Model;

namespace Quaberia.Ecommerce.Shopify.Helpers
{
    public static class OrderHelper
    {
        public static bool PerformOrderLookup(ShopifyRestApiClient client, long? orderId, string orderName, out Order order, out string identifierField, out string identifierValue, out string errorMsg)
        {
            // Every out value is set first so callers get defined values on each return path,
            // including the catch block.
            order = null;
            errorMsg = "";
            identifierField = "";
            identifierValue = "";

            try
            {
                OrderListResponse orders;
                // The id wins when both are supplied; for example id 42 with name "#1001" searches
                // by id only and reports identifierField "id".
                if (orderId.HasValue)
                {
                    identifierField = "id";
                    identifierValue = orderId.ToString();
                    orders = client.Orders.GetOrders(null, null, null, null, null, null, null,
                                                     new List<long>() { orderId.Value }, null);
                }
                else if (!string.IsNullOrEmpty(orderName))
                {
                    identifierField = "name";
                    identifierValue = orderName;
                    orders = client.Orders.GetOrders(null, null, null, null, null, null, orderName,
                                                     null, null);
                }
                else
                {
                    errorMsg = "You must provide either an order-id or order-name in your XML.";
                    return false;
                }

                // An empty result counts as a failure, and the message carries the criteria that
                // were used.
                if (orders.Orders.Count == 0)
                {
                    errorMsg = $"There was no order found in Shopify matching the criteria ({identifierField} = '{identifierValue}') or it has been archived.";
                    return false;
                }

                order = orders.Orders[0];
                if (orders.Orders.Count > 1 && RunTime.CanLog)
                {
                    RunTime.ActiveWorkflow.Log.Warning($"There was more than one order found matching the criteria ({identifierField} = '{identifierValue}') the first match has been selected {order.Id}");
                }

                return true;
            }
            catch (Exception ex)
            {
                errorMsg = $"There was an error checking the order ({identifierField} = '{identifierValue}') exists in Shopify: {ex.Message}";
                return false;
            }
        }
    }
}
