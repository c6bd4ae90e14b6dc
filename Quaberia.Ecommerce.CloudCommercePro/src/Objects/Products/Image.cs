/*
 * Converts product image records in both directions between the service APIProductImage type and
 * the local Image class. Each implicit operator copies the same seven properties into a new
 * object, and the image data and URL pass through as plain strings.
 */
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.CloudCommercePro.Objects.Products
{
    /// <summary>
    /// Serialized under the service's XML type name APIProductImage.
    /// </summary>
    [XmlType("APIProductImage")]
    public class Image
    {
    public int ID { get; set; }

    public int ProductID { get; set; }

    public int BrandID { get; set; }

    /// <summary>
    /// Held and passed on as an ordinary string. Neither operator decodes, checks or resizes its
    /// content.
    /// </summary>
    public string strBS64 { get; set; }

    public string FileName { get; set; }

    public string FileExtension { get; set; }

    public string URL { get; set; }

    /// <summary>
    /// Used implicitly, including by ImageList for each array element. A null argument throws on
    /// the first property read.
    /// </summary>
    public static implicit operator Quaberia.Ecommerce.CloudCommercePro.Objects.Products.Image(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductImage productImage)
        {
            Quaberia.Ecommerce.CloudCommercePro.Objects.Products.Image image = new Quaberia.Ecommerce.CloudCommercePro.Objects.Products.Image();

            image.ID = productImage.ID;
            image.ProductID = productImage.ProductID;
            image.BrandID = productImage.BrandID;
            image.strBS64 = productImage.strBS64;
            image.FileName = productImage.FileName;
            image.FileExtension = productImage.FileExtension;
            image.URL = productImage.URL;

            return image;
        }

        /// <summary>
        /// Mirror of the inbound operator, producing a new service image with the same seven
        /// values. A null argument throws.
        /// </summary>
        public static implicit operator Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductImage(Quaberia.Ecommerce.CloudCommercePro.Objects.Products.Image image)
        {
            Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductImage productImage = new Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductImage();

            productImage.ID = image.ID;
            productImage.ProductID = image.ProductID;
            productImage.BrandID = image.BrandID;
            productImage.strBS64 = image.strBS64;
            productImage.FileName = image.FileName;
            productImage.FileExtension = image.FileExtension;
            productImage.URL = image.URL;

            return productImage;
        }
    }
}
