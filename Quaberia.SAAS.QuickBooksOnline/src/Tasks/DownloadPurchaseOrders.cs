using Intuit.Ipp.Data;
using Quaberia.SAAS.QuickBooksOnline.Extensions;
using Intuit.Ipp.DataService;
using Quaberia.Core.Attributes;

namespace Quaberia.SAAS.QuickBooksOnline.Tasks
{
    /// <summary>
    /// Downloads Purchase Order data from QuickBooks Online.
    /// </summary>
    [TaskAttribute("Export Purchase Orders", "Workflow")]
    [HelpLink("quickbooks-online/export-purchase-orders.html")]
    public class DownloadPurchaseOrders : BaseDownloadTask<PurchaseOrder>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public DownloadPurchaseOrders()
            : base("purchase_orders")
        {
            // "purchase_orders" is the key the base class uses for this export.
            this.Name = "Export Purchase Orders";
        }

        /// <summary>
        /// Process each line for a transaction.
        /// </summary>
        /// <param name="record">The current purchase order.</param>
        public override void ProcessRecord(PurchaseOrder record)
        {
            // Convert decimal (.0000) values on items to the appropriate decimal value
            record.Line.ConvertUnitPricesToDecimal();
        }
    }
}
