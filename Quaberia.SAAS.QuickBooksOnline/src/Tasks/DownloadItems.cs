using Intuit.Ipp.Data;
using Intuit.Ipp.DataService;
using Quaberia.Core.Attributes;

namespace Quaberia.SAAS.QuickBooksOnline.Tasks
{
    /// <summary>
    /// Downloads Item data from QuickBooks Online.
    /// </summary>
    [TaskAttribute("Export Items", "Workflow")]
    [HelpLink("quickbooks-online/export-items.html")]
    public class DownloadItems : BaseDownloadTask<Item>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public DownloadItems()
            : base("items")
        {
            // "items" is the key the base class uses for this export.
            this.Name = "Export Items";
        }
    }
}
