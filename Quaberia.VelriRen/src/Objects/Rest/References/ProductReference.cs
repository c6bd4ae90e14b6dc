/*
 * Product reference adding a description string beside its Product record.
 */
namespace Quaberia.VelriRen.Objects.Rest.References
{
    public class ProductReference : BaseFetchableReference<Product>
    {
        public string description { get; set; }
    }
}
