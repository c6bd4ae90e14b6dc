/*
 * Points to a billing status, with a BillingStatus record slot.
 */
namespace Quaberia.VelriRen.Objects.Rest.References
{
    public class BillingStatusReference : BaseFetchableReference<BillingStatus> { }
}
