/*
 * Defines a workflow task that exports sales orders from Sage 200 Online on the date-filterable
 * download base. It extends the base parameters to expand each order's customer, delivery address
 * and lines before reading the sop_orders resource.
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
    [Task("Export Sales Orders", "Workflow")]
    [HelpLink("sage-200-online/export-sales-orders.html")]
    public class DownloadSalesOrders : BaseDateFilterableDownloadTask<SalesOrder>
    {
        public DownloadSalesOrders() : base("sales_orders") { Name = "Export Sales Orders"; }

        #region Interface

        protected override ODataParameters GetRequestParameters()
        {
            var parameters = base.GetRequestParameters();
            // Replaces any expansion from the base with the customer, delivery address and order
            // lines.
            parameters.Expand = new List<string>() { "customer", "delivery_address", "lines" };
            return parameters;
        }

        protected override IEnumerable<SalesOrder> GetRecords(ODataParameters parameters)
        {
            // Reads sop_orders, a different name from the "sales_orders" value given to the base
            // constructor.
            return Client.Get<SalesOrder>("sop_orders", parameters);
        }

        #endregion
    }
}
