/*
 * Sla reference whose typed record slot holds an Sla object.
 */
namespace Quaberia.VelriRen.Objects.Rest.References
{
    public class SlaReference : BaseFetchableReference<Sla> { }
}
