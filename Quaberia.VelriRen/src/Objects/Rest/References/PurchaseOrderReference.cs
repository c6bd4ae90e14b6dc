/*
 * Points to a purchase order, with a PurchaseOrder record slot.
 */
namespace Quaberia.VelriRen.Objects.Rest.References
{
    public class PurchaseOrderReference : BaseFetchableReference<PurchaseOrder> { }
}
