/*
 * Defines a workflow task that exports stock levels from Sage 200 Online on the date-filterable
 * download base. Each stock level is a warehouse holding record, which is read from the
 * warehouse_holdings resource with its warehouse and product expanded.
 */
using System.Collections.Generic;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage200Online.ApiClient;
using Quaberia.ERP.Sage200Online.Objects;

namespace Quaberia.ERP.Sage200Online.Tasks
{
    [Task("Export Stock Levels", "Workflow")]
    [HelpLink("sage-200-online/export-stock-levels.html")]
    public class DownloadStockLevels : BaseDateFilterableDownloadTask<WarehouseHolding>
    {
        public DownloadStockLevels() : base("stock_levels") { Name = "Export Stock Levels"; }

        #region Interface

        protected override ODataParameters GetRequestParameters()
        {
            var parameters = base.GetRequestParameters();
            // Replaces any expansion set by the base, so each holding arrives with its warehouse
            // and product inline.
            parameters.Expand = new List<string>() { "warehouse", "product" };
            return parameters;
        }

        protected override IEnumerable<WarehouseHolding> GetRecords(ODataParameters parameters)
        {
            // Reads warehouse_holdings rather than a resource matching the "stock_levels" name
            // given to the base constructor.
            return Client.Get<WarehouseHolding>("warehouse_holdings", parameters);
        }

        #endregion
    }
}
