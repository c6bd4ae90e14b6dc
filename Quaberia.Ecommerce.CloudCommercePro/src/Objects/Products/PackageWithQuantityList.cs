/*
 * Converts between an array of service PackageProductWithQuantity records and a
 * PackageWithQuantityList. Each element is converted through PackageWithQuantity's implicit
 * operators, which also convert the nested Product. Null or empty input gives an empty, non-null
 * result in both directions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.CloudCommercePro.Objects.Products
{
    /// <summary>
    /// Serialized as PackageProductWithQuantities, a sequence of PackageWithQuantity items.
    /// </summary>
    [XmlType("PackageProductWithQuantities")]
    public class PackageWithQuantityList : List<Quaberia.Ecommerce.CloudCommercePro.Objects.Products.PackageWithQuantity>
    {
        /// <summary>
        /// A null or empty array gives an empty list. Other elements are converted in order by
        /// PackageWithQuantity's inbound operator, which throws on a null element.
        /// </summary>
        public static implicit operator Quaberia.Ecommerce.CloudCommercePro.Objects.Products.PackageWithQuantityList(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity[] apiPackages)
        {
            Quaberia.Ecommerce.CloudCommercePro.Objects.Products.PackageWithQuantityList packageList = new Quaberia.Ecommerce.CloudCommercePro.Objects.Products.PackageWithQuantityList();

            if (apiPackages != null && apiPackages.Count() > 0)
            {
                foreach (Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity package in apiPackages)
                {
                    packageList.Add(package);
                }
            }

            return packageList;
        }

        /// <summary>
        /// A null or empty list gives an array of length zero. Other items are converted in order,
        /// with each nested Product converted back as well.
        /// </summary>
        public static implicit operator Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity[](Quaberia.Ecommerce.CloudCommercePro.Objects.Products.PackageWithQuantityList packages)
        {
            List<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity> apiPackages = new List<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity>();

            if (packages != null && packages.Count > 0)
            {
                foreach (Quaberia.Ecommerce.CloudCommercePro.Objects.Products.PackageWithQuantity package in packages)
                {
                    apiPackages.Add(package);
                }
            }

            // An array is returned because the service type expects one.
            return apiPackages.ToArray();
        }
    }
}
