using Quaberia.Ecommerce.WooCommerceV3.Serialization;

namespace Quaberia.Ecommerce.WooCommerceV3.Objects
{
    /// <summary>
    /// A WooCommerce coupon line.
    /// </summary>
    public class CouponLine
    {
        /// <summary>
        /// Item ID.
        /// </summary>
        public int? id { get; set; }

        /// <summary>
        /// Coupon code.
        /// </summary>
        public string code { get; set; }

        /// <summary>
        /// Discounted amount.
        /// </summary>
        public decimal? discount { get; set; }

        /// <summary>
        /// Discounted tax amount.
        /// </summary>
        public decimal? discount_tax { get; set; }
        
        /// <summary>
        /// Coupon line meta data.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem("meta")]
        public Meta[] meta_data { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        public CouponLine()
        {
        }
    }
}
