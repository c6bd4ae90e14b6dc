using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace WeltaFen.Sage200V10
{
    /// <summary>
    /// Exports stock items as products, with their prices and the optional locations, units,
    /// search categories, suppliers and bills of materials; the work is done by
    /// ExportStockRecordsV2Runtime.
    /// </summary>
    [System.Serializable]
    [Task(Consts.Task.ExportStockRecords, "Workflow")]
    [HelpLink(Consts.HelpLink.ExportStockRecords)]
    public class ExportStockRecordsV2 : BaseSdkExportTask
    {
        public ExportStockRecordsV2() : base(Consts.Default.StockRecordsDataType)
        {
            this.Name = Consts.Task.ExportStockRecords;
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            return new ExportStockRecordsV2Runtime().Run(this, progress, log, input);
        }
    }
}
