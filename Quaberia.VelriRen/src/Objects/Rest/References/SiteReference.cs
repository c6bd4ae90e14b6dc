/*
 * Site reference whose typed record is a CompanySite, not Site.
 */
namespace Quaberia.VelriRen.Objects.Rest.References
{
    public class SiteReference : BaseFetchableReference<CompanySite> { }
}
