/*
 * Points to billing terms, with a BillingTerms record slot.
 */
namespace Quaberia.VelriRen.Objects.Rest.References
{
    public class BillingTermsReference : BaseFetchableReference<BillingTerms> { }
}
