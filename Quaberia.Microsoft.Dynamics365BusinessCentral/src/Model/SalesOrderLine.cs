
namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Model {
    /// <summary>
    /// Sales order line.
    /// </summary>
    public class SalesOrderLine : BaseSalesDocumentLine {
    }
}
