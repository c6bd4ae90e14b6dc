/*
 * Points to a work type, typed to the WorkType resource.
 */
namespace Quaberia.VelriRen.Objects.Rest.References
{
    public class WorkTypeReference : BaseFetchableReference<WorkType> { }
}
