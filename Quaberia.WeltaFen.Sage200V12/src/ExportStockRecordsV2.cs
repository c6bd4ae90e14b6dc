using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace WeltaFen.Sage200V12
{
    /// <summary>
    /// Exports stock items as products, with their prices and the optional locations, units,
    /// search categories, suppliers and bills of materials; the work is done by
    /// ExportStockRecordsV2Runtime.
    /// </summary>
    [System.Serializable]
    [Task("Export Stock Records", "Workflow")]
    [HelpLink("sage-200/export-stock-records.html")]
    public class ExportStockRecordsV2 : BaseSdkExportTask
    {
        public ExportStockRecordsV2() : base("stock_records")
        {
            Name = "Export Stock Records";
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            return new ExportStockRecordsV2Runtime().Run<ExportStockRecordsV2>(this, progress, log, input);
        }
    }
}
