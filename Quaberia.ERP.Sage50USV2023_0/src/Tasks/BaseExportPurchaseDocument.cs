/*
 * Abstract base task for purchase document exports, adding nothing to BaseExportDocument.
 */
namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    public abstract class BaseExportPurchaseDocument : BaseExportDocument
    {
        public BaseExportPurchaseDocument ()
            : base ()
        {
        }
    }
}
