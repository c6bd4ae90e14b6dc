
namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Model {
    /// <summary>
    /// Sales quote line.
    /// </summary>
    public class SalesQuoteLine : BaseSalesDocumentLine {
    }
}
