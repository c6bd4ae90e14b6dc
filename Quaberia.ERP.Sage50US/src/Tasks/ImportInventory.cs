/*
 * Imports inventory items through the Sage 50 (US) COM import path, turning each incoming
 * Inventory record into a PAWItem for the peIOItem import object. PreValidate rejects records that
 * lack both Id and Key, or whose Key is not a GUID. ProcessRecord maps the fields and shifts
 * several numeric enum values down by one. Prices go through ConvertPriceLevels, which matches
 * each price to a price level definition by number or name and writes it into that level's slot on
 * the item. The level definitions are read on first use and cached on the runtime. ImportInventory
 * is the workflow task that runs this runtime.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Interop.PeachwServer;
using Sage.Peachtree.API;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50US.Objects;
using Quaberia.ERP.Sage50US.Objects.COM;

namespace Quaberia.ERP.Sage50US.Tasks
{
    public class ImportInventoryRuntime : BaseComImportRuntime<Inventory, PAWItem>
    {
        /// <summary>
        /// Selects the item import object for the COM import.
        /// </summary>
        protected override PeachwIEObj ImportObject => PeachwIEObj.peIOItem;
        /// <summary>
        /// Custom field definitions come from the company's inventory defaults.
        /// </summary>
        public override CustomFieldDefinitionCollection GetCustomFieldDefinitions() => Connection.Company.Defaults.Inventory.CustomFieldDefinitions;
        public override bool PreValidate(Objects.Inventory record)
        {
            bool valid = true;
            // Either identifier is enough on its own.
            if (string.IsNullOrEmpty(record.Key) && string.IsNullOrEmpty(record.Id))
            {
                valid = false;
                LogImportError(record, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = $"{nameof(Objects.Inventory.Id)}/{nameof(Objects.Inventory.Key)}", Message = $"An Id or Key must be provided" });
            }
            // The Key is checked only when supplied. Both checks run, so one record can log two
            // errors.
            if (!string.IsNullOrEmpty(record.Key) && !Guid.TryParse(record.Key, out Guid _))
            {
                valid = false;
                LogImportError(record, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = $"{nameof(Objects.Inventory.Key)}", Message = $"'{record.Key}' is not a valid value for a GUID field" });
            }

            ValidateCustomFieldCollection(record.CustomFields);

            return valid;
        }
        public override PAWItem ProcessRecord(Objects.Inventory record)
        {
            // Key is parsed again, and a non-GUID Key gives a null GUID. Type 1 becomes ItemClass
            // 0, and a null Type stays null. CostingMethod null or 0 gives null, and otherwise one
            // less, so 2 gives 1. SalesTaxType is shifted down by one the same way. Custom fields
            // are taken by index 1 to 5.
            var comItem = new PAWItem
            {
                GUID = Guid.TryParse(record.Key, out Guid key) ? (Guid?)key : null,
                ItemID = record.Id,
                ItemDescription = record.Description,
                ItemClass = (int?)record.Type - 1,
                Inactive = record.IsInactive,
                DescriptionForSales = record.DescriptionForSales,
                DescriptionForPurchases = record.DescriptionForPurchases,
                StockingUnitOfMeasure = record.StockingUnitOfMeasure,
                ItemType = record.Category,
                SalesAccountID = record.SalesAccountReference,
                InventoryAccountID = record.InventoryAccountReference,
                COGSAccountID = record.COGSAccountReference,
                CostingMethod = record.CostingMethod == null || (int)record.CostingMethod.Value == 0 ? null : (int?)(record.CostingMethod.Value - 1),
                LastUnitCost = record.LastUnitCost,
                TaxType = record.SalesTaxType == null ? null : record.SalesTaxType == null ? null : (int?)(record.SalesTaxType - 1),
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

            // SalePrice is used only when no price levels were supplied, and then becomes level 1.
            // A supplied price level list takes precedence over SalePrice.
            if (record.SalePrice != null && (record.PriceLevels == null || record.PriceLevels.Count == 0))
                record.PriceLevels = new BaseObjectList<PriceLevel>() { new PriceLevel() { Level = 1, UnitPrice = record.SalePrice } };

            // Prices are written into the item's own price level collection.
            if (record.PriceLevels != null && record.PriceLevels.Count > 0)
                ConvertPriceLevels(record.PriceLevels, comItem.PriceLevelCollection);

            return comItem;
        }
        
        /// <summary>
        /// Writes each usable price into sagePriceLevels at index Level - 1. The list must already
        /// hold an entry for every level that can be matched.
        /// </summary>
        protected void ConvertPriceLevels(BaseObjectList<PriceLevel> quaberiaPriceLevels, List<PAWItemPriceLevel> sagePriceLevels)
        {
            // Read once per runtime and reused for every later record.
            if (_priceLevelDefinitions == null)
                _priceLevelDefinitions = Connection.Company.Defaults.Inventory.PriceLevelDefinitions;
            foreach (var quaberiaPriceLevel in quaberiaPriceLevels)
            {
                // An entry without a unit price is skipped without a warning.
                if (!quaberiaPriceLevel.UnitPrice.HasValue)
                    continue;

                PriceLevelDefinition priceLevelDefinition;
                // A level number takes precedence over a name. With 10 definitions, Level 3
                // selects the definition whose Level is 3. First assumes the definitions cover
                // every number from 1 to Count.
                if (quaberiaPriceLevel.Level != null && quaberiaPriceLevel.Level > 0 && quaberiaPriceLevel.Level <= _priceLevelDefinitions.Count)
                {
                    priceLevelDefinition = _priceLevelDefinitions.First(p => p.Level == quaberiaPriceLevel.Level.Value);
                    
                }
                else if (quaberiaPriceLevel.Level != null)
                {
                    // A level outside 1 to Count, such as 0 or 11 when there are 10 definitions,
                    // is skipped with a warning.
                    Parent.Log.Warning($"Price level {quaberiaPriceLevel.Level} is not within the range of valid price levels, which is from 1 to {sagePriceLevels.Count}");
                    continue;
                }
                else if (!string.IsNullOrEmpty(quaberiaPriceLevel.Name))
                {
                    // Used only when no level number is given. Names are compared
                    // case-insensitively.
                    priceLevelDefinition = _priceLevelDefinitions.FirstOrDefault(p => p.Name.Equals(quaberiaPriceLevel.Name, StringComparison.OrdinalIgnoreCase));
                    if (priceLevelDefinition == null)
                    {
                        Parent.Log.Warning("Price level " + quaberiaPriceLevel.Name + " is not valid, it does not exist within Sage 50 US");
                        continue;
                    }
                }
                else
                {
                    // A price with neither a level nor a name cannot be placed.
                    Parent.Log.Warning($"Unable to set the price {quaberiaPriceLevel.UnitPrice}, no level or name was provided");
                    continue;
                }
                // Prices for disabled levels are skipped with a warning.
                if (!priceLevelDefinition.Enabled)
                {
                    Parent.Log.Warning($"Unable to set the '{priceLevelDefinition.Name}' price to {quaberiaPriceLevel.UnitPrice}, this price level is disabled");
                    continue;
                }

                // Level 3 maps to index 2. Only Price is changed on the existing entry.
                var sagePriceLevel = sagePriceLevels[priceLevelDefinition.Level - 1];
                sagePriceLevel.Price = quaberiaPriceLevel.UnitPrice;
            } // end foreach 
        }
        /// <summary>
        /// Null until the first ConvertPriceLevels call.
        /// </summary>
        private PriceLevelDefinitionCollection _priceLevelDefinitions = null;
    }

    [Task("Import Inventory", "Workflow")]
	[HelpLink("sage-50-us/import-inventory.html")]
	public class ImportInventory : BaseComImport
    {
        public ImportInventory()
        {
            // Sets the task name and the default success and fail file names.
            Name = "Import Inventory";
            SuccessFile.Value = "sage_50_us_import_inventory_success.xml";
            FailFile.Value = "sage_50_us_import_inventory_fail.xml";
        }
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // Only the input, success and fail file settings are passed to the runtime.
            return new ImportInventoryRuntime
            {
                InputFile = InputFile,
                SuccessFile = SuccessFile,
                FailFile = FailFile,
            }.Run<ImportInventory>(this, progress, log, input);
        }
    }
}
