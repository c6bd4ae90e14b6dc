using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace WeltaFen.Sage200V12
{
    /// <summary>
    /// Exports stock categories (product groups); the work is done by ExportStockCategoriesV2Runtime.
    /// </summary>
    [System.Serializable]
    [Task("Export Stock Categories", "Workflow")]
    [HelpLink("sage-200/export-stock-categories.html")]
    public class ExportStockCategoriesV2 : BaseSdkExportTask
    {
        public ExportStockCategoriesV2() : base("stock_categories")
        {
            Name = "Export Stock Categories";
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            return new ExportStockCategoriesV2Runtime().Run<ExportStockCategoriesV2>(this, progress, log, input);
        }
    }
}
