/*
 * Describes one link from the product named by sku to the product named by linked_product_sku,
 * with a link type and a position. It has no unique_id mapping.
 */
using System;

using Quaberia.Ecommerce.MagentoV2;
using Quaberia.Ecommerce.MagentoV2.Interfaces;

namespace Quaberia.Ecommerce.MagentoV2.Objects
{
    [Serializable]
    public class CatalogDataProductLink : CustomObject
    {
        public string sku { get; set; }
        public string link_type { get; set; }
        public string linked_product_sku { get; set; }
        public string linked_product_type { get; set; }
        public int? position { get; set; }
        public CatalogDataProductLinkExtension extension_attributes { get; set; }
    }
}
