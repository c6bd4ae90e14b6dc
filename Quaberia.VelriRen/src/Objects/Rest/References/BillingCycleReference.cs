/*
 * Points to a billing cycle, typed to the BillingCycle record.
 */
namespace Quaberia.VelriRen.Objects.Rest.References
{
    public class BillingCycleReference : BaseFetchableReference<BillingCycle> { }
}
