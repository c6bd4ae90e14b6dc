/*
 * Exports payment terms as returned by the API, with no expands or per-record processing.
 */
using Quaberia.Core.Attributes;
using Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Tasks
{
    [Task("Export Payment Terms", "Workflow")]
    [HelpLink("https://docs.example/workflow/documentation/dynamics-365-business-central/export-payment-terms.html")]
    public class ExportPaymentTerms : BaseExportTask<PaymentTerm>
    {
        public ExportPaymentTerms() : base("payment_terms")
        {
            Name = "Export Payment Terms";
        }

        /// <summary>
        /// Only the source API is chosen here; fetching and output come from the base export task.
        /// </summary>
        protected override IGettableApi<PaymentTerm> GetApi()
        {
            return Client.PaymentTerms;
        }
    }
}
