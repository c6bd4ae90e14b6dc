using System;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace WeltaFen.Sage200V12
{
    /// <summary>
    /// Export of stock levels that Allocate Sales Orders runs to read the free stock of a product;
    /// the work is done by ExportStockInventoryV2Runtime.
    /// </summary>
    [Serializable]
    public class ExportStockInventoryV2 : BaseSdkExportTask
    {
        public ExportStockInventoryV2() : base("stock_inventory")
        {
            Name = "Export Stock Inventory";
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            return new ExportStockInventoryV2Runtime().Run(this, progress, log, input);
        }
    }
}
