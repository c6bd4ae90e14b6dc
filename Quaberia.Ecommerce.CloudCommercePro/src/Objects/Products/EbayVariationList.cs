/*
 * Converts between an array of service APIEbayVariation records and an EbayVariationList. Each
 * element is converted through EbayVariation's implicit operators, and null or empty input gives
 * an empty, non-null result in both directions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.CloudCommercePro.Objects.Products
{
    /// <summary>
    /// Serialized as APIEbayVariations. Being a List subclass, it serializes as a sequence of
    /// EbayVariation items.
    /// </summary>
    [XmlType("APIEbayVariations")]
    public class EbayVariationList : List<Quaberia.Ecommerce.CloudCommercePro.Objects.Products.EbayVariation>
    {
        /// <summary>
        /// A null or empty array gives an empty list. Other elements are converted in order by
        /// EbayVariation's inbound operator, where a null element would throw.
        /// </summary>
        public static implicit operator Quaberia.Ecommerce.CloudCommercePro.Objects.Products.EbayVariationList(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIEbayVariation[] apiVariations)
        {
            Quaberia.Ecommerce.CloudCommercePro.Objects.Products.EbayVariationList variationList = new Quaberia.Ecommerce.CloudCommercePro.Objects.Products.EbayVariationList();

            if (apiVariations != null && apiVariations.Count() > 0)
            {
                foreach (Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIEbayVariation variation in apiVariations)
                {
                    variationList.Add(variation);
                }
            }

            return variationList;
        }

        /// <summary>
        /// A null or empty list gives an array of length zero. Other items are converted in order
        /// by EbayVariation's outbound operator.
        /// </summary>
        public static implicit operator Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIEbayVariation[](Quaberia.Ecommerce.CloudCommercePro.Objects.Products.EbayVariationList variations)
        {
            List<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIEbayVariation> apiVariations = new List<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIEbayVariation>();

            if (variations != null && variations.Count > 0)
            {
                foreach (Quaberia.Ecommerce.CloudCommercePro.Objects.Products.EbayVariation variation in variations)
                {
                    apiVariations.Add(variation);
                }
            }

            // The temporary list is turned into an array because the service type expects an
            // array.
            return apiVariations.ToArray();
        }
    }
}
