using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace WeltaFen.Sage200V10
{
    /// <summary>
    /// Exports the stock levels of stock items by warehouse and bin; the work is done by
    /// ExportStockInventoryV2Runtime. Allocate Sales Orders runs it to read an item's free stock.
    /// </summary>
    [System.Serializable]
    [Task(Consts.Task.ExportStockInventory, "Workflow")]
    [HelpLink(Consts.HelpLink.ExportStockInventory)]
    public class ExportStockInventoryV2 : BaseSdkExportTask
    {
        public ExportStockInventoryV2() : base(Consts.Default.StockInventoryDataType)
        {
            this.Name = Consts.Task.ExportStockInventory;
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            return new ExportStockInventoryV2Runtime().Run(this, progress, log, input);
        }
    }
}
