/*
 * Extends BaseDimension with a product id and a label count, and converts the whole set to and
 * from the service's ProductDimensions type through two implicit operators. Each direction builds
 * a new object, copies the id, the label count and the four measurements unchanged, and maps the
 * length and weight unit enums by member name. No value is rescaled when its unit is mapped, so a
 * measurement only has meaning together with its unit.
 */
namespace Quaberia.Ecommerce.CloudCommercePro.Objects.Products
{
    /// <summary>
    /// Width, Length, Height, Weight, DimensionType and WeightType are inherited from
    /// BaseDimension. This class adds only the two integer fields.
    /// </summary>
    public class ProductDimension : BaseDimension
    {
        public int ProductId { get; set; }
        public int Labels { get; set; }

        /// <summary>
        /// A null argument throws NullReferenceException at the first field read. Measurements are
        /// copied as they are: a Width of 25 with centimeter stays 25 centimeter and is never
        /// turned into 250 millimeter.
        /// </summary>
        public static implicit operator ProductDimension(CloudCommerceProApiProductService.ProductDimensions apiDimension)
        {
            ProductDimension dimension = new ProductDimension();
            dimension.ProductId = apiDimension.ProductId;
            dimension.Labels = apiDimension.Labels;
            dimension.Width = apiDimension.Width;
            dimension.Length = apiDimension.Length;
            dimension.Height = apiDimension.Height;
            dimension.Weight = apiDimension.Weight;

            // Seven length units, matched by name rather than by numeric value. A service value
            // outside them leaves DimensionType at whatever a new ProductDimension starts with.
            switch (apiDimension.DimensionType)
            {
                case CloudCommerceProApiProductService.DimensionMeasurement.centimeter:
                    dimension.DimensionType = Dimension.centimeter;
                    break;
                case CloudCommerceProApiProductService.DimensionMeasurement.feet:
                    dimension.DimensionType = Dimension.feet;
                    break;
                case CloudCommerceProApiProductService.DimensionMeasurement.inch:
                    dimension.DimensionType = Dimension.inch;
                    break;
                case CloudCommerceProApiProductService.DimensionMeasurement.kilometer:
                    dimension.DimensionType = Dimension.kilometer;
                    break;
                case CloudCommerceProApiProductService.DimensionMeasurement.meter:
                    dimension.DimensionType = Dimension.meter;
                    break;
                case CloudCommerceProApiProductService.DimensionMeasurement.mile:
                    dimension.DimensionType = Dimension.mile;
                    break;
                case CloudCommerceProApiProductService.DimensionMeasurement.millimeter:
                    dimension.DimensionType = Dimension.millimeter;
                    break;
            }

            // Five weight units, mapped the same way. The Products. prefix makes the name resolve
            // to the enum rather than the inherited Weight property.
            switch (apiDimension.WeightType)
            {
                case CloudCommerceProApiProductService.WeightMeasurement.gram:
                    dimension.WeightType = Products.Weight.gram;
                    break;
                case CloudCommerceProApiProductService.WeightMeasurement.kilogram:
                    dimension.WeightType = Products.Weight.kilogram;
                    break;
                case CloudCommerceProApiProductService.WeightMeasurement.ounce:
                    dimension.WeightType = Products.Weight.ounce;
                    break;
                case CloudCommerceProApiProductService.WeightMeasurement.pound:
                    dimension.WeightType = Products.Weight.pound;
                    break;
                case CloudCommerceProApiProductService.WeightMeasurement.stone:
                    dimension.WeightType = Products.Weight.stone;
                    break;
            }

            return dimension;
        }

        /// <summary>
        /// Same field copy in the other direction. A null ProductDimension also throws at the first
        /// read, and measurements again pass through unchanged.
        /// </summary>
        public static implicit operator CloudCommerceProApiProductService.ProductDimensions(ProductDimension dimension)
        {
            CloudCommerceProApiProductService.ProductDimensions apiDimension = new CloudCommerceProApiProductService.ProductDimensions();
            apiDimension.ProductId = dimension.ProductId;
            apiDimension.Labels = dimension.Labels;
            apiDimension.Width = dimension.Width;
            apiDimension.Length = dimension.Length;
            apiDimension.Height = dimension.Height;
            apiDimension.Weight = dimension.Weight;

            // An unmatched length unit leaves the new service object's DimensionType at its
            // initial value.
            switch (dimension.DimensionType)
            {
                case Dimension.centimeter:
                    apiDimension.DimensionType = CloudCommerceProApiProductService.DimensionMeasurement.centimeter;
                    break;
                case Dimension.feet:
                    apiDimension.DimensionType = CloudCommerceProApiProductService.DimensionMeasurement.feet;
                    break;
                case Dimension.inch:
                    apiDimension.DimensionType = CloudCommerceProApiProductService.DimensionMeasurement.inch;
                    break;
                case Dimension.kilometer:
                    apiDimension.DimensionType = CloudCommerceProApiProductService.DimensionMeasurement.kilometer;
                    break;
                case Dimension.meter:
                    apiDimension.DimensionType = CloudCommerceProApiProductService.DimensionMeasurement.meter;
                    break;
                case Dimension.mile:
                    apiDimension.DimensionType = CloudCommerceProApiProductService.DimensionMeasurement.mile;
                    break;
                case Dimension.millimeter:
                    apiDimension.DimensionType = CloudCommerceProApiProductService.DimensionMeasurement.millimeter;
                    break;
            }

            // An unmatched weight unit likewise leaves WeightType at the initial value of the new
            // service object.
            switch (dimension.WeightType)
            {
                case Products.Weight.gram:
                    apiDimension.WeightType = CloudCommerceProApiProductService.WeightMeasurement.gram;
                    break;
                case Products.Weight.kilogram:
                    apiDimension.WeightType = CloudCommerceProApiProductService.WeightMeasurement.kilogram;
                    break;
                case Products.Weight.ounce:
                    apiDimension.WeightType = CloudCommerceProApiProductService.WeightMeasurement.ounce;
                    break;
                case Products.Weight.pound:
                    apiDimension.WeightType = CloudCommerceProApiProductService.WeightMeasurement.pound;
                    break;
                case Products.Weight.stone:
                    apiDimension.WeightType = CloudCommerceProApiProductService.WeightMeasurement.stone;
                    break;
            }

            return apiDimension;
        }
    }
}
