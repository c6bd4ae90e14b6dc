/*
 * Declares the currency export task: it binds the generic base download task to CompanyCurrency
 * with the key "currencies" and sets its display name, with no per-record processing of its own.
 */
using Intuit.Ipp.Data;
using Intuit.Ipp.DataService;
using Quaberia.Core.Attributes;

namespace Quaberia.SAAS.QuickBooksOnline.Tasks
{
    /// <summary>
    /// Downloads Currency data from QuickBooks Online.
    /// </summary>
    [TaskAttribute("Export Currencies", "Workflow")]
    [HelpLink("quickbooks-online/export-currencies.html")]
    public class DownloadCurrencies : BaseDownloadTask<CompanyCurrency>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public DownloadCurrencies()
            : base("currencies")
        {
            this.Name = "Export Currencies";
        }
    }
}
