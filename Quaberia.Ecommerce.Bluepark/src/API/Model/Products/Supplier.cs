/*
 * Supplier that adds a nullable drop-shipper flag to the inherited base fields.
 */
namespace Quaberia.Ecommerce.Bluepark.API.Model.Products
{
    public class Supplier : BaseBlueparkModel
    {
        public bool? IsDropShipper { get; set; }
        public bool ShouldSerializeIsDropShipper() => IsDropShipper != null;
    }
}
