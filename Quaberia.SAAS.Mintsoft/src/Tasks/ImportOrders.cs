/*
 * Imports orders as a workflow task by filling the hooks of its base import task. These hooks give
 * the resource path, a display name per record, how a request is executed and its result read, and
 * per-record preparation. Preparation runs the base step first. It then gives items a warehouse ID
 * by matching on name or code against WarehouseCache. Remaining items get the order's own
 * WarehouseID.
 */
using System.Linq;
using RestSharp;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Mintsoft.API.Model.Order;
using Quaberia.SAAS.Mintsoft.Enums;
using Quaberia.SAAS.Mintsoft.API;
using Order = Quaberia.SAAS.Mintsoft.Model.Order;

namespace Quaberia.SAAS.Mintsoft.Tasks;

[Task("Import Orders", "Workflow")]
[HelpLink("Import Orders")]
public class ImportOrders : BaseMintsoftImportModelWithItemsTask<Order, OrderItem, OrderResponse>
{
    public ImportOrders()
    {
        Name = "Import Orders";
    }

    protected override string Resource => "/api/Order";

    /// <summary>
    /// Orders are named by OrderNumber when it is set, e.g. "SO-1001"; a null or empty number falls
    /// back to the base identifier.
    /// </summary>
    protected override string GetFriendlyIdentifier(Order record)
    {
        if (!string.IsNullOrEmpty(record.OrderNumber)) return record.OrderNumber;
        return base.GetFriendlyIdentifier(record);
    }

    /// <summary>
    /// PUT and POST replies differ in shape. A PUT is read as MintsoftOrderResponse and its first
    /// element is returned, while a POST is read as a single OrderResponse. Other methods, a null
    /// body or an empty PUT result give null.
    /// </summary>
    protected override OrderResponse Import(MintsoftRestRequest request)
    {
        switch (request.Method)
        {
            case Method.Put:
            {
                var response = Client.Execute<MintsoftOrderResponse>(request);
                if (response is { Data: not null } && response.Data.Any()) return response.Data[0];
                break;
            }
            case Method.Post:
            {
                var response = Client.Execute<OrderResponse>(request);
                if (response is { Data: not null }) return response.Data;
                break;
            }
        }

        return null;
    }

    /// <summary>
    /// Nothing to do once an order has been sent.
    /// </summary>
    protected override void PostImport(Order record, OrderResponse response)
    {
    }

    protected override void PrepareRecord(Order record)
    {
        base.PrepareRecord(record);

        // Warehouse work is skipped when every item already has a WarehouseID, and also when the
        // order has no items.
        if (record.Items.Any(i => !i.WarehouseID.HasValue))
        {
            // If any item asks to match on name or code, those items are resolved here. Items
            // without a WarehouseID and without matching criteria are handled by the fallback below.
            if(record.Items.Any(i => i.Warehouse is not null && i.MatchWarehouseOn is MatchWarehouseOn.Name or MatchWarehouseOn.Code))
            {
                // Items that name a warehouse and match on Name or Code are resolved here even if
                // they already carry a WarehouseID, so a match replaces a supplied ID.
                foreach(var orderItem in record.Items.Where(i => i.Warehouse is not null && i.MatchWarehouseOn is MatchWarehouseOn.Name or MatchWarehouseOn.Code))
                {
                    var matchWarehouseOn = orderItem.MatchWarehouseOn;
                    switch(matchWarehouseOn)
                    {
                        case MatchWarehouseOn.Name:
                        {
                            // Example: if the cache holds a warehouse with ID 3 and Name "Main",
                            // an item whose Warehouse.Name is "Main" gets WarehouseID 3. With
                            // "Spare" and no match, it takes the order's WarehouseID, which may be
                            // null.
                            if(WarehouseCache.Any(w => w.Name == orderItem.Warehouse.Name)) 
                            {
                                // When several cached warehouses share the name, the first in
                                // cache order wins; == makes the comparison case-sensitive.
                                orderItem.WarehouseID = WarehouseCache.Where(w => w.Name == orderItem.Warehouse.Name).First().ID;
                                Log.Debug($"The WarehouseID for item with SKU, '{orderItem.SKU}', has been set to {orderItem.WarehouseID}.");
                            }
                            else
                            {
                                orderItem.WarehouseID = record.WarehouseID;
                                Log.Debug($"There was no warehouse matching the criteria, '{matchWarehouseOn} = \"{orderItem.Warehouse.Name}\"', so the warehouse from the order will be applied. The WarehouseID for item with SKU, '{orderItem.SKU}', has been set to {orderItem.WarehouseID}.");
                            }
                            break;
                        }
                        case MatchWarehouseOn.Code:
                        {
                            if(WarehouseCache.Any(w => w.Code == orderItem.Warehouse.Code)) 
                            {
                                orderItem.WarehouseID = WarehouseCache.Where(w => w.Code == orderItem.Warehouse.Code).First().ID;
                                Log.Debug($"The WarehouseID for item with SKU, '{orderItem.SKU}', has been set to {orderItem.WarehouseID}.");
                            }
                            else
                            {
                                orderItem.WarehouseID = record.WarehouseID;
                                Log.Debug($"There was no warehouse matching the criteria, '{matchWarehouseOn} = \"{orderItem.Warehouse.Code}\"', so the warehouse from the order ({record.WarehouseID}) will be applied to the item with sku, '{orderItem.SKU}'.");
                            }
                            break;
                        }
                        // Not reached, as the filter above admits only Name and Code.
                        default:
                            break;
                    }
                }
            }
            {
                // Every item without a WarehouseID and without matching criteria inherits the
                // order's warehouse.
                foreach(var orderItem in record.Items.Where(i => !i.WarehouseID.HasValue && !(i.Warehouse is not null && i.MatchWarehouseOn is MatchWarehouseOn.Name or MatchWarehouseOn.Code)))
                {
                    // Runs after the matching pass and skips every item that has matching
                    // criteria. A matched item left null by a null order WarehouseID stays null,
                    // and a null order WarehouseID leaves these items null too.
                    orderItem.WarehouseID = record.WarehouseID;
                    Log.Debug($"There was no WarehouseID provided and there was no matching criteria provided, so the warehouse from the order ({record.WarehouseID}) will be applied to the item with sku, '{orderItem.SKU}'.");
                }
                
            }
            
        }
    }
}
