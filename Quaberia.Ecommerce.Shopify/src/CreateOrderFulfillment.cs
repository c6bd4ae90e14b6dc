/*
 * Imports fulfillment records into Shopify and answers each record with one result. Initialise
 * caches the store's locations. PreValidateRecord resolves the order and location, checks every
 * line item and merges duplicate lines. ProcessRecord keeps the fulfillment orders for that
 * location that allow create_fulfillment, allocates the requested quantities to their lines, and
 * posts a single fulfillment. ProcessRecord reads the _order left by the latest PreValidateRecord
 * call, so the two run as a pair for the same record; failures are logged and returned as the
 * record with Success set to false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Shopify.Api;
using Quaberia.Ecommerce.Shopify.Helpers;
using Quaberia.Ecommerce.Shopify.Model;
using Quaberia.Core.Attributes;

namespace Quaberia.Ecommerce.Shopify
{
    [Serializable]
    [Task("Import Order Fulfillment", "Workflow")]
    [HelpLink("shopify/import-order-fulfillments.html")]
    public class CreateOrderFulfillment : BaseUploadTask<Fulfillment>
    {
        #region Member Variables

        /// <summary>
        /// Filled once by Initialise and searched by exact name or id while validating each record.
        /// </summary>
        private List<Location> _locations;
        /// <summary>
        /// Set through the out parameter of the order lookup in PreValidateRecord and read again in
        /// ProcessRecord to map a sku to order line item ids; the null checks below cover a failed
        /// lookup.
        /// </summary>
        private Order _order;

        #endregion

        public CreateOrderFulfillment() : base("order_fulfillment")
        {
            Name = "Import Order Fulfillment";
        }

        protected override void Initialise()
        {
            // Reads every page of locations in one pass, so each record is validated against the
            // cached list rather than a new API call.
            _locations = PaginationHelper.GetAllPages<Location, LocationListResponse>(Client, c => c.Inventory.GetLocations());
        }

        protected override bool PreValidateRecord(Fulfillment record)
        {
            // The order and location checks both run even after one fails, so a record can log
            // more than one error; the line item loop stops at its first error.
            var result = true;
            //Confirm the order exists.
            string paramName, paramValue, error;
            // The lookup can work from either the id or the name; on success OrderId is
            // overwritten with the resolved id, so a record that gave only a name carries a
            // numeric id from here on.
            if (OrderHelper.PerformOrderLookup(Client, record.OrderId, record.OrderName, out _order, out paramName, out paramValue, out error))
            {
                record.OrderId = _order.Id;
                _log.Debug($"Shopify order {record.OrderId} found matching criteria ({paramName} = {paramValue})");
            }
            else
            {
                LogError(record, error);
                result = false;
            }

            //Confirm the location exists.
            if(record.LocationId == null)
            {
                if (!string.IsNullOrEmpty(record.LocationName))
                {
                    // The name match is exact and case-sensitive, and if two locations share a
                    // name the first in the list wins.
                    var location = _locations.FirstOrDefault(l => l.Name == record.LocationName);
                    if(location != null)
                    {
                        record.LocationId = location.Id;
                        _log.Debug($"Shopify location {location.Id} found matching criteria (name = {record.LocationName})");
                    }
                    else
                    {
                        LogError(record, $"The location {record.LocationName} provided on fulfillment was not found in Shopify.");
                        result = false;
                    }
                }
                else
                {
                    LogError(record, "You must provide either a location-id or location-name in your fulfillment XML.");
                    result = false;
                }
            }
            else if(_locations.Any(l => l.Id == record.LocationId))
            {
                _log.Debug($"Shopify location matching id {record.LocationId} found.");
            }
            else
            {
                //If the location doesn't exist we'll log it and not import it.
                LogError(record, $"The location {record.LocationId} provided on fulfillment was not found in Shopify.");
                result = false;
            }

            //Validate line items.
            if (record.LineItems != null && record.LineItems.Length > 0)
            {
                // Each line needs a fulfillment line item id, an order line item id or a sku, plus
                // a quantity; the loop breaks on the first bad line, so only that line's error is
                // logged.
                foreach (var fulfillmentItem in record.LineItems)
                {
                    //We need either the fulfillment-line-item-id, the order line-item id or the sku to match the fulfillment line item against the fulfillment order line item.
                    if (!fulfillmentItem.FulfillmentLineItemId.HasValue)
                    {
                        // When the order lookup failed, _order is null and the id and sku checks
                        // are skipped, because the missing order is already logged.
                        if (fulfillmentItem.Id.HasValue)
                        {
                            //If we have the line-item id, we can confirm the line item exists on the order.
                            if(_order != null && !_order.LineItems.Any(l => l.Id == fulfillmentItem.Id))
                            {
                                LogError(record, $"No item was found with id {fulfillmentItem.Id} on order {record.OrderId}");
                                result = false;
                                break;
                            }
                        }
                        else if(string.IsNullOrEmpty(fulfillmentItem.Sku))
                        {
                            LogError(record, "You must provide either an id, fulfillment-line-item-id or sku for each line-item in your fulfillment XML.");
                            result = false;
                            break;
                        }
                        else if (_order != null && !_order.LineItems.Any(l => l.Sku == fulfillmentItem.Sku))
                        {
                            LogError(record, $"No item was found with sku {fulfillmentItem.Sku} on order {record.OrderId}");
                            result = false;
                            break;
                        }
                    }
                    
                    //We need a quantity per line item to fulfill.
                    if (!fulfillmentItem.Quantity.HasValue)
                    {
                        // A quantity is required even for lines that give a fulfillment line item
                        // id.
                        LogError(record, $"There was no quantity provided for item {fulfillmentItem.Sku} on order {paramValue}.");
                        result = false;
                        break;
                    }
                }

                // Lines are consolidated only when every check passed. Lines with a fulfillment
                // line item id are kept as they are. Lines with an order line item id merge only
                // with other such lines, and sku lines merge only with lines that have no id of
                // either kind.
                if(result == true)
                {
                    //Consolidate fulfillment line-items.  This needs doing because we might have multiple order line items with the same fulfillment line item, or we might have multiple fulfillment lines with
                    //the same ID because, say, the client has information about which order the item belongs to, but the Shopify order has multiple instances of the same product on it.
                    var lineItemsToUpload = new List<FulfillmentLineItem>();
                    foreach (var line in record.LineItems)
                    {
                        if (line.FulfillmentLineItemId.HasValue)
                        {
                            lineItemsToUpload.Add(line);
                        }
                        else
                        {
                            //We need to match up sku, or line-item id to an existing line-item-id.
                            FulfillmentLineItem existingLine;
                            if (line.Id.HasValue)
                            {
                                existingLine = lineItemsToUpload.FirstOrDefault(l => l.FulfillmentLineItemId == null && l.Id == line.Id);
                            }
                            else
                            {
                                existingLine = lineItemsToUpload.FirstOrDefault(l => l.FulfillmentLineItemId == null && l.Id == null && l.Sku == line.Sku);
                            }

                            if (existingLine != null)
                            {
                                // The merged quantity is added to the first line object in place.
                                // For example, two lines with Id 5 and quantities 2 and 3 become
                                // one line with quantity 5.
                                existingLine.Quantity += line.Quantity;
                            }
                            else
                            {
                                lineItemsToUpload.Add(line);
                            }
                        }
                    }

                    //Record line item array on record.
                    record.LineItems = lineItemsToUpload.ToArray();
                }
            }

            return result;
        }

        /// <summary>
        /// Create fulfillments for a particular order.
        /// </summary>
        protected override IEnumerable<Fulfillment> ProcessRecord(Fulfillment record)
        {
            //Get the fulfillment orders for the order.
            var fulfillmentOrders = Client.ShippingAndFulfillments.GetFulfillmentOrders(record.OrderId.Value).Values;
            // Each failure below returns the input record with Success false instead of throwing,
            // so the caller always gets exactly one result.
            if (!fulfillmentOrders.Any())
            {
                LogError(record, $"There are no fulfillment orders associated with order ID {record.OrderId}");
                record.Success = false;
                return new List<Fulfillment> { record };
            }

            // LocationId was resolved during pre-validation, so a record that gave only a location
            // name is matched by its id here.
            fulfillmentOrders = fulfillmentOrders.Where(f => f.AssignedLocationId == record.LocationId);

            //Fulfillments need a matching order and location.
            if (!fulfillmentOrders.Any())
            {
                LogError(record, $"None of the fulfillment orders associated with order ID {record.OrderId} are for the location ID {record.LocationId} ");
                record.Success = false;
                return new List<Fulfillment> { record };
            }

            // Only fulfillment orders that list create_fulfillment among their supported actions
            // can take part in the post.
            fulfillmentOrders = fulfillmentOrders.Where(f => f.SupportedActions.Contains("create_fulfillment"));

            if (!fulfillmentOrders.Any())
            {
                LogError(record, $"None of the fulfillment orders associated with order ID {record.OrderId} and location ID {record.LocationId} will allow the creation of a fulfillment");
                record.Success = false;
                return new List<Fulfillment> { record };
            }

            // One post can cover lines from several fulfillment orders; AddLineToFulfillmentPost
            // groups them by fulfillment order id.
            var fulfillment = new FulfillmentPost
            {
                LineItemsByFulfillmentOrder = new List<FulfillmentLineItemByFulfillmentOrder>(),
                NotifyCustomer = record.NotifyCustomer,
                OriginAddress = record.OriginAddress
            };

            // Tracking info is attached only when at least one tracking field has a value.
            if (!string.IsNullOrEmpty(record.TrackingCompany) || (record.TrackingNumbers != null && record.TrackingNumbers.Length > 0) || (record.TrackingUrls != null && record.TrackingUrls.Length > 0))
            {
                fulfillment.TrackingInfo = new TrackingInfo();

                if (!string.IsNullOrEmpty(record.TrackingCompany))
                {
                    fulfillment.TrackingInfo.Company = record.TrackingCompany;
                }

                if (record.TrackingNumbers != null && record.TrackingNumbers.Count() > 0)
                {
                    // Only the first tracking number and the first URL are sent; any further
                    // entries are not used.
                    fulfillment.TrackingInfo.Number = record.TrackingNumbers[0];
                }

                if (record.TrackingUrls != null && record.TrackingUrls.Count() > 0)
                {
                    fulfillment.TrackingInfo.Url = record.TrackingUrls[0];
                }
            }

            if (record.LineItems != null && record.LineItems.Length > 0)
            {
                //We need to check that the fulfillment line items specified are in the fulfillment order.  We can then construct a FulfillmentPost with those items.
                var fulfilledLineItems = new List<FulfillmentLineItem>();
                // This flattened list is the pool of lines still open for allocation across the
                // chosen fulfillment orders.
                var unfulfilledLineItemsForLocation = fulfillmentOrders.SelectMany(f => f.LineItems).ToList();
                // Lines naming a fulfillment line item id are handled first, so they claim their
                // exact lines before any id or sku item is allocated from what is left.
                foreach (var fulfillmentItem in record.LineItems.Where(l => l.FulfillmentLineItemId != null))
                {
                    var lineToFulfil = unfulfilledLineItemsForLocation.FirstOrDefault(l => l.Id == fulfillmentItem.FulfillmentLineItemId);
                    // On failure the helper has already logged the error and set Success to false,
                    // so the record is returned as it is.
                    if (!AddLineToFulfillmentPost(fulfillment, lineToFulfil, fulfillmentItem.Quantity, record, $"fulfillment line item ID {fulfillmentItem.FulfillmentLineItemId}"))
                    {
                        return new List<Fulfillment> { record };
                    }

                    fulfilledLineItems.Add(fulfillmentItem);
                    // Removing the claimed line stops a later id or sku item from allocating it
                    // again.
                    unfulfilledLineItemsForLocation.Remove(lineToFulfil);
                }

                //We need to assign the line-item (order or sku) to the relevant fulfillment order line.
                foreach (var fulfillmentItem in record.LineItems.Where(l => l.FulfillmentLineItemId == null))
                {
                    //Find line(s) for the item, we need to get the ID of the item if we're processing a sku at this stage, or a list of all the order items if it's the line item id that's specified.
                    IEnumerable<long?> lineItemIds;
                    string friendlyLineIdentifier;
                    // An order line item id gives one candidate, while a sku can match several
                    // order lines, for example the same product ordered twice.
                    if(fulfillmentItem.Id != null)
                    {
                        lineItemIds = new List<long?> { fulfillmentItem.Id };
                        friendlyLineIdentifier = $"order line item ID {fulfillmentItem.Id}";
                    }
                    else
                    {
                        // The sku is resolved against the order fetched during pre-validation,
                        // because fulfillment order lines carry only the order line item id.
                        lineItemIds = _order.LineItems.Where(l => l.Sku == fulfillmentItem.Sku).Select(l => l.Id);
                        friendlyLineIdentifier = $"sku '{fulfillmentItem.Sku}'";
                    }

                    //We need to find the fulfillment order lines for the line item IDs of the given order.
                    var linesToFulfil = unfulfilledLineItemsForLocation.Where(l => lineItemIds.Contains(l.LineItemId));
                    if (!linesToFulfil.Any())
                    {
                        LogError(record, $"There are no further lines that haven't already been matched with {friendlyLineIdentifier} among the fulfillment orders for order ID {record.OrderId} and location ID {record.LocationId}");
                        record.Success = false;
                        return new List<Fulfillment> { record };
                    }

                    //We need to check on the quantities too, total up the lines to fulfil per sku.
                    var totalOfLinesToFulfill = linesToFulfil.Sum(l => l.FulfillableQuantity ?? 0);
                    // The whole request must fit before anything is allocated. For example, a
                    // quantity of 5 against lines with 3 and 4 fulfillable gives a total of 7, so
                    // 3 goes to the first line and 2 to the second, and the loop then breaks.
                    if (fulfillmentItem.Quantity <= totalOfLinesToFulfill)
                    {
                        // Pre-validation guarantees a quantity, so Value is safe to read here.
                        var quantityRemaining = fulfillmentItem.Quantity.Value;

                        foreach(var lineToFulfil in linesToFulfil)
                        {
                            // Lines already used up by earlier items are skipped.
                            if(lineToFulfil.FulfillableQuantity > 0)
                            {
                                var quantityToFulfil = Math.Min(quantityRemaining, lineToFulfil.FulfillableQuantity.Value);
                                _log.Debug($"Shopify fulfillment order item {lineToFulfil.Id} found with {friendlyLineIdentifier}, allocating a quantity of {quantityToFulfil} to this item");
                                // The amount is capped at the line's fulfillable quantity by the
                                // Math.Min above, so the helper's quantity check passes and its
                                // return value can be ignored.
                                AddLineToFulfillmentPost(fulfillment, lineToFulfil, quantityToFulfil, record, friendlyLineIdentifier);

                                quantityRemaining -= quantityToFulfil;
                                // Reducing the pooled line's quantity means a later item that
                                // matches the same line sees only what is left, even though the
                                // line stays in the pool.
                                lineToFulfil.FulfillableQuantity -= quantityToFulfil;
                                // Each allocation is recorded with its resolved fulfillment line
                                // item id, so one sku request can turn into several entries.
                                fulfilledLineItems.Add(new FulfillmentLineItem { FulfillmentLineItemId = lineToFulfil.Id, Id = lineToFulfil.LineItemId, Sku = fulfillmentItem.Sku, Quantity = quantityToFulfil });
                            }

                            if (quantityRemaining == 0)
                            {
                                //There's no sense doing any more checking.
                                break;
                            }
                        }
                    }
                    else
                    {
                        LogError(record, $"The quantity that can be fulfilled for {friendlyLineIdentifier} is {totalOfLinesToFulfill}, but the quantity specified is {fulfillmentItem.Quantity}");
                        record.Success = false;
                        return new List<Fulfillment> { record };
                    }
                }

                // The record now holds the resolved allocations; it is returned in this form only
                // if the post below throws.
                record.LineItems = fulfilledLineItems.ToArray();
            }
            else
            {
                //We fulfil each fulfillmentOrder completely
                fulfillment.LineItemsByFulfillmentOrder.AddRange(fulfillmentOrders.Select(f => new FulfillmentLineItemByFulfillmentOrder { FulfillmentOrderId = f.Id }));
            }

            //Send to Shopify.
            try
            {
                // On success Shopify's fulfillment is returned in place of the record, with
                // Success set and ExternalId copied from the input so the result can be matched to
                // its source.
                var response = Client.ShippingAndFulfillments.CreateFulfillment(fulfillment);
                response.Fulfillment.Success = true;
                response.Fulfillment.ExternalId = record.ExternalId;
                return new List<Fulfillment> { response.Fulfillment };
            }
            catch (Exception ex)
            {
                // Any exception from the post is logged against the record rather than passed on
                // to the caller.
                LogError(record, ex);
                record.Success = false;
                return new List<Fulfillment> { record };
            }
        }

        /// <summary>
        /// Checks that the line exists and can take the quantity, then adds it to the post under
        /// its fulfillment order. On failure it logs the error, sets Success to false and returns
        /// false.
        /// </summary>
        private bool AddLineToFulfillmentPost(FulfillmentPost fulfillment, FulfillmentOrderLine lineToFulfil, int? quantity, Fulfillment quaberiaFulfilment, string friendlyLineIdentifier)
        {
            if (lineToFulfil == null)
            {
                LogError(quaberiaFulfilment, $"The {friendlyLineIdentifier} was not found among the fulfillment orders for order ID {quaberiaFulfilment.OrderId} and location ID {quaberiaFulfilment.LocationId}");
                quaberiaFulfilment.Success = false;
                return false;
            }

            //Check the quantity permits us to fulfil the required quantity.
            if (quantity > lineToFulfil.FulfillableQuantity)
            {
                LogError(quaberiaFulfilment, $"The quantity that can be fulfilled for {friendlyLineIdentifier} is {lineToFulfil.FulfillableQuantity}, but the quantity specified is {quantity}");
                quaberiaFulfilment.Success = false;
                return false;
            }

            //Find fulfillment order this item is part of.
            var unfulfilledOrderItem = fulfillment.LineItemsByFulfillmentOrder.FirstOrDefault(l => l.FulfillmentOrderId == lineToFulfil.FulfillmentOrderId);
            // A group for a fulfillment order is created the first time one of its lines is added.
            if (unfulfilledOrderItem == null)
            {
                unfulfilledOrderItem = new FulfillmentLineItemByFulfillmentOrder
                {
                    FulfillmentOrderId = lineToFulfil.FulfillmentOrderId,
                    FulfillmentOrderLineItems = new List<FulfillmentOrderLineItem>()
                };
                fulfillment.LineItemsByFulfillmentOrder.Add(unfulfilledOrderItem);
            }

            var existingOrderLine = unfulfilledOrderItem.FulfillmentOrderLineItems.FirstOrDefault(l => l.Id == lineToFulfil.Id);
            // When the same fulfillment order line is reached twice, for example through two sku
            // entries, the quantities are summed so the line appears only once in the post.
            if (existingOrderLine == null)
            {
                unfulfilledOrderItem.FulfillmentOrderLineItems.Add(new FulfillmentOrderLineItem { Id = lineToFulfil.Id, Quantity = quantity });
            }
            else
            {
                //We need to combine the quantity into the same line.
                existingOrderLine.Quantity += quantity;
            }

            return true;
        }

        /// <summary>
        /// Gives a label for log messages, preferring the order name, then the order id, then the
        /// base class's label.
        /// </summary>
        protected override string GetFriendlyRecordIdentifier(Fulfillment record)
        {
            if (!string.IsNullOrEmpty(record.OrderName))
            {
                return $"fulfillment for order '{record.OrderName}'";
            }
            else if (record.OrderId != null)
            {
                return $"fulfillment for order ID '{record.OrderId}'";
            }
            else
            {
                return base.GetFriendlyRecordIdentifier(record);
            }
        }
    }
}
