/*
 * Defines a workflow task that exports purchase orders from Sage 200 Online on the date-filterable
 * download base. It extends the base parameters to expand each order's supplier, delivery address
 * and lines, then reads the pop_orders resource.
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
    [Task("Export Purchase Orders", "Workflow")]
    [HelpLink("sage-200-online/export-purchase-orders.html")]
    public class DownloadPurchaseOrders : BaseDateFilterableDownloadTask<PurchaseOrder>
    {
        public DownloadPurchaseOrders() : base("purchase_orders") { Name = "Export Purchase Orders"; }

        #region Interface

        protected override ODataParameters GetRequestParameters()
        {
            var parameters = base.GetRequestParameters();
            // Assigning a new list drops any expansion set by the base, so the supplier, delivery
            // address and lines are the only related data requested.
            parameters.Expand = new List<string>() { "supplier", "delivery_address", "lines" };
            return parameters;
        }

        protected override IEnumerable<PurchaseOrder> GetRecords(ODataParameters parameters)
        {
            // The resource read is pop_orders, not the "purchase_orders" name passed to the base
            // constructor.
            return Client.Get<PurchaseOrder>("pop_orders", parameters);
        }

        #endregion
    }
}
