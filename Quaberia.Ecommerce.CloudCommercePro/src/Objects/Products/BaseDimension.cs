/*
 * Holds a product's width, length, height and weight together with the units they are expressed
 * in.
 */
namespace Quaberia.Ecommerce.CloudCommercePro.Objects.Products {
    public class BaseDimension {
        public double Width { get; set; }
        public double Length { get; set; }
        public double Height { get; set; }
        public double Weight { get; set; }
        public Dimension DimensionType { get; set; }
        public Weight WeightType { get; set; }
    }
}
