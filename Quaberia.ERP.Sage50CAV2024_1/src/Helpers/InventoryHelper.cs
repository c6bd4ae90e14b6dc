/*
 * Maps item data between the Item model and the SDK's InventoryLedger. LineItemToItem turns a
 * document line into an Item with the given default accounts, a single Regular price and a
 * stocking unit. PopulateAndSaveItem writes an Item onto a ledger and saves it. For an existing
 * ledger, type and accounts flow the other way: they are read from the ledger into the record
 * instead of being written.
 */
using SimplySDK;
using SimplySDK.InventoryModule;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Quaberia.ERP.Sage50CAV2024_1.Model;
using Quaberia.ERP.Sage50CAV2024_1.Objects;

namespace Quaberia.ERP.Sage50CAV2024_1.Helpers
{
    internal static class InventoryHelper
    {
        /// <summary>
        /// Returns the ledger's Save result unchanged. When isNewItem is false the record itself is
        /// changed, so callers see the ledger's type and accounts on it afterwards.
        /// </summary>
        public static bool PopulateAndSaveItem(Item record, InventoryLedger inventoryLedger, bool isNewItem)
        {
            if (isNewItem)
            {
                GeneralHelper.SetField(x => inventoryLedger.Number = x, record.Number, nameof(record.Number));

                // A null Type leaves the ledger's own service flag as it is, rather than forcing
                // the item to inventory.
                if (record.Type != null)
                    GeneralHelper.SetField(x => inventoryLedger.IsServiceType = x, record.Type == ItemTypeEnum.Service, nameof(record.Type));

                GeneralHelper.SetField(x => inventoryLedger.AssetAccount = x, record.Accounts?.Asset, nameof(record.Accounts.Asset));
                GeneralHelper.SetField(x => inventoryLedger.ExpenseAccount = x, record.Accounts?.Cogs, nameof(record.Accounts.Cogs));
                GeneralHelper.SetField(x => inventoryLedger.RevenueAccount = x, record.Accounts?.Revenue, nameof(record.Accounts.Revenue));
                GeneralHelper.SetField(x => inventoryLedger.VarianceAccount = x, record.Accounts?.Variance, nameof(record.Accounts.Variance));
            }
            else
            {
                // Existing items keep their ledger type and accounts. Any values on the incoming
                // record are overwritten, and Accounts is replaced as a whole.
                record.Type = inventoryLedger.IsServiceType ? ItemTypeEnum.Service : ItemTypeEnum.Inventory;

                record.Accounts = new ItemAccounts
                {
                    Asset = inventoryLedger.AssetAccount,
                    Cogs = inventoryLedger.ExpenseAccount,
                    Revenue = inventoryLedger.RevenueAccount,
                    Variance = inventoryLedger.VarianceAccount
                };
            }

            GeneralHelper.SetField(x => inventoryLedger.Name = x, record.Description, nameof(record.Description));
            GeneralHelper.SetField(x => inventoryLedger.NameAlt = x, record.DescriptionAlt, nameof(record.DescriptionAlt));
            // Prices are picked by exact, case-sensitive list name, and the first match wins. For
            // example, [Regular 12.50, Preferred 10, Preferred 9] gives a preferred price of 10
            // and a regular price of 12.5, each converted from decimal to double.
            GeneralHelper.SetField(x => inventoryLedger.PreferredPrice = x.Value, (double?)record.Prices?.FirstOrDefault(p => p.PriceList == "Preferred")?.Price, nameof(inventoryLedger.PreferredPrice));
            GeneralHelper.SetField(x => inventoryLedger.RegularPrice = x.Value, (double?)record.Prices?.FirstOrDefault(p => p.PriceList == "Regular")?.Price, nameof(inventoryLedger.PreferredPrice));
            GeneralHelper.SetField(x => inventoryLedger.StockingUnit = x, record.Units?.StockingUnitOfMeasure, nameof(record.Units.StockingUnitOfMeasure));
            GeneralHelper.SetField(x => inventoryLedger.StockingUnitAlt = x, record.Units?.StockingUnitOfMeasureAlt, nameof(record.Units.StockingUnitOfMeasureAlt));

            return inventoryLedger.Save();
        }

        /// <summary>
        /// Convert a line item to an item.
        /// </summary>
        public static Item LineItemToItem(LineItem lineItem, string assetAccount, string cogsAccount, bool isSales)
        {
            var accounts = new ItemAccounts
            {
                Asset = assetAccount,
                Cogs = cogsAccount
            };

            // Revenue comes from the line's account only on sales lines. Purchase lines leave
            // Revenue null, and Variance is never set here.
            if (!string.IsNullOrEmpty(lineItem.Account) & isSales)
            {
                if (isSales)
                    accounts.Revenue = lineItem.Account;
            }

            List<ItemPrice> prices = null;

            // The line price becomes the only price, filed under Regular, which is the list
            // PopulateAndSaveItem reads for RegularPrice.
            if (lineItem.Price != null)
            {
                prices = new List<ItemPrice>();
                prices.Add(new ItemPrice { PriceList = "Regular", Price = (decimal?)lineItem.Price });
            }

            ItemUnits units = null;

            if (!string.IsNullOrEmpty(lineItem.Unit))
            {
                units = new ItemUnits
                {
                    StockingUnitOfMeasure = lineItem.Unit
                };
            }

            // Prices and Units stay null when the line had no price or unit.
            return new Item
            {
                ExternalId = lineItem.ItemExternalId,
                Number = lineItem.ItemNumber,
                Description = lineItem.Description,
                Accounts = accounts,
                Prices = prices,
                Units = units
            };
        }
    }
}
