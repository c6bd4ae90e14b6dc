using Intuit.Ipp.Data;
using Intuit.Ipp.DataService;
using Quaberia.Core.Attributes;

namespace Quaberia.SAAS.QuickBooksOnline.Tasks
{
    /// <summary>
    /// Downloads Payment data from QuickBooks Online.
    /// </summary>
    [TaskAttribute("Export Payments", "Workflow")]
    [HelpLink("quickbooks-online/export-payments.html")]
    public class DownloadPayments : BaseDownloadTask<Payment>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public DownloadPayments()
            : base("payments")
        {
            // "payments" is the key the base class uses for this export.
            this.Name = "Export Payments";
        }
    }
}
