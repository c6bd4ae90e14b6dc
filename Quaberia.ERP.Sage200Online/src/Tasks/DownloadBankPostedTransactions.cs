/*
 * Defines a workflow task that exports posted bank transactions from Sage 200 Online on top of the
 * date-filterable download base. It takes the base request parameters, adds an expansion of the
 * related bank record, and fetches records from the bank_posted_transactions resource with
 * whatever parameters it is given.
 */
using System.Collections.Generic;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Exceptions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage200Online.ApiClient;
using Quaberia.ERP.Sage200Online.Objects;

namespace Quaberia.ERP.Sage200Online.Tasks
{
    [Task("Export Bank Posted Transactions", "Workflow")]
    [HelpLink("sage-200-online/export-bank-posted-transactions.html")]
    public class DownloadBankPostedTransactions : BaseDateFilterableDownloadTask<BankPostedTransaction>
    {
        public DownloadBankPostedTransactions() : base("bank_posted_transactions") { Name = "Export Bank Posted Transactions"; }

        #region Interface

        protected override ODataParameters GetRequestParameters()
        {
            var parameters = base.GetRequestParameters();
            // Assigning a new list replaces any expand list the base set, so each transaction is
            // requested with its bank record inline.
            parameters.Expand = new List<string>() { "bank" };
            return parameters;
        }

        protected override IEnumerable<BankPostedTransaction> GetRecords(ODataParameters parameters)
        {
            // Hands the parameters to the client unchanged; the resource name is given here
            // independently of the constructor argument.
            return Client.Get<BankPostedTransaction>("bank_posted_transactions", parameters);
        }

        #endregion
    }
}
