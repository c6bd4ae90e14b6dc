/*
 * Exports the price levels of every Sage 50 US inventory item to "sage_50_us_export_prices.xml"
 * through the SDK export base class. Each item becomes a Prices record keyed by its GUID, with its
 * price levels copied in list order.
 */
using System;
using Quaberia.Core.Attributes;
using static Quaberia.Core.Consts;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50US.Extensions;
using Quaberia.ERP.Sage50US.Objects;

namespace Quaberia.ERP.Sage50US.Tasks
{
    [Task("Export Prices", TaskType.Workflow)]
    [HelpLink("sage-50-us/export-prices.html")]
    public class ExportPrices : BaseSdkExport
    {
        public ExportPrices()
        {
            Name = "Export Prices";
            OutputFile.Value = "sage_50_us_export_prices.xml";
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            return new ExportPricesRuntime
            {
                OutputFile = OutputFile,
                ExportType = ExportType,
                Filters = Filters
            }.Run(this, progress, log, input);
        }
    }

    /// <summary>
    /// Needs no extra lookups, so it overrides only listing and record mapping.
    /// </summary>
    public class ExportPricesRuntime : BaseSdkExportRuntime<Sage.Peachtree.API.InventoryItem, Objects.Prices>
    {
        public override Sage.Peachtree.API.Collections.Generic.EntityList<Sage.Peachtree.API.InventoryItem> GetList()
        {
            return Connection.Company.Factories.InventoryItemFactory.List();
        }

        /// <summary>
        /// Key is the item's GUID as a string, and InventoryItemReference is the item ID taken
        /// directly from the record, not resolved through a lookup.
        /// </summary>
        public override Objects.Prices ProcessRecord(Sage.Peachtree.API.InventoryItem record)
        {
            var rtnVal = new Objects.Prices
            {
                Key = record.Key.Guid.ToString(),

                InventoryItemReference = record.ID,
                PartNumber = record.PartNumber,
                PriceLevels = GetPriceLevels(record.PriceLevels)
            };
            
            return rtnVal;
        }

        /// <summary>
        /// Returns an empty list rather than null when the item has no price level list. Enabled,
        /// level, name and unit price are copied without rounding.
        /// </summary>
        private BaseObjectList<PriceLevel> GetPriceLevels(Sage.Peachtree.API.PriceLevelList priceLevelList)
        {
            var rtnVal = new BaseObjectList<PriceLevel>();

            if(priceLevelList != null)
            {
                foreach (var pricelevel in priceLevelList)
                {
                    var add = new PriceLevel
                    {
                        Enabled = pricelevel.Enabled,
                        Level = pricelevel.Level,
                        Name = pricelevel.Name,
                        UnitPrice = pricelevel.UnitPrice
                    };
                    rtnVal.Add(add);

                }
            }
            return rtnVal;
        }

    }
}
