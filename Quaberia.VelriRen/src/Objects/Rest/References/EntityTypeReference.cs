/*
 * Points to an entity type, with an EntityType record slot.
 */
namespace Quaberia.VelriRen.Objects.Rest.References
{
    public class EntityTypeReference : BaseFetchableReference<EntityType> { }
}
