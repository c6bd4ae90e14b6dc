/*
 * Defines a workflow task that exports posted purchase transactions from Sage 200 Online on the
 * date-filterable download base. It adds expansions for the supplier and the tax, nominal, bank
 * and allocation item collections, then reads the purchase_posted_transactions resource with the
 * parameters it receives.
 */
using System.Collections.Generic;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage200Online.ApiClient;
using Quaberia.ERP.Sage200Online.Objects;

namespace Quaberia.ERP.Sage200Online.Tasks
{
    [Task("Export Purchase Transactions", "Workflow")]
    [HelpLink("sage-200-online/export-purchase-transactions.html")]
    public class DownloadPurchaseTransactions : BaseDateFilterableDownloadTask<PurchaseTransaction>
    {
        public DownloadPurchaseTransactions() : base("purchase_transaction") { Name = "Export Purchase Transactions"; }

        #region Interface

        protected override ODataParameters GetRequestParameters()
        {
            var parameters = base.GetRequestParameters();
            // The new list replaces any base expansion; it names the supplier and five item
            // collections, including both allocation session and allocation history items.
            parameters.Expand = new List<string>() { "supplier", "tax_analysis_items", "nominal_analysis_items", "bank_items", "allocation_session_items", "allocation_history_items" };
            return parameters;
        }

        protected override IEnumerable<PurchaseTransaction> GetRecords(ODataParameters parameters)
        {
            // The resource name here differs from the "purchase_transaction" string passed to the
            // base constructor; they are independent values.
            return Client.Get<PurchaseTransaction>("purchase_posted_transactions", parameters);
        }

        #endregion
    }
}
