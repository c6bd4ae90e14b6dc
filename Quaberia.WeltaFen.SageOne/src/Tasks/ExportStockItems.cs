/*
 * Exports stock items by giving SageOneBaseFilterableExport the stock_items resource name and the
 * company's stock item list; nothing else is overridden.
 */
using System;
using WeltaFen.SageOne.Api.Objects.Product;

namespace WeltaFen.SageOne.Tasks
{
    /// <summary>
    /// The attributes register the task under the Workflow category with a relative help page.
    /// </summary>
    [Serializable]
    [Quaberia.Core.Attributes.Task("Export Stock Items", "Workflow")]
    [Quaberia.Core.Attributes.HelpLink("sage-business-cloud/export-stock-items.html")]
    public class ExportStockItems : SageOneBaseFilterableExport<StockItem>
    {
        public ExportStockItems()
            : base("stock_items")
        {
            Name = "Export Stock Items";
        }

        protected override System.Collections.Generic.List<StockItem> GetCollection(Api.Objects.SageOneCompany company)
        {
            // Returns the company's stock item list for the base export.
            return company.stock_items;
        }

        protected override string GetResource()
        {
            return "stock_items";
        }
    }
}
