using Intuit.Ipp.Data;
using Intuit.Ipp.DataService;
using Quaberia.Core.Attributes;

namespace Quaberia.SAAS.QuickBooksOnline.Tasks
{
    /// <summary>
    /// Downloads Account data from QuickBooks Online.
    /// </summary>
    [TaskAttribute("Export Accounts", "Workflow")]
    [HelpLink("quickbooks-online/export-accounts.html")]
    public class DownloadAccounts : BaseDownloadTask<Account>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public DownloadAccounts()
            : base("accounts")
        {
            // The "accounts" key passed to the base class identifies this export's data set.
            this.Name = "Export Accounts";
        }
    }
}
