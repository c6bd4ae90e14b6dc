/*
 * Converts between an array of service APIProductImage records and an ImageList. Each element is
 * converted through Image's implicit operators, so the per-item rules there apply. Null or empty
 * input gives an empty, non-null result in both directions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.CloudCommercePro.Objects.Products
{
    /// <summary>
    /// Serialized as APIProductImages, a sequence of Image items.
    /// </summary>
    [XmlType("APIProductImages")]
    public class ImageList : List<Quaberia.Ecommerce.CloudCommercePro.Objects.Products.Image>
    {
        /// <summary>
        /// A null or empty array gives an empty list. Other elements are converted in order by
        /// Image's inbound operator, which throws on a null element.
        /// </summary>
        public static implicit operator Quaberia.Ecommerce.CloudCommercePro.Objects.Products.ImageList(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductImage[] productImages)
        {
            Quaberia.Ecommerce.CloudCommercePro.Objects.Products.ImageList imageList = new Quaberia.Ecommerce.CloudCommercePro.Objects.Products.ImageList();

            if (productImages != null && productImages.Count() > 0)
            {
                foreach (Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductImage productImg in productImages)
                {
                    imageList.Add(productImg);
                }
            }

            return imageList;
        }

        /// <summary>
        /// A null or empty list gives an array of length zero. Other items are converted in order
        /// by Image's outbound operator.
        /// </summary>
        public static implicit operator Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductImage[](Quaberia.Ecommerce.CloudCommercePro.Objects.Products.ImageList images)
        {
            List<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductImage> productImages = new List<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductImage>();

            if (images != null && images.Count > 0)
            {
                foreach (Quaberia.Ecommerce.CloudCommercePro.Objects.Products.Image productImg in images)
                {
                    productImages.Add(productImg);
                }
            }

            // An array is returned because that is the service's collection type.
            return productImages.ToArray();
        }
    }
}
