/*
 * Points to a purchase order status, typed to PurchaseOrderStatus.
 */
namespace Quaberia.VelriRen.Objects.Rest.References
{
    public class PurchaseOrderStatusReference : BaseFetchableReference<PurchaseOrderStatus> { }
}
