/*
 * Points to an ownership type, with an OwnershipType record slot.
 */
namespace Quaberia.VelriRen.Objects.Rest.References
{
    public class OwnershipTypeReference : BaseFetchableReference<OwnershipType> { }
}
