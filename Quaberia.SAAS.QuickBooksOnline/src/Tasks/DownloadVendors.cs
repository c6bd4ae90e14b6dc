using Intuit.Ipp.Data;
using Intuit.Ipp.DataService;
using Quaberia.Core.Attributes;

namespace Quaberia.SAAS.QuickBooksOnline.Tasks
{
    /// <summary>
    /// Downloads Vendor data from QuickBooks Online.
    /// </summary>
    [TaskAttribute("Export Vendors", "Workflow")]
    [HelpLink("quickbooks-online/export-vendors.html")]
    public class DownloadVendors : BaseDownloadTask<Vendor>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public DownloadVendors()
            : base("vendors")
        {
            // "vendors" is the key the base class uses for this export.
            this.Name = "Export Vendors";
        }
    }
}
