/*
 * Points to a classification, with a Classification record slot.
 */
namespace Quaberia.VelriRen.Objects.Rest.References
{
    public class ClassificationReference : BaseFetchableReference<Classification> { }
}
