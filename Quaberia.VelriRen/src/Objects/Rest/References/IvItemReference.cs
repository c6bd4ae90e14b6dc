/*
 * IvItem reference typed to CatalogItem, with an extra identifier string.
 */
namespace Quaberia.VelriRen.Objects.Rest.References
{
    public class IvItemReference : BaseFetchableReference<CatalogItem>
    {
        public string identifier { get; set; }
    }
}
