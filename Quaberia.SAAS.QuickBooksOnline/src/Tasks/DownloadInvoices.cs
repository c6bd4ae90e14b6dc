using Intuit.Ipp.Data;
using Quaberia.SAAS.QuickBooksOnline.Extensions;
using Intuit.Ipp.DataService;
using Quaberia.Core.Attributes;

namespace Quaberia.SAAS.QuickBooksOnline.Tasks
{
    /// <summary>
    /// Downloads Invoice data from QuickBooks Online.
    /// </summary>
    [TaskAttribute("Export Invoices", "Workflow")]
    [HelpLink("quickbooks-online/export-invoices.html")]
    public class DownloadInvoices : BaseDownloadTask<Invoice>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public DownloadInvoices()
            : base("invoices")
        {
            // "invoices" is the key the base class uses for this export.
            this.Name = "Export Invoices";
        }

        /// <summary>
        /// Process each line for a transaction.
        /// </summary>
        /// <param name="record">The current invoice.</param>
        public override void ProcessRecord(Invoice record)
        {
            // Convert decimal (.0000) values on items to the appropriate decimal value
            record.Line.ConvertUnitPricesToDecimal();
        }
    }
}
