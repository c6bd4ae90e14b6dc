/*
 * Defines a workflow task that exports posted sales transactions from Sage 200 Online on the
 * date-filterable download base. It adds expansions for the customer and the tax, nominal, bank
 * and allocation item collections, then reads the sales_posted_transactions resource with the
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
    [Task("Export Sales Transactions", "Workflow")]
    [HelpLink("sage-200-online/export-sales-transactions.html")]
    public class DownloadSalesTransactions : BaseDateFilterableDownloadTask<SalesTransaction>
    {
        public DownloadSalesTransactions() : base("sales_transaction") { Name = "Export Sales Transactions"; }

        #region Interface

        protected override ODataParameters GetRequestParameters()
        {
            var parameters = base.GetRequestParameters();
            // Assigning a new list replaces any base expansion; this one names the customer and
            // five item collections, including both allocation session and allocation history
            // items.
            parameters.Expand = new List<string>() { "customer", "tax_analysis_items", "nominal_analysis_items", "bank_items", "allocation_session_items", "allocation_history_items" };
            return parameters;
        }

        protected override IEnumerable<SalesTransaction> GetRecords(ODataParameters parameters)
        {
            // The resource name differs from the "sales_transaction" string passed to the base
            // constructor.
            return Client.Get<SalesTransaction>("sales_posted_transactions", parameters);
        }

        #endregion
    }
}
