/*
 * Declares the customer export task by binding the generic base download task to Customer with the
 * key "customers"; unlike the transaction tasks, it does not override ProcessRecord.
 */
using Intuit.Ipp.Data;
using Intuit.Ipp.DataService;
using Quaberia.Core.Attributes;

namespace Quaberia.SAAS.QuickBooksOnline.Tasks
{
    /// <summary>
    /// Downloads Customer data from QuickBooks Online.
    /// </summary>
    [TaskAttribute("Export Customers", "Workflow")]
    [HelpLink("quickbooks-online/export-customers.html")]
    public class DownloadCustomers : BaseDownloadTask<Customer>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public DownloadCustomers()
            : base("customers")
        {
            this.Name = "Export Customers";
        }
    }
}
