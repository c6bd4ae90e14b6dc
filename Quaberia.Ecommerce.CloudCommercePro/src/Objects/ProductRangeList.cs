/*
 * Converts an array of APIProductRange from the product range service into a ProductRangeList,
 * adding each element through an implicit conversion to ProductRange; a null or empty array gives
 * an empty list, never null.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductRangeService;


namespace Quaberia.Ecommerce.CloudCommercePro.Objects
{
    [XmlType("ProductRanges")]
    public class ProductRangeList : List<ProductRange>
    {
        public static implicit operator
            ProductRangeList(APIProductRange[] apiProductRanges)
        {
            var retVal = new ProductRangeList();

            if (apiProductRanges != null && apiProductRanges.Count() > 0)
            {
                foreach (var productRange in apiProductRanges)
                {
                    retVal.Add(productRange);
                }
            }

            return retVal;
        }
    }
}
