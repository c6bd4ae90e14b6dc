/*
 * Imports inventory items into Sage 50 US through the COM import path instead of the API objects
 * used for customers and journals. PreValidate rejects records that have neither Id nor Key, and
 * records whose Key is not a GUID. ProcessRecord then copies each field onto a PAWItem, shifts
 * enum values into the zero-based numbers the item expects, and fills the five custom fields by
 * position. Prices are written through the company's price level definitions, which
 * ConvertPriceLevels loads once per runtime and then reuses; a SalePrice given without price
 * levels becomes price level 1.
 */
using System;
using System.Linq;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50USV2023_0.Objects;
using Quaberia.ERP.Sage50USV2023_0.Objects.COM;
using Interop.PeachwServer;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    /// <summary>
    /// The attributes register the task as Import Inventory under Workflow and link its help page.
    /// </summary>
    [Task("Import Inventory", "Workflow")]
    [HelpLink("sage-50-us/import-inventory.html")]
    public class ImportInventory : BaseComImport
    {
        /// <summary>
        /// Sets the display name and the default success and fail file names.
        /// </summary>
        public ImportInventory()
        {
            Name = "Import Inventory";
            SuccessFile.Value = "sage_50_us_import_inventory_success.xml";
            FailFile.Value = "sage_50_us_import_inventory_fail.xml";
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // Unlike the journal and payment tasks, this task passes no PreventDuplicates setting
            // to its runtime.
            var runtime = new ImportInventoryRuntime()
            {
                InputFile = InputFile,
                SuccessFile = SuccessFile,
                FailFile = FailFile
            };
            return runtime.Run(this, progress, log, input);
        }
    }

    public class ImportInventoryRuntime : BaseComImportRuntime<Inventory, PAWItem>
    {
        /// <summary>
        /// Selects the items import object for the base COM import.
        /// </summary>
        protected override PeachwIEObj ImportObject => PeachwIEObj.peIEObjItems;
        /// <summary>
        /// Null until ConvertPriceLevels first needs it, then kept for the life of the runtime.
        /// </summary>
        private Sage.Peachtree.API.PriceLevelDefinitionCollection _priceLevelDefinitions;


        /// <summary>
        /// Custom field definitions come from the company's inventory defaults.
        /// </summary>
        public override Sage.Peachtree.API.CustomFieldDefinitionCollection GetCustomFieldDefinitions()
        {
            return (Connection.Company as Sage.Peachtree.API.Company).Defaults.Inventory.CustomFieldDefinitions;
        }

        /// <summary>
        /// Runs every check instead of stopping at the first failure, so one record can log several
        /// errors; false means at least one check failed.
        /// </summary>
        public override bool PreValidate(Inventory record)
        {
            bool result = true;

            // A record needs at least one way to be identified, either by Id or by Key.
            if (string.IsNullOrEmpty(record.Key) && string.IsNullOrEmpty(record.Id))
            {
                result = false;
                LogImportError(record, new ImportMessage()
                {
                    Type = ImportMessageTypeEnum.Error,
                    Field = "Id/Key",
                    Message = "An Id or Key must be provided"
                });
            }

            Guid key;
            // A Key only has to parse when it is present; an Id on its own is accepted.
            if (!string.IsNullOrEmpty(record.Key) && !Guid.TryParse(record.Key, out key))
            {
                result = false;
                LogImportError(record, new ImportMessage()
                {
                    Type = ImportMessageTypeEnum.Error,
                    Field = "Key",
                    Message = $"'{record.Key}' is not a valid value for a GUID field"
                });
            }

            // Validate sale price is numeric & if any custom fields are too long to be set
            ValidateCustomFieldCollection(record.CustomFields);

            return result;
        }

        public override PAWItem ProcessRecord(Inventory record)
        {
            // Enum values are shifted down by one: a Type of 2 becomes ItemClass 1, and
            // SalesTaxType is shifted the same way. A CostingMethod of 0 maps to null while 3
            // becomes 2. A missing or unparsable Key leaves GUID null.
            PAWItem inventory = new PAWItem()
            {
                GUID = Guid.TryParse(record.Key, out Guid guidKey) ? (Guid?)guidKey : null,
                ItemID = record.Id,
                ItemDescription = record.Description,
                ItemClass = record.Type != null ? (int?)record.Type - 1 : null,
                Inactive = record.IsInactive,
                DescriptionForSales = record.DescriptionForSales,
                DescriptionForPurchases = record.DescriptionForPurchases,
                StockingUnitOfMeasure = record.StockingUnitOfMeasure,
                ItemType = record.Category,
                SalesAccountID = record.SalesAccountReference,
                InventoryAccountID = record.InventoryAccountReference,
                COGSAccountID = record.COGSAccountReference,
                CostingMethod = record.CostingMethod != null && (int)record.CostingMethod != 0 ? (int?)record.CostingMethod - 1 : null,
                LastUnitCost = record.LastUnitCost,
                TaxType = record.SalesTaxType != null ? (int?)(record.SalesTaxType - 1) : null,
                Location = record.Location,
                SubjectToCommission = record.SubjectToCommission,
                MinimumStock = record.MinimumStock,
                ReorderQuantity = record.ReorderQuantity,
                PreferredVendorID = record.VendorReference,
                IsTaxable = record.IsTaxable,
                UPC_SKU = record.UPC,
                Weight = record.Weight,
                BuyerID = record.BuyerReference,
                MasterStockItemID = record.MasterItemID,
                PartNumber = record.PartNumber,
                CustomField1 = GetCustomFieldValue(record.CustomFields, 1),
                CustomField2 = GetCustomFieldValue(record.CustomFields, 2),
                CustomField3 = GetCustomFieldValue(record.CustomFields, 3),
                CustomField4 = GetCustomFieldValue(record.CustomFields, 4),
                CustomField5 = GetCustomFieldValue(record.CustomFields, 5)
            };

            // SalePrice is used only when no price levels were given; if PriceLevels has entries,
            // SalePrice is ignored. The one-level list is stored on the import record, so it feeds
            // ConvertPriceLevels below.
            if (record.SalePrice != null)
            {
                // If the price list is null, or we dont have any zero price levels set, we assume the SalePrice is for price level 1
                if (record.PriceLevels == null || record.PriceLevels.Count == 0)
                {
                    record.PriceLevels = new BaseObjectList<PriceLevel>
                    {
                        new PriceLevel()
                        {
                            Level = 1,
                            UnitPrice = record.SalePrice
                        }
                    };
                }
            }

            if (record.PriceLevels != null && record.PriceLevels.Count > 0)
            {
                // Prices are written by position into the item's existing PriceLevelCollection.
                ConvertPriceLevels(record.PriceLevels, inventory.PriceLevelCollection);
            }

            return inventory;
        }

        /// <summary>
        /// For each imported price that has a value, finds the Sage price level definition by
        /// number, or by name when no number is given. It skips unknown or disabled levels with a
        /// warning, and stores the price at index Level - 1. Example: Level 3 with a price of 12.50
        /// goes into sagePriceLevels[2].
        /// </summary>
        protected void ConvertPriceLevels(BaseObjectList<PriceLevel> quaberiaPriceLevels, System.Collections.Generic.List<PAWItemPriceLevel> sagePriceLevels)
        {
            //Cache the price levels, in order to save us fetching the collection for each loop
            if (_priceLevelDefinitions == null)
            {
                // The loaded definitions are reused for every later record handled by this
                // runtime.
                _priceLevelDefinitions = (Connection.Company as Sage.Peachtree.API.Company).Defaults.Inventory.PriceLevelDefinitions;
            }

            //Define the price level definition as nullable so we can check if the price level or name has been converted to a value
            Sage.Peachtree.API.PriceLevelDefinition priceLevelDefinition = null;

            foreach (var quaberiaPriceLevel in quaberiaPriceLevels)
            {
                // Dont bother processing the price level if it has not been set to anything
                if (quaberiaPriceLevel.UnitPrice == null)
                    continue;

                //Lookup price level by level first or by name if level isnt set
                if (quaberiaPriceLevel.Level != null)
                {
                    // Levels from 1 to the number of definitions are accepted; First then expects
                    // a definition with exactly that Level to exist.
                    if (quaberiaPriceLevel.Level > 0 && quaberiaPriceLevel.Level <= _priceLevelDefinitions.Count)
                    {
                        priceLevelDefinition = _priceLevelDefinitions.First(p => p.Level == quaberiaPriceLevel.Level.Value);
                    }
                    else
                    {
                        Parent.Log.Warning($"Price level {quaberiaPriceLevel.Level} is not within the range of valid price levels, which is from 1 to {sagePriceLevels.Count}");
                        continue;
                    }
                }
                else if (!string.IsNullOrEmpty(quaberiaPriceLevel.Name))
                {
                    // Name matching ignores case.
                    priceLevelDefinition = _priceLevelDefinitions.FirstOrDefault(p => p.Name.Equals(quaberiaPriceLevel.Name, StringComparison.OrdinalIgnoreCase));
                    if (priceLevelDefinition == null)
                    {
                        Parent.Log.Warning("Price level " + quaberiaPriceLevel.Name + " is not valid, it does not exist within Sage 50 US");
                        continue;
                    }
                }
                else
                {
                    Parent.Log.Warning($"Unable to set the price {quaberiaPriceLevel.UnitPrice}, no level or name was provided");
                    continue;
                }

                // A disabled level is skipped even after it has been matched.
                if (!priceLevelDefinition.Enabled)
                {
                    Parent.Log.Warning($"Unable to set the '{priceLevelDefinition.Name}' price to {quaberiaPriceLevel.UnitPrice}, this price level is disabled");
                    continue;
                }

                // sagePriceLevels must hold at least Level entries for this index to be valid.
                sagePriceLevels[priceLevelDefinition.Level - 1].Price = quaberiaPriceLevel.UnitPrice;
            }
        }

    }
}
