using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace WeltaFen.Sage200V12
{
	/// <summary>
	/// Exports the stock levels of stock items by warehouse and bin; the work is done by
	/// ExportStockInventoryV2Runtime. Allocate Sales Orders runs it to read an item's free stock.
	/// </summary>
	[System.Serializable]
	[Task("Export Stock Inventory", "Workflow")]
	[HelpLink("sage-200/export-stock-inventory.html")]
	public class ExportStockInventoryV2 : BaseSdkExportTask
	{
		public ExportStockInventoryV2() : base("stock_inventory")
		{
			this.Name = "Export Stock Inventory";
		}

		protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			return new ExportStockInventoryV2Runtime().Run<ExportStockInventoryV2>(this, progress, log, input);
		}
	}
}
