using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace WeltaFen.Sage200V12
{
    /// <summary>
    /// Exports currencies; the work is done by ExportCurrenciesV2Runtime.
    /// </summary>
    [System.Serializable]
    [Task("Export Currencies", "Workflow")]
    [HelpLink("sage-200/export-customers.html")]
    public class ExportCurrenciesV2 : BaseSdkExportTask
    {
        public ExportCurrenciesV2() : base("currencies")
        {
            Name = "Export Currencies";
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            return new ExportCurrenciesV2Runtime().Run<ExportCurrenciesV2>(this, progress, log, input);
        }
    }
}
