using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace WeltaFen.Sage200V10
{
    /// <summary>
    /// Exports the posted sales ledger transactions; the work is done by ExportTransactionsV2Runtime.
    /// </summary>
    [System.Serializable]
    [Task(Consts.Task.ExportSalesTransactions, "Workflow")]
    [HelpLink(Consts.HelpLink.ExportSalesTransactions)]
    public class ExportTransactionsV2 : BaseSdkExportTask
    {
        public ExportTransactionsV2() : base(Consts.Default.SalesTransactionsDataType)
        {
            this.Name = Consts.Task.ExportSalesTransactions;
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            return new ExportTransactionsV2Runtime().Run(this, progress, log, input);
        }
    }
}
