/*
 * Converts a package component, made of a product, a quantity, a price percentage and a status, in
 * both directions between the service PackageProductWithQuantity type and the local
 * PackageWithQuantity class. The Product property is converted through the implicit conversions
 * between the two Product types. The other three properties are copied unchanged.
 */
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.CloudCommercePro.Objects.Products
{
    /// <summary>
    /// Serialized under the service's XML type name PackageProductWithQuantity.
    /// </summary>
    [XmlType("PackageProductWithQuantity")]
    public class PackageWithQuantity
    {
        /// <summary>
        /// Makes Product non-null on a newly constructed instance. The inbound operator replaces
        /// this object with the converted service product straight away.
        /// </summary>
        public PackageWithQuantity()
        {
            this.Product = new Quaberia.Ecommerce.CloudCommercePro.Objects.Products.Product();
        }

        public Quaberia.Ecommerce.CloudCommercePro.Objects.Products.Product Product { get; set; }

        public int Quantity { get; set; }

        /// <summary>
        /// Copied as given in both directions. No range check or price calculation is done here.
        /// </summary>
        public decimal ProductPricePercentage { get; set; }

        /// <summary>
        /// Status is a plain string here and is passed through unchanged, without mapping to an
        /// enum.
        /// </summary>
        public string StatusID { get; set; }

        public static implicit operator Quaberia.Ecommerce.CloudCommercePro.Objects.Products.PackageWithQuantity(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity apiPackage)
        {
            // The Product assignment below compiles only through a user-defined conversion between
            // the service and local Product types, so it builds a local Product. A null apiPackage
            // throws on the first property read.
            Quaberia.Ecommerce.CloudCommercePro.Objects.Products.PackageWithQuantity package = new Quaberia.Ecommerce.CloudCommercePro.Objects.Products.PackageWithQuantity();

            package.Product = apiPackage.Product;
            package.Quantity = apiPackage.Quantity;
            package.ProductPricePercentage = apiPackage.ProductPricePercentage;
            package.StatusID = apiPackage.StatusID;

            return package;
        }

        public static implicit operator Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity(Quaberia.Ecommerce.CloudCommercePro.Objects.Products.PackageWithQuantity package)
        {
            Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity apiPackage = new Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity();

            // Converts the local Product back to the service Product through the reverse
            // conversion. A null package throws here.
            apiPackage.Product = package.Product;
            apiPackage.Quantity = package.Quantity;
            apiPackage.ProductPricePercentage = package.ProductPricePercentage;
            apiPackage.StatusID = package.StatusID;

            // A new service object is returned, and the local package is left unchanged.
            return apiPackage;
        }
    }
}
