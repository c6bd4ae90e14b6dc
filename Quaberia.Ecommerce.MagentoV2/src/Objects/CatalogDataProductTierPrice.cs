/*
 * Holds one tier price row, keyed by customer group and quantity. Its numbers are nullable, so an
 * unset field stays distinct from zero.
 */
using System;

using Quaberia.Ecommerce.MagentoV2;
using Quaberia.Ecommerce.MagentoV2.Extensions;
using Quaberia.Ecommerce.MagentoV2.Interfaces;

namespace Quaberia.Ecommerce.MagentoV2.Objects
{
    [Serializable]
    public class CatalogDataProductTierPrice : CustomObject
    {
        public int? customer_group_id { get; set; }
        public double? qty { get; set; }
        public double? value { get; set; }
        public CatalogDataProductTierPriceExtensionAttributes extension_attributes { get; set; }
    }
}
