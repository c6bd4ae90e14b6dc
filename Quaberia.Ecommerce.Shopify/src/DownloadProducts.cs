/*
 * Exports Shopify products with optional variant metafields, inventory levels and inventory items.
 * Initialise converts the created-after cutoff to UTC and, if inventory levels are wanted, loads
 * every location once. CountRecords and GetRecords send only the modified date and the status to
 * the API. ProcessRecords then applies the created-after rule locally for New exports. After that
 * it enriches each page's variants with inventory data, requesting up to 50 inventory item ids at
 * a time. ProcessRecord adds per-variant and per-product metafield calls. Upgrade maps the hidden
 * DownloadAll and DownloadFrom settings onto ExportSettings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Shopify.Api;
using Quaberia.Ecommerce.Shopify.Helpers;
using Quaberia.Ecommerce.Shopify.Model;
using Quaberia.Ecommerce.Shopify.Objects;

namespace Quaberia.Ecommerce.Shopify
{
    [Serializable]
    [Task("Export Products", "Workflow")]
    [HelpLink("shopify/export-products.html")]
    public class DownloadProducts : BaseDateFilterableDownloadTask<Product, ProductListResponse>
    {
        /// <summary>
        /// The API receives these lowercased: "any", "published" or "unpublished".
        /// </summary>
        public enum PublishedStatus
        {
            Any = 0,
            
            Published,
            
            Unpublished
        }
        
        [Category("Export Settings")]
        [DisplayName("Status")]
        [Description("The publish status of the products to export")]
        public PublishedStatus Status { get; set; }
        
        [Category("Export Settings")]
        [DisplayName("Export Product Meta Fields")]
        [Description("Optionally export the data within custom meta fields on Shopify products.")]
        public bool ExportMetaData { get; set; }
        
        [Category("Export Settings")]
        [DisplayName("Export Variant Meta Fields")]
        [Description("Optionally export the data within custom meta fields on Shopify variants.")]
        public bool ExportVariantMetaData { get; set; }
        
        [Category("Export Settings")]
        [DisplayName("Export Inventory Levels")]
        [Description("Optionally include inventory level information for each variant exported from Shopify.")]
        public bool ExportVariantInventory { get; set; }
        
        [Category("Export Settings")]
        [DisplayName("Export Inventory Items")]
        [Description("Optionally include inventory item information for each variant exported from Shopify.")]
        public bool ExportVariantInventoryItems { get; set; }
        
        /// <summary>
        /// Hidden from the property grid; within this file it is read only by Upgrade.
        /// </summary>
        [Browsable(false)]
        public bool DownloadAll { get; set; }

        [Browsable(false)] 
        public DateTime DownloadFrom { get; set; }
        
        /// <summary>
        /// Created-after cutoff in UTC, set in Initialise and compared against UTC product and
        /// variant dates in ProcessRecords.
        /// </summary>
        private DateTime _createdDate;
        /// <summary>
        /// Filled in Initialise only when ExportVariantInventory is on; the inventory-level loop
        /// reads it only under the same flag.
        /// </summary>
        private List<Location> _locations;
           
        public DownloadProducts()
            : base("products")
        {
            Name = "Export Products";
            Status = PublishedStatus.Any;
            DownloadAll = false;
            DownloadFrom = DateTime.Now;
            ExportMetaData = false;
            ExportVariantMetaData = false;
            ExportVariantInventory = false;
            ExportVariantInventoryItems = false;
        }
        
        protected override void Initialise()
        {
            // ConvertTimeToUtc treats an Unspecified DateTime as local time, so the stored created
            // date is read as local.
            _createdDate = TimeZoneInfo.ConvertTimeToUtc(ExportSettings.DateTimeCreated);

            if (ExportVariantInventory)
            {
                // Loading every location page once per run lets each inventory level be matched to
                // its location without further calls.
                _locations = PaginationHelper.GetAllPages<Location, LocationListResponse>(Client, c => c.Inventory.GetLocations());
            }
        }

        protected override int? CountRecords()
        {
            // New also sends the modified date to the API, because created-after
            // filtering is done locally in ProcessRecords.
            if (ExportSettings.ExportType == ExportTypeEnum.Modified || ExportSettings.ExportType == ExportTypeEnum.New)
            {
                return Client.Products.GetProductCount(default(DateTime?), TimeZoneInfo.ConvertTimeToUtc
                    (ExportSettings.DateTimeModified), Status.ToString().ToLower()).Count;
            }
            
            // All sends no date filter, only the status.
            return Client.Products.GetProductCount(default(DateTime?), default(DateTime?), Status.ToString().ToLower()).Count;
        }
        
        protected override ProductListResponse GetRecords()
        {
            if (ExportSettings.ExportType == ExportTypeEnum.Modified || ExportSettings.ExportType == ExportTypeEnum.New)
            {
                return Client.Products.GetProducts(PageSize, default(DateTime?), TimeZoneInfo.ConvertTimeToUtc
                    (ExportSettings.DateTimeModified), Status.ToString().ToLower());
            }
            
            return Client.Products.GetProducts(PageSize, default(DateTime?), default(DateTime?), Status.ToString().ToLower());
        }
        
        protected override List<Product> GetRecordsById(List<long> ids)
        {
            // Explicit ids are fetched without a status or date filter, so requested products are
            // returned whatever Status is set to.
            return Client.Products.GetProducts(PageSize, default(DateTime?), default(DateTime?), default(string), ids).Products;
        }
        
        protected override void ProcessRecords(List<Product> records)
        {
            // The Shopify API doesn't allow us to filter by 'created after', so we must manually check it here.
            if (ExportSettings.ExportType == ExportTypeEnum.New && !RecordIds.HasValue)
            {
                // After RemoveAt the next product shifts into index i, so i is decremented so that
                // product is not skipped.
                for (int i = 0; i < records.Count(); i++)
                {
                    var p = records[i];

                    // Remove products that don't have a 'Created At' after
                    // the last export time, or a variant that fulfills this.
                    if (p.CreatedAt.HasValue && p.CreatedAt.Value.ToUniversalTime() < _createdDate)
                    {
                        // Example: cutoff 10:00 UTC, product created 09:00 with variants created
                        // 08:00 and 11:00; the product stays with only the 11:00 variant.
                        var variants = p.Variants?
                            .Where(v => v.CreatedAt.HasValue && v.CreatedAt.Value.ToUniversalTime() >= _createdDate)
                            .ToList();

                        if (variants == null || !variants.Any())
                        {
                            // Remove the item as our wish to export it
                            // as 'Created After' isn't granted.
                            ProcessCreatedDate(p.CreatedAt);
                            // Dropped products still pass their created, updated and variant
                            // created dates to the base handlers, just as ProcessRecord does for
                            // exported ones.
                            ProcessUpdatedDate(p.UpdatedAt);

                            if (p.Variants != null)
                            {
                                foreach (var variant in p.Variants)
                                {
                                    ProcessCreatedDate(variant.CreatedAt);
                                }
                            }

                            records.RemoveAt(i);
                            i--;
                            continue;
                        }

                        // Only older products are trimmed this way; products created on or after
                        // the cutoff, or with no CreatedAt, keep all their variants.
                        p.Variants = variants.ToArray();
                    }
                }
            }
            
            if (ExportVariantInventory || ExportVariantInventoryItems)
            {
                // These are deferred queries, re-run at each Count, Skip or FirstOrDefault. They
                // yield the same variant objects held by records, so the assignments below change
                // the exported products.
                var variants = records.Where(p => p.Variants != null).SelectMany(p => p.Variants);
                var inventoryItemIds = variants.Where(v => v.InventoryItemId != null)
                    .Select(v => v.InventoryItemId.Value);
                
                // Example: 120 inventory item ids give chunks starting at 0, 50 and 100, with 50,
                // 50 and 20 ids.
                for (int i = 0; i < inventoryItemIds.Count(); i += 50)
                {
                    var chunk = inventoryItemIds.Skip(i).Take(50);
                    
                    if (ExportVariantInventory)
                    {
                        // The first request asks for up to 250 levels for the chunk. Later pages
                        // follow the next link until none is returned.
                        var hasMorePages = true;
                        string nextPage = null;
                    
                        while (hasMorePages)
                        {
                            var inventoryResponse = nextPage == null
                                ? Client.Inventory.GetInventoryLevels(250, chunk)
                                : PaginationHelper.GetNextPage<InventoryLevel, InventoryLevelListResponse>(Client, nextPage);
                            
                            // The client's last Link header is read after each request to decide
                            // whether another page exists.
                            nextPage = Client.LastLinkHeader?.Next;
                            hasMorePages = nextPage != null;
                            
                            foreach (var inventory in inventoryResponse.InventoryLevels)
                            {
                                // Location stays null if the level's location id is not among the
                                // locations loaded in Initialise.
                                inventory.Location = _locations.FirstOrDefault(l => l.Id == inventory.LocationId);
                                // If two variants share an inventory item id, only the first one
                                // receives the level.
                                var variant = variants.FirstOrDefault(v => v.InventoryItemId == inventory.InventoryItemId);
                                
                                if (variant != null)
                                {
                                    if (variant.InventoryLevels == null)
                                    {
                                        variant.InventoryLevels = new List<InventoryLevel>();
                                    }
                                    
                                    variant.InventoryLevels.Add(inventory);
                                }
                            }
                        }
                    }
                    
                    if (ExportVariantInventoryItems)
                    {
                        // One request per chunk with a limit of 50, the chunk size, so no paging
                        // is done for inventory items.
                        var inventoryItems = Client.Inventory.GetInventoryItems(50, chunk);

                        foreach (var inventoryItem in inventoryItems.InventoryItems)
                        {
                            // Items without an Id cannot be matched to a variant and are skipped.
                            if (inventoryItem.Id != null)
                            {
                                var variant = variants.FirstOrDefault(v => v.InventoryItemId == inventoryItem.Id);

                                if (variant != null)
                                {
                                    variant.InventoryItem = inventoryItem;
                                }
                            }
                        }
                    }
                }
            }
        }
        
        protected override void ProcessRecord(Product record)
        {
            // The base class handles the product itself; the variants' created dates are passed on
            // here as well.
            base.ProcessRecord(record);

            if (record.Variants != null)
            {
                foreach (var variant in record.Variants)
                {
                    ProcessCreatedDate(variant.CreatedAt);

                    if (ExportVariantMetaData)
                    {
                        if (variant.Id != null)
                        {
                            // One extra API call per variant when enabled; variants without an Id
                            // get no metafields.
                            variant.MetaFields = Client.MetaFields.GetMetaFields("variants", variant.Id.Value).MetaFields;
                        }
                    }
                }
            }
            
            if (ExportMetaData)
            {
                if (record.Id != null)
                {
                    // One extra API call per product when enabled.
                    record.MetaFields = Client.MetaFields.GetMetaFields("products", record.Id.Value).MetaFields;
                }
            }
        }
        
        public override void Upgrade(Version serializedVersion)
        {
            // Settings saved before this version used DownloadAll and DownloadFrom; they are
            // converted to All, or to Modified with DownloadFrom as the modified date.
            var upgradeVersion = new Version(2021, 5, 1);

            if (ShouldUpgrade(serializedVersion, upgradeVersion))
            {
                // A new ExportSettings object replaces the old one, so nothing else from the
                // previous settings is carried over.
                ExportSettings = new ExportSettings
                {
                    ExportType = DownloadAll ? ExportTypeEnum.All : ExportTypeEnum.Modified,
                    DateTimeModified = DownloadFrom
                };
            }
        }
    }
}
