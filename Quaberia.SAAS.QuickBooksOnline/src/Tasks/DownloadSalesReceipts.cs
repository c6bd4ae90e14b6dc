using Intuit.Ipp.Data;
using Quaberia.SAAS.QuickBooksOnline.Extensions;
using Intuit.Ipp.DataService;
using Quaberia.Core.Attributes;

namespace Quaberia.SAAS.QuickBooksOnline.Tasks
{
    /// <summary>
    /// Downloads Sales Receipt data from QuickBooks Online.
    /// </summary>
    [TaskAttribute("Export Sales Receipts", "Workflow")]
    [HelpLink("quickbooks-online/export-sales-receipts.html")]
    public class DownloadSalesReceipts : BaseDownloadTask<SalesReceipt>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public DownloadSalesReceipts()
            : base("sales_receipts")
        {
            // "sales_receipts" is the key the base class uses for this export.
            this.Name = "Export Sales Receipts";
        }

        /// <summary>
        /// Process each line for a transaction.
        /// </summary>
        /// <param name="record">The current sales receipt.</param>
        public override void ProcessRecord(SalesReceipt record)
        {
            // Convert decimal (.0000) values on items to the appropriate decimal value
            record.Line.ConvertUnitPricesToDecimal();
        }
    }
}
