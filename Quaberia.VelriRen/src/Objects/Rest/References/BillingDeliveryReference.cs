/*
 * Billing delivery reference whose typed record is a DeliveryMethod.
 */
namespace Quaberia.VelriRen.Objects.Rest.References
{
    public class BillingDeliveryReference : BaseFetchableReference<DeliveryMethod> { }
}
