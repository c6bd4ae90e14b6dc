using Intuit.Ipp.Data;
using Intuit.Ipp.DataService;
using Quaberia.Core.Attributes;
using Quaberia.SAAS.QuickBooksOnline.Extensions;

namespace Quaberia.SAAS.QuickBooksOnline.Tasks
{
    /// <summary>
    /// Downloads Bill data from QuickBooks Online.
    /// </summary>
    [TaskAttribute("Export Bills", "Workflow")]
    public class DownloadBills : BaseDownloadTask<Bill>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public DownloadBills()
            : base("bills")
        {
            // "bills" is the key the base class uses. Unit prices on each line are normalised in
            // ProcessRecord, as they are for the other transaction exports.
            this.Name = "Export Bills";
        }

        /// <summary>
        /// Process each line for a transaction.
        /// </summary>
        /// <param name="record">The current bill.</param>
        public override void ProcessRecord(Bill record)
        {
            // Convert decimal (.0000) values on items to the appropriate decimal value
            record.Line.ConvertUnitPricesToDecimal();
        }
    }
}
