/*
 * Converts a marketplace variation record in both directions between the service APIEbayVariation
 * type and the local EbayVariation class. Each implicit operator creates a new object and copies
 * the same seven properties across unchanged.
 */
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.CloudCommercePro.Objects.Products
{
    /// <summary>
    /// Serialized under the service's XML type name APIEbayVariation.
    /// </summary>
    [XmlType("APIEbayVariation")]
    public class EbayVariation
    {
    public int EbayVariationID { get; set; }

    public int VariationID { get; set; }

    public int Stock { get; set; }

    /// <summary>
    /// Options is carried as a single string. Neither operator parses or splits it.
    /// </summary>
    public string Options { get; set; }

    public string SKU { get; set; }

    public string Barcode { get; set; }

    public string ListingID { get; set; }


    /// <summary>
    /// Runs implicitly, including once per element in EbayVariationList. A null argument throws on
    /// the first property read. Barcode is assigned before SKU, but the assignments are
    /// independent, so their order has no effect.
    /// </summary>
    public static implicit operator Quaberia.Ecommerce.CloudCommercePro.Objects.Products.EbayVariation(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIEbayVariation apiVariation)
        {
            Quaberia.Ecommerce.CloudCommercePro.Objects.Products.EbayVariation variation = new Quaberia.Ecommerce.CloudCommercePro.Objects.Products.EbayVariation();

            variation.EbayVariationID = apiVariation.EbayVariationID;
            variation.VariationID = apiVariation.VariationID;
            variation.Stock = apiVariation.Stock;
            variation.Options = apiVariation.Options;
            variation.Barcode = apiVariation.Barcode;
            variation.SKU = apiVariation.SKU;
            variation.ListingID = apiVariation.ListingID;

            return variation;
        }

        /// <summary>
        /// Mirror of the inbound operator, building a new service object from the same seven
        /// properties. A null argument throws.
        /// </summary>
        public static implicit operator Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIEbayVariation(Quaberia.Ecommerce.CloudCommercePro.Objects.Products.EbayVariation variation)
        {
            Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIEbayVariation apiVariation = new Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIEbayVariation();

            apiVariation.EbayVariationID = variation.EbayVariationID;
            apiVariation.VariationID = variation.VariationID;
            apiVariation.Stock = variation.Stock;
            apiVariation.Options = variation.Options;
            apiVariation.Barcode = variation.Barcode;
            apiVariation.SKU = variation.SKU;
            apiVariation.ListingID = variation.ListingID;

            return apiVariation;
        }
    }
}
