/*
 * Exports the price levels of each inventory item. ExportPrices passes its output, type and filter
 * settings to a new ExportPricesRuntime on each run. The runtime lists inventory items through the
 * SDK factory and maps each one to a Prices object holding the item's GUID, ID, part number and
 * price levels.
 */
using System.Collections.Generic;
using Sage.Peachtree.API;
using Sage.Peachtree.API.Collections.Generic;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50USV2023_0.Objects;
using Company = Sage.Peachtree.API.Company;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    /// <summary>
    /// Export Prices from Sage to XML.
    /// </summary>
    [Task("Export Prices", "Workflow")]
    [HelpLink("sage-50-us/export-prices.html")]
    public class ExportPrices : BaseSdkExport
    {

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the ExportPrices class.
        /// </summary>
        public ExportPrices()
            : base()
        {
            Name = "Export Prices";

            OutputFile.Value = "sage_50_us_export_prices.xml";
        }

        #endregion Constructors

        #region Protected methods

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // A new runtime is built for each run and receives only the output file, export type
            // and filters.
            var runtime = new ExportPricesRuntime();
            runtime.OutputFile = OutputFile;
            runtime.ExportType = ExportType;
            runtime.Filters = Filters;
            return runtime.Run(this, progress, log, input);
        }

        #endregion Protected methods
    }

    public class ExportPricesRuntime : BaseSdkExportRuntime<InventoryItem, Prices>
    {
        #region Public methods

        public override EntityList<InventoryItem> GetList()
        {
            return ((Company)Connection.Company).Factories.InventoryItemFactory.List();
        }

        public override Prices ProcessRecord(InventoryItem record)
        {
            // Key is taken from the Guid inside the SDK key, so the Prices record and the item
            // share one identifier.
            var rtnVal = new Prices()
            {
                Key = record.Key.Guid.ToString(),
                InventoryItemReference = record.ID,
                PartNumber = record.PartNumber,
                PriceLevels = GetPriceLevels(record.PriceLevels)
            };

            return rtnVal;
        }

        #endregion Public methods

        #region Private methods

        /// <summary>
        /// Returns an empty list, never null, when the item has no price level list. Otherwise it
        /// adds one entry per SDK level in list order, copying UnitPrice without rounding.
        /// </summary>
        private BaseObjectList<Objects.PriceLevel> GetPriceLevels(PriceLevelList priceLevelList)
        {
            BaseObjectList<Objects.PriceLevel> rtnVal = new BaseObjectList<Objects.PriceLevel>();

            if (priceLevelList != null)
            {
                foreach (Sage.Peachtree.API.ItemPriceLevel sagePriceLevel in priceLevelList)
                {
                    Objects.PriceLevel quaberiaPriceLevel = new Objects.PriceLevel()
                    {
                        Enabled = sagePriceLevel.Enabled,
                        Level = sagePriceLevel.Level,
                        Name = sagePriceLevel.Name,
                        UnitPrice = sagePriceLevel.UnitPrice,
                    };

                    rtnVal.Add(quaberiaPriceLevel);
                }
            }
            return rtnVal;
        }

        #endregion Private methods
    }
}
