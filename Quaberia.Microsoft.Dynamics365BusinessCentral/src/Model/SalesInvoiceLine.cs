
namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Model {
    /// <summary>
    /// Sales invoice line.
    /// </summary>
    public class SalesInvoiceLine : BaseSalesDocumentLine {
    }
}
