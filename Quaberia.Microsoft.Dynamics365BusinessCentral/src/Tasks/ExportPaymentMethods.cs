/*
 * Exports payment methods as returned by the API, with no expands and no per-record processing.
 */
using Quaberia.Core.Attributes;
using Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Tasks
{
    [Task("Export Payment Methods", "Workflow")]
    [HelpLink("https://docs.example/workflow/documentation/dynamics-365-business-central/export-payment-methods.html")]
    public class ExportPaymentMethods : BaseExportTask<PaymentMethod>
    {
        public ExportPaymentMethods() : base("payment_methods")
        {
            Name = "Export Payment Methods";
        }

        /// <summary>
        /// Only the source API is chosen here; everything else comes from the base export task.
        /// </summary>
        protected override IGettableApi<PaymentMethod> GetApi()
        {
            return Client.PaymentMethods;
        }
    }
}
