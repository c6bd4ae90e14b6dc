using RestSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using Quaberia.Ecommerce.Shopify.Model;

namespace Quaberia.Ecommerce.Shopify.Api
{
    /// <summary>
    /// Represents the inventory and location API.
    /// </summary>
    public class InventoryApi : BaseApi
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="InventoryApi"/> class.
        /// </summary>
        /// <param name="apiClient">The API client.</param>
        public InventoryApi(ShopifyRestApiClient apiClient) : base(apiClient) { }

        /// <summary>
        /// Retrieves a list of inventory items.
        /// </summary>
        /// <param name="limit">The maximum number of results to show (default: 50, maximum: 250).</param>
        /// <param name="ids">Retrieve only specific inventory items by their IDs. Use a comma-separated list to get multiple inventory items.</param>
        /// <returns></returns>
        public InventoryItemListResponse GetInventoryItems(int? limit = null, IEnumerable<long> ids = null)
        {
            var parameters = new List<Parameter>();

            if (limit.HasValue)
            {
                parameters.Add(new QueryParameter("limit", limit.Value.ToString()));
            }

            if ((ids != null) && (ids.Count() > 0))
            {
                parameters.Add(new QueryParameter("ids", String.Join(",", ids)));
            }

            return ApiClient.Get<InventoryItemListResponse>("inventory_items.json", parameters);
        }

        /// <summary>
        /// Modifies an inventory item.
        /// </summary>
        /// <param name="inventoryItem">The inventory item.</param>
        /// <returns>A modified inventory item.</returns>
        public Inventory UpdateInventoryItem(InventoryItem inventoryItem)
        {
            // The request is wrapped in the same envelope type that the response is read into.
            var request = new Inventory { InventoryItem = inventoryItem };

            // The path is built from inventoryItem.Id, so a null item throws before any request is
            // made.
            return ApiClient.Put<Inventory, Inventory>($"inventory_items/{inventoryItem.Id}.json", request);
        }

        /// <summary>
        /// Gets a list of inventory levels.
        /// </summary>
        /// <param name="limit">The maximum number of results to show (default: 50, maximum: 250).</param>
        /// <param name="inventoryItemIds">Get inventory levels associated with the specified inventory items. Use a comma-separated list to get multiple inventory levels.</param>
        /// <param name="locationIds">Get inventory levels associated with the specified locations. Use a comma-separated list to get multiple inventory levels.</param>
        /// <param name="updatedAtMin">Get inventory levels that have been updated after the specified date and time.</param>
        /// <returns>A list of inventory levels.</returns>
        public InventoryLevelListResponse GetInventoryLevels(int? limit = null, IEnumerable<long> inventoryItemIds = null, IEnumerable<long> locationIds = null, DateTime? updatedAtMin = null)
        {
            var parameters = new List<Parameter>();

            if (limit.HasValue)
            {
                parameters.Add(new QueryParameter("limit", limit.Value.ToString()));
            }

            // Item and location id filters can be combined, and each is joined into one
            // comma-separated value.
            if ((inventoryItemIds != null) && (inventoryItemIds.Count() > 0))
            {
                parameters.Add(new QueryParameter("inventory_item_ids", String.Join(",", inventoryItemIds)));
            }

            if ((locationIds != null) && (locationIds.Count() > 0))
            {
                parameters.Add(new QueryParameter("location_ids", String.Join(",", locationIds)));
            }

            if (updatedAtMin.HasValue)
            {
                parameters.Add(new QueryParameter("updated_at_min", updatedAtMin.Value.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", System.Globalization.CultureInfo.InvariantCulture)));
            }

            return ApiClient.Get<InventoryLevelListResponse>("inventory_levels.json", parameters);
        }

        /// <summary>
        /// Sets the inventory level of an inventory item at a location.
        /// </summary>
        /// <param name="inventoryLevel">The inventory level.</param>
        /// <returns>An inventory item with a new inventory level.</returns>
        public Inventory SetInventoryLevel(InventoryLevel inventoryLevel)
        {
            // The level object is posted without an envelope, unlike the other writes, while the
            // reply is read as an Inventory envelope.
            return ApiClient.Post<InventoryLevel, Inventory>($"inventory_levels/set.json", inventoryLevel);
        }

        /// <summary>
        /// Gets a list up to 250 of a shop’s locations.
        /// </summary>
        /// <returns>A list of locations.</returns>
        public LocationListResponse GetLocations()
        {
            // No limit is sent, so the number of locations returned is whatever the server returns
            // by default.
            return ApiClient.Get<LocationListResponse>($"locations.json");
        }
    }
}
