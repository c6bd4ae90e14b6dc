using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace WeltaFen.Sage200V10
{
    /// <summary>
    /// Exports the company's tax codes; the work is done by ExportTaxCodesRuntime.
    /// </summary>
    [System.Serializable]
    [Task(Consts.Task.ExportTaxCodes, "Workflow")]
    [HelpLink(Consts.HelpLink.ExportTaxCodes)]
    public class ExportTaxCodes : BaseSdkExportTask
    {
        public ExportTaxCodes() : base(Consts.Default.TaxCodesDataType)
        {
            this.Name = Consts.Task.ExportTaxCodes;
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            return new ExportTaxCodesRuntime().Run(this, progress, log, input);
        }
    }
}
