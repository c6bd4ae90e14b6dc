/*
 * Catalog item reference adding a string identifier to id and name.
 */
namespace Quaberia.VelriRen.Objects.Rest.References
{
    public class CatalogItemReference : BaseFetchableReference<CatalogItem>
    {
        public string identifier { get; set; }
    }
}
