/*
 * One purchasable variant of a product, linked by id_product, with its own images and option
 * values in associations, which the constructor creates. Quantity, prices, weight and minimal
 * quantity are strings here, unlike Product's decimals, so numeric use needs parsing.
 */
using System;
using System.Xml.Serialization;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects.Associations;

namespace Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects
{
    public class ProductCombination : BaseObject
    {
        public ProductCombination()
        {
            this.associations = new AssociationsProductCombination();
        }

        public Nullable<long> id_product { get; set; }
        public bool is_default { get; set; }
        public string quantity { get; set; }
        public string reference { get; set; }
        public string upc { get; set; }
        public string wholesale_price { get; set; }
        public string price { get; set; }
        public string weight { get; set; }
        public string minimal_quantity { get; set; }
        public AssociationsProductCombination associations { get; set; }

    }
}
