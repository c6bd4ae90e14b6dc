/*
 * Invoice template record holding a name, a default flag and a work-order flag.
 */
namespace Quaberia.VelriRen.Objects.Rest {
    using Quaberia.VelriRen.Objects.Rest.Attributes;

    /// <summary>
    /// This base URL is written without a leading slash.
    /// </summary>
    [RestApiResource("finance/invoiceTemplates")]
    public class InvoiceTemplate : BaseVelriRenRestObject{

        public string name { get; set; }

        public bool? defaultFlag { get; set; }

        public bool? workOrderFlag { get; set; }
    }
}
