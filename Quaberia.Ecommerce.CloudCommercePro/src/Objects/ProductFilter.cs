using System.ComponentModel;
using Quaberia.Core.Objects;


namespace Quaberia.Ecommerce.CloudCommercePro.Objects
{
    /// <summary>
    /// This class is used for specifying how you'd like to FilterProducts by
    /// in any of the product Get*** Quaberia services that allow you to specify the filter option.
    /// </summary>
    public class ProductFilter
    {
        /// <summary>
        /// With the defaults the filter is by Id, using an empty QuaberiaObject as the value.
        /// </summary>
        public ProductFilter()
        {
            ProductFilterField = ProductFilterType.Id;
            ProductFilterValue = new QuaberiaObject();
        }

        /// <summary>
        /// Optionally select how you'd like to FilterProducts for
        /// any Get*** Quaberia services that allow you to give this 
        /// parameter.
        /// eg. Id or Code.
        /// </summary>
        [DisplayName("Product Filter Field")]
        [Description("Optionally filter by either the product id or barcode")]
        public ProductFilterType ProductFilterField { get; set; }

        /// <summary>
        /// The value of the product that you're filtering for, in any of the
        /// product Quaberia services that expose this parameter.
        /// The value can be a list of Ids or a list of barcodes.
        /// </summary>
        [DisplayName("Product Filter Value")]
        [Description("Enter the value of the product you're filtering for.")]
        public QuaberiaObject ProductFilterValue { get; set; }
    }
}
