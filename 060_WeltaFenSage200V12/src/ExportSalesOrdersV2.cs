using System;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace WeltaFen.Sage200V12
{
    /// <summary>
    /// Export of sales orders that Allocate Sales Orders runs to read the orders it works on; the
    /// work is done by ExportSalesOrdersV2Runtime.
    /// </summary>
    [Serializable]
    public class ExportSalesOrdersV2 : BaseSdkExportTask
    {
        public ExportSalesOrdersV2() : base("sales_orders")
        {
            Name = "Export Sales Orders";
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            return new ExportSalesOrdersV2Runtime().Run(this, progress, log, input);
        }
    }
}
