/*
 * Reference to an agreement type, with a typed AgreementType record slot.
 */
namespace Quaberia.VelriRen.Objects.Rest.References
{
    public class AgreementTypeReference : BaseFetchableReference<AgreementType> { }
}
