/*
 * Imports items through BaseImportTask, matching existing items by number, and imports each item's
 * default dimensions as child records. Initialise creates an item category lookup and a default
 * dimension lookup, and Deinitialise drops them. PrepareRecordForImport resolves the item category
 * id, optionally creating the category when AutoCreateItemCategories is true. It then returns a
 * copy without the category and dimension objects. ImportChildRecords sends each default dimension
 * under the imported item and collects the returned records. PrepareRecordForSerialization puts
 * the original category back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Lookup;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Tasks
{
    // Web Service: /api/v2.0/items

    [Task("Import Items", TaskCategory.Workflow)]
    [HelpLink("https://docs.integration-platform.example/workflow/documentation/dynamics-365-business-central/import-items.html")]
    public class ImportItems : BaseImportTask<Model.Item, ApiClient.ItemApi, ByNumberLookup<Model.Item, ApiClient.ItemApi>>
    {
        // Task Variables

        private ItemCategoryLookup _itemCategoryLookup;
        private DefaultDimensionLookup _defaultDimensionLookup;

        // Task Settings

        [Category("Import Settings")]
        [DisplayName("Auto Create Item Categories")]
        [Description("Set to true to automatically create new item categories if they do not exist in Dynamics 365 Business Central.")]
        public bool AutoCreateItemCategories { get; set; }

        public ImportItems() : base("items")
        {
            Name = "Import Items";

            PreventReprocessing = false;

            // Off by default, so unknown categories are not created unless this is enabled.
            AutoCreateItemCategories = false;
        }

        // BaseImportTask

        protected override void Initialise()
        {
            _itemCategoryLookup = new ItemCategoryLookup(Client.ItemCategories);
            _defaultDimensionLookup = new DefaultDimensionLookup(Client.ItemDefaultDimentionsApi);
        }

        protected override void Deinitialise()
        {
            _itemCategoryLookup = null;
            _defaultDimensionLookup = null;
        }

        protected override ApiClient.ItemApi GetApi()
        {
            return Client.Items;
        }

        protected override ByNumberLookup<Model.Item, ApiClient.ItemApi> GetLookup(ApiClient.ItemApi api)
        {
            return new ByNumberLookup<Model.Item, ApiClient.ItemApi>(api);
        }

        protected override Model.Item PrepareRecordForImport(Model.Item record)
        {
            // The category is resolved only when neither an id nor a code is given. A record that
            // already has ItemCategoryCode passes through this step untouched.
            if (!record.ItemCategoryId.HasValue && string.IsNullOrEmpty(record.ItemCategoryCode))
            {
                // The last argument is the inverse of AutoCreateItemCategories, so the lookup is
                // told whether a creation step may follow.
                record.ItemCategoryId = _itemCategoryLookup.GetIdAsGuid(record.ItemCategory, Parent.Log, !AutoCreateItemCategories);

                // Creation needs three things: no id found, creation allowed, and a nested
                // category to create from. With a null ItemCategory, the id simply stays null.
                if (!record.ItemCategoryId.HasValue && AutoCreateItemCategories && record.ItemCategory != null)
                {
                    record.ItemCategory = AutoCreateRecord<Model.ItemCategory, ApiClient.ItemCategoryApi, ItemCategoryLookup>(record.ItemCategory, Client.ItemCategories, _itemCategoryLookup);
                    // The created category's Id string is parsed as a GUID, and new Guid throws if
                    // that string is null or not GUID text.
                    record.ItemCategoryId = new Guid(record.ItemCategory.Id);
                }
            }

            // The resolved ItemCategoryId is already on record, so the copy carries it. The nested
            // category and dimension objects are cleared from the copy.
            var recordToBeImported = (Model.Item)record.ShallowCopy();

            recordToBeImported.ItemCategory = null;
            recordToBeImported.DefaultDimensions = null;

            return recordToBeImported;
        }

        protected override void ImportChildRecords(Model.Item originalRecord, Model.Item importedRecord, bool parentWasCreated)
        {
            // The collected results replace importedRecord.DefaultDimensions at the end. When the
            // original has none, the item gets an empty array rather than null.
            var returnedDefaultDimensions = new List<Model.DefaultDimension>();

            if (originalRecord.DefaultDimensions != null)
            {
                foreach (var defaultDimension in originalRecord.DefaultDimensions)
                {
                    var dimension = defaultDimension.Dimension;
                    var dimensionValue = defaultDimension.DimensionValue;

                    // The nested objects are detached before the child import and reattached to
                    // the result afterwards, so ImportChildRecord receives only ids and codes.
                    defaultDimension.Dimension = null;
                    defaultDimension.DimensionValue = null;

                    // Each of the three fields is filled from its nested object only when empty.
                    // For example, an empty DimensionCode with Dimension.Code "AREA" becomes
                    // "AREA", while a DimensionCode that is already set is kept.
                    if (string.IsNullOrEmpty(defaultDimension.DimensionId))
                    {
                        if (!string.IsNullOrEmpty(dimension?.Id))
                        {
                            defaultDimension.DimensionId = dimension.Id;
                        }
                    }

                    if (string.IsNullOrEmpty(defaultDimension.DimensionCode))
                    {
                        if (!string.IsNullOrEmpty(dimension?.Code))
                        {
                            defaultDimension.DimensionCode = dimension.Code;
                        }
                    }

                    if (string.IsNullOrEmpty(defaultDimension.DimensionValueCode))
                    {
                        if (!string.IsNullOrEmpty(dimensionValue?.Code))
                        {
                            defaultDimension.DimensionValueCode = dimensionValue.Code;
                        }
                    }

                    // Each dimension is imported under importedRecord, with parentWasCreated
                    // passed through unchanged.
                    var returnedDefaultDimension = ImportChildRecord<Model.DefaultDimension, ApiClient.DefaultDimensionsApi, DefaultDimensionLookup>(importedRecord, defaultDimension, Client.ItemDefaultDimentionsApi, _defaultDimensionLookup, parentWasCreated);

                    // The returned record gets the original nested objects back, while the input
                    // defaultDimension keeps them cleared.
                    returnedDefaultDimension.Dimension = dimension;
                    returnedDefaultDimension.DimensionValue = dimensionValue;

                    returnedDefaultDimensions.Add(returnedDefaultDimension);
                }
            }

            importedRecord.DefaultDimensions = returnedDefaultDimensions.ToArray();
        }

        /// <summary>
        /// Only ItemCategory is restored here. DefaultDimensions on the imported record are the
        /// ones ImportChildRecords assigned.
        /// </summary>
        protected override void PrepareRecordForSerialization(Model.Item importedRecord, Model.Item originalRecord)
        {
            importedRecord.ItemCategory = originalRecord.ItemCategory;
        }
    }
}
