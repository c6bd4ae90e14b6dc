using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core;
using Quaberia.Ecommerce.Shopify.Api;
using Quaberia.Ecommerce.Shopify.Helpers;
using Quaberia.Ecommerce.Shopify.Model;

namespace Quaberia.Ecommerce.Shopify
{
    /// <summary>
    /// Imports inventory items and levels, resolving SKUs to inventory item ids through the truth
    /// table when UpdateTruth is on.
    /// </summary>
    [Serializable]
    [TaskAttribute("Import Inventory", "Workflow")]
    [HelpLink("shopify/import-inventory-updates.html")]
    public class UploadInventory : BaseUploadTask<Inventory>
    {
        [Category("Import Settings"), DisplayName("Lookup Inventory Id's")]
        [Description("Optionally update truth records to represent a match between SKU and inventory item ID's in Shopify.")]
        public bool UpdateTruth { get; set; }
        
        [Category("Import Settings"), DisplayName("Lookup Inventory Id's From")]
        [Description("The truth table will be updated with any products created or modified since this time. This setting will automatically update each time the task runs.")]
        public DateTime UpdateTruthFrom { get; set; }

        public UploadInventory() : base("inventory")
        {
            Name = "Import Inventory";
            UpdateTruth = true;
            UpdateTruthFrom = new DateTime(2000, 1, 1);
        }

        /// <summary>
        /// Rebuilds location truth records on every run, then optionally refreshes the SKU to
        /// inventory item mappings.
        /// </summary>
        protected override void Initialise()
        {
            Parent.Log.Debug("Refreshing the Shopify inventory locations stored in the truth table", LogLevelEnum.Task);
            //Refresh the locations truth table
            var locationName = typeof(Location).FullName;
            // All existing location records are deleted first, so locations removed from the store
            // no longer match by name.
            var truthRecords = ((ITruthConnection)RunTime.Truth).GetTruthRecords(id: null, internalId: null, externalId: null, typeName: locationName, compositeKey: null, purge: null, workflowId: Parent.Id);
            if (truthRecords != null && truthRecords.Count > 0)
            {
                foreach (var truthRecord in truthRecords)
                {
                    ((ITruthConnection)RunTime.Truth).DeleteTruthRecord(id: null, internalId: truthRecord.InternalId, externalId: truthRecord.ExternalId, typeName: truthRecord.Type, compositeKey: null, purge: null, workflowId: Parent.Id);
                }
            }

            foreach (var location in PaginationHelper.GetAllPages<Location, LocationListResponse>(Client, c => c.Inventory.GetLocations()))
            {
                var internalId = location.Id?.ToString();

                //Record doesn't have a name, they will be unable to use all features of the task.
                if (!string.IsNullOrEmpty(location.Name))
                {
                    // Locations are looked up by name, so two locations sharing a name map to
                    // whichever was written last.
                    var existing = ((ITruthConnection)RunTime.Truth).GetTruthRecord(id: null, internalId: null, externalId: location.Name, typeName: locationName, compositeKey: null, purge: null, workflowId: Parent.Id);
                    if (existing != null)
                    {
                        //There is a location with this name already.
                        if (existing.InternalId != internalId)
                        {
                            //Won't be any problems with the truth, but we can let them know about it.
                            Parent.Log.Warning($"The location '{location.Name}' seems to be duplicated on the product variants with ID {internalId} and {existing.InternalId} in Shopify. This can cause unexpected behaviour in the task.");
                            //We should probably still ensure we use the latest between these two
                            RunTime.Truth.UpsertWithInternalId(locationName, internalId, location.Name, Parent.Id);
                        }
                    }
                    else
                    {
                        //New location, add it to the truth
                        RunTime.Truth.InsertRecord(locationName, internalId, location.Name, string.Empty, Parent.Id, false);
                    }
                }
                else if (RunTime.Truth.RecordExistsWithInternalId(locationName, internalId.ToString(), Parent.Id)) 
                {
                    //If there was no name, ensure there is no existing truth record
                    RunTime.Truth.DeleteWithInternalId(new Location(), internalId, Parent.Id);
                }
            }
            
            
            //If we are trying to update the truth between sku and inventory item id
            if (UpdateTruth)
            {
                Parent.Log.Debug($"Updating truth table with products modified since {UpdateTruthFrom}", LogLevelEnum.Task);
                //Hold the page info for calling the next page of the products endpoint
                var pageInfo = (string)null;
                //Do we have more records to download to find inventory item id's
                var getData = true;
                //Store the latest modified date of all the products we will retrieve
                var latestUpdate = UpdateTruthFrom.ToUniversalTime();
                // Dates at or before the minimum are clamped to it before the first request.
                var minimumDate = new DateTime(2000, 1, 1);
                ProductListResponse products = null;

                if (UpdateTruthFrom <= minimumDate)
                {
                    UpdateTruthFrom = minimumDate;
                }

                var fields = new List<string>(){ "id", "variants", "updated_at" };

                while (getData)
                {
                    if (pageInfo == null)
                    {
                        // Only the first page takes the date filter; later pages follow the link
                        // header cursor.
                        products = Client.Products.GetProducts(limit: Consts.Api.ResultsPerPage, updatedAtMin: UpdateTruthFrom.ToUniversalTime(), fields: fields);
                    }
                    else
                    {
                        products = PaginationHelper.GetNextPage<Product, ProductListResponse>(Client, pageInfo);
                    }
                    // Loop ends when the response has no next link.
                    pageInfo = Client.LastLinkHeader?.Next;
                    getData = pageInfo != null;

                    foreach (var product in products.Products)
                    {
                        foreach (var variant in product.Variants)
                        {
                            TruthHelper.HandleTruth(Parent.Id, new Inventory(), variant.InventoryItemId?.ToString(), variant.Sku, true);
                        }

                        //If the product has a later updated date, set this as the new modified date
                        if (product.UpdatedAt.HasValue && product.UpdatedAt > latestUpdate)
                        {
                            // Saved one second past the newest update so the next run skips
                            // products already seen.
                            latestUpdate = product.UpdatedAt.Value.AddSeconds(1);
                        }
                    }
                }
                // Stored in local time to match how the setting is shown.
                UpdateTruthFrom = latestUpdate.ToLocalTime();
            }
        }

        #region Validate, Filter & Process
        /// <summary>
        /// Determines whether the task should process the input record.
        /// </summary>
        /// <param name="record">The record being inputted into the task.</param>
        /// <returns>Failure - will not allow the task to process the given record, Success - task will attempt to process the record</returns>
        protected override bool PreValidateRecord(Inventory record)
        {
            // A record needs at least one part; when both are present, their item ids and SKUs
            // must agree.
            if (record.InventoryItem == null && record.InventoryLevel == null)
            {
                LogError(record, "You must provide an inventory_item or inventory_level");
                return false;
            }

            if (record.InventoryItem != null && record.InventoryLevel != null)
            {
                if (record.InventoryItem.Id != record.InventoryLevel.InventoryItemId)
                {
                    LogError(record, "The inventory item and inventory level must both have the same item ID");
                    return false;
                }

                if (record.InventoryItem.Sku != record.InventoryLevel.Sku)
                {
                    LogError(record, "The inventory item and inventory level must both have the same SKU");
                    return false;
                }
            }

            if (record.InventoryItem != null)
            {
                // Without an id, a SKU is required and lookup must be on, since the id will come
                // from the truth table.
                if (record.InventoryItem.Id == null)
                {
                    if (!UpdateTruth)
                    {
                        LogError(record, "An id must be provided for the inventory item when Lookup Inventory Id's is false.");
                        return false;
                    }

                    if (String.IsNullOrEmpty(record.InventoryItem.Sku))
                    {
                        LogError(record, "A sku or id must be provided for the inventory item");
                        return false;
                    }
                }
            }

            if (record.InventoryLevel != null)
            {
                if (!record.InventoryLevel.Available.HasValue)
                {
                    LogError(record, "You must provide an available value for the inventory level");
                    return false;
                }

                // A location name is turned into an id through the location records built in
                // Initialise.
                if (record.InventoryLevel.LocationId == null)
                {
                    if (!String.IsNullOrEmpty(record.InventoryLevel.LocationName))
                    {
                        var locationId = RunTime.Truth.GetInternalId(typeof(Location).FullName, record.InventoryLevel.LocationName, Parent.Id);

                        if (!String.IsNullOrEmpty(locationId) && Int64.TryParse(locationId, out long id))
                        {
                            record.InventoryLevel.LocationId = id;
                        }
                        else
                        {
                            LogError(record, $"No location with name '{record.InventoryLevel.LocationName}' was found in Shopify");
                            return false;
                        }
                    }
                    else
                    {
                        LogError(record, "A location name or id must be provided for the inventory level");
                        return false;
                    }

                }

                //Inventory item Id is null
                if (record.InventoryLevel.InventoryItemId == null)
                {
                    if (!UpdateTruth)
                    {
                        LogError(record, "An inventory_item_id must be provided for the inventory level when Lookup Inventory Id's is false.");
                        return false;
                    }

                    if (string.IsNullOrEmpty(record.InventoryLevel.Sku))
                    {
                        LogError(record, "A sku or inventory_item_id must be provided for the inventory level");
                        return false;
                    }
                }
            }
            
            return true;
        }

        /// <summary>
        /// Gets the payloads to be posted/put to Shopify.
        /// </summary>
        /// <returns> A enumerator of dynamic payloads</returns> 
        protected override IEnumerable<Inventory> ProcessRecord(Inventory record)
        {
            //If we aren't looking up the inventory item id's just send whatever comes through
            if (UpdateTruth == false)
            {
                record.Success = UpdateInventory(record);
                yield return record;
            }
            else
            {
                //Search the truth table for matches between id's and sku's
                var results = ((ITruthConnection)RunTime.Truth).GetTruthRecords(Parent.Id, internalId: null, externalId: record.InventoryLevel?.Sku ?? record.InventoryItem?.Sku, typeName: record.GetType().FullName, compositeKey: null, purge: null, workflowId: Parent.Id);
                if (results != null)
                {
                    foreach (var result in results)
                    {
                        //If we have a matching record of inventory item id
                        if (!string.IsNullOrEmpty(result.InternalId) && Int64.TryParse(result.InternalId, out long invItemId))
                        {
                            //Clone the record to avoid incorrect id's if there are multiple sku's
                            var recordClone = record.Clone();

                            if (recordClone.InventoryItem != null)
                            {
                                recordClone.InventoryItem.Id = invItemId;
                            }

                            if (recordClone.InventoryLevel != null)
                            {
                                recordClone.InventoryLevel.InventoryItemId = invItemId;
                            }

                            recordClone.Success = UpdateInventory(recordClone, result);

                            yield return recordClone;
                        }
                        else 
                        {
                            // The unparseable mapping is deleted so the next Initialise can look
                            // the SKU up again.
                            LogError(record, $"The inventory item id '{result.InternalId}' could not be parsed. The truth record will be removed for this sku '{result.ExternalId}'.");
                            RunTime.Truth.DeleteWithInternalAndExternalId(result.InternalId, result.ExternalId, Parent.Id);
                            //We are continuing to process this record since we will remove the bad truth and re-look it up in the next run of this task
                            yield return record;
                        }
                    }
                }
                else
                {
                    // Reports the level SKU, or the item SKU when there is no level.
                    LogError(record, $"No variant with sku '{record.InventoryLevel?.Sku ?? record.InventoryItem?.Sku}' was found in Shopify");
                    record.Success = false;
                    yield return record;
                }
            }
        }

        protected override string Root()
        {
            return "inventory_collection";
        }

        /// <summary>
        /// Updates the item first and sets the level only if that succeeded; a "Not Found" during
        /// lookup deletes the mapping that led there.
        /// </summary>
        private bool UpdateInventory(Inventory record, TruthRecord truthRecord = null)
        {
            var success = true;
            //First if we have an inventory item, do a put request to that item            
            if (record.InventoryItem != null)
            {
                try
                {
                    // The item the store returns replaces the input item.
                    record.InventoryItem = Client.Inventory.UpdateInventoryItem(record.InventoryItem).InventoryItem;
                }
                catch (Exception e)
                {
                    success = false;
                    //Remove the truth and log the error
                    if (UpdateTruth && e.Message.Equals("Not Found"))
                    {
                        LogError(record, $"The inventory item id '{truthRecord.InternalId}' could not be found in Shopify. The truth record will be removed for this sku '{truthRecord.ExternalId}'.");
                        RunTime.Truth.DeleteWithInternalAndExternalId(truthRecord.InternalId, truthRecord.ExternalId, Parent.Id);
                    }
                    else
                    {
                        LogError(record, $"Inventory item update failed: {e.Message}.");
                    }
                }
            }

            if (success && record.InventoryLevel != null)
            {
                try
                {
                    //Then if we have an inventory level, do the post request to set it for Shopify to add/remove/set depending on which
                    Client.Inventory.SetInventoryLevel(record.InventoryLevel);
                }
                catch (Exception e)
                {
                    success = false;
                    //Remove the truth and log the error
                    if (UpdateTruth && e.Message.Equals("Not Found"))
                    {
                        LogError(record, $"The inventory item id '{truthRecord.InternalId}' could not be found in Shopify. The truth record will be removed for this sku '{truthRecord.ExternalId}'.");
                        RunTime.Truth.DeleteWithInternalAndExternalId(truthRecord.InternalId, truthRecord.ExternalId, Parent.Id);
                    }
                    else
                    {
                        LogError(record, $"Inventory level update failed: {e.Message}.");
                    }
                }
            }

            return success;
        }
        #endregion

        /// <summary>
        /// Prefers the level SKU over the item SKU and adds the item id when known.
        /// </summary>
        protected override string GetFriendlyRecordIdentifier(Inventory record)
        {
            if (!string.IsNullOrEmpty(record.InventoryLevel?.Sku))
            {
                if (record.InventoryLevel.InventoryItemId != null)
	            {
	                return $"inventory for sku '{record.InventoryLevel.Sku}' (inventory item ID: {record.InventoryLevel.InventoryItemId})";
	            }
	            else
	            {
	                return $"inventory for sku '{record.InventoryLevel.Sku}'";
	            }
            }
            else if (!string.IsNullOrEmpty(record.InventoryItem?.Sku))
            {
                if (record.InventoryItem.Id != null)
                {
                    return $"inventory for sku '{record.InventoryItem.Sku}' (inventory item ID: {record.InventoryItem.Id})";
                }
                else
                {
                    return $"inventory for sku '{record.InventoryItem.Sku}'";
                }
            }
            else
            {
                return base.GetFriendlyRecordIdentifier(record);
            }
        }
    }
}
