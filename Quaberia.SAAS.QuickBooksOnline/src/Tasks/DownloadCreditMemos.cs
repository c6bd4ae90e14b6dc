using Intuit.Ipp.Data;
using Quaberia.SAAS.QuickBooksOnline.Extensions;
using Intuit.Ipp.DataService;
using Quaberia.Core.Attributes;

namespace Quaberia.SAAS.QuickBooksOnline.Tasks
{
    /// <summary>
    /// Downloads Credit Memo data from QuickBooks Online.
    /// </summary>
    [TaskAttribute("Export Credit Memos", "Workflow")]
    [HelpLink("quickbooks-online/export-credit-memos.html")]
    public class DownloadCreditMemos : BaseDownloadTask<CreditMemo>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public DownloadCreditMemos()
            : base("credit_memos")
        {
            // "credit_memos" is the key the base class uses for this export.
            this.Name = "Export Credit Memos";
        }

        /// <summary>
        /// Process each line for a transaction.
        /// </summary>
        /// <param name="record">The current credit memo.</param>
        public override void ProcessRecord(CreditMemo record)
        {
            // Convert decimal (.0000) values on items to the appropriate decimal value
            record.Line.ConvertUnitPricesToDecimal();
        }
    }
}
