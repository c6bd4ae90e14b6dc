/*
 * Converts Amazon variation records between the product service's APIAmazonVariation type and the
 * local AmazonVariation class, both one at a time and as lists. The list operators loop over the
 * elements and pass each one to the element operators below. Every conversion therefore builds new
 * objects field by field instead of sharing instances. The XmlType names make the local types
 * serialize under the service's element names.
 */
using System.Collections.Generic;
using System.Linq;

namespace Quaberia.Ecommerce.CloudCommercePro.Objects.Products {

    [System.Xml.Serialization.XmlType("APIAmazonVariations")]
    public class AmazonVariationList : List<AmazonVariation> {
        /// <summary>
        /// A null or empty array yields an empty list, never null. Each element is added through
        /// the implicit conversion to AmazonVariation.
        /// </summary>
        public static implicit operator AmazonVariationList(CloudCommerceProApiProductService.APIAmazonVariation[] apiVariations) {
            var apiList = new AmazonVariationList();
            if (apiVariations != null && apiVariations.Count() > 0) {
                foreach (CloudCommerceProApiProductService.APIAmazonVariation apiVariation in apiVariations) {
                    apiList.Add(apiVariation);
                }
            }
            return apiList;
        }
        /// <summary>
        /// Typing the foreach variable as the service type makes each element go through
        /// AmazonVariation's conversion below. A null or empty list yields an empty array rather
        /// than null.
        /// </summary>
        public static implicit operator CloudCommerceProApiProductService.APIAmazonVariation[] (AmazonVariationList variations) {
            var variationList = new List<CloudCommerceProApiProductService.APIAmazonVariation>();
            if (variations != null && variations.Count > 0) {
                foreach (CloudCommerceProApiProductService.APIAmazonVariation variation in variations) {
                    variationList.Add(variation);
                }
            }
            return variationList.ToArray();
        }
    }

    [System.Xml.Serialization.XmlType("APIAmazonVariation")]
    public class AmazonVariation {
        public int AmazonVariationID { get; set; }
        public int VariationID { get; set; }
        public int Stock { get; set; }
        public string Options { get; set; }
        public string Barcode { get; set; }
        public string ASIN { get; set; }
        public string SKU { get; set; }

        /// <summary>
        /// Copies all seven properties one to one. The argument is dereferenced without a check, so
        /// a null element throws NullReferenceException.
        /// </summary>
        public static implicit operator AmazonVariation(CloudCommerceProApiProductService.APIAmazonVariation apiVariation) {
            var variation = new AmazonVariation();
            variation.AmazonVariationID = apiVariation.AmazonVariationID;
            variation.VariationID = apiVariation.VariationID;
            variation.Stock = apiVariation.Stock;
            variation.Options = apiVariation.Options;
            variation.Barcode = apiVariation.Barcode;
            variation.ASIN = apiVariation.ASIN;
            variation.SKU = apiVariation.SKU;
            return variation;
        }
        public static implicit operator CloudCommerceProApiProductService.APIAmazonVariation(AmazonVariation variation) {
            var apiVariation = new CloudCommerceProApiProductService.APIAmazonVariation();
            apiVariation.AmazonVariationID = variation.AmazonVariationID;
            apiVariation.VariationID = variation.VariationID;
            apiVariation.Stock = variation.Stock;
            apiVariation.Options = variation.Options;
            apiVariation.Barcode = variation.Barcode;
            apiVariation.ASIN = variation.ASIN;
            apiVariation.SKU = variation.SKU;
            return apiVariation;
        }
    }
}
