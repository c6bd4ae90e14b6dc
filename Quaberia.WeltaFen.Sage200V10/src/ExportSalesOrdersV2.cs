using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace WeltaFen.Sage200V10
{
    /// <summary>
    /// Exports sales orders, returns, quotations and pro formas; the work is done by
    /// ExportSalesOrdersV2Runtime. Allocate Sales Orders runs it to read the orders it works on.
    /// </summary>
    [System.Serializable]
    [Task(Consts.Task.ExportSalesOrders, "Workflow")]
    [HelpLink(Consts.HelpLink.ExportSalesOrders)]
    public class ExportSalesOrdersV2 : BaseSdkExportTask
    {
        public ExportSalesOrdersV2() : base(Consts.Default.SalesOrdersDataType)
        {
            this.Name = Consts.Task.ExportSalesOrders;
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            return new ExportSalesOrdersV2Runtime().Run(this, progress, log, input);
        }
    }
}
