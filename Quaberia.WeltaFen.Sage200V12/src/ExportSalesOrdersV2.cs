using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace WeltaFen.Sage200V12
{
	/// <summary>
	/// Exports sales orders, returns, quotations and pro formas; the work is done by
	/// ExportSalesOrdersV2Runtime. Allocate Sales Orders runs it to read the orders it works on.
	/// </summary>
	[System.Serializable]
	[Task("Export Sales Orders", "Workflow")]
	[HelpLink("sage-200/export-sales-orders.html")]
	public class ExportSalesOrdersV2 : BaseSdkExportTask
	{
		public ExportSalesOrdersV2() : base("sales_orders")
		{
			this.Name = "Export Sales Orders";
		}

		protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			return new ExportSalesOrdersV2Runtime().Run<ExportSalesOrdersV2>(this, progress, log, input);
		}
	}
}
