/*
 * Holds one invoice line with its quantity, prices, row totals, tax and discounts, each in a base_
 * form and an unprefixed form. It also links to the order item, its parent and the product by id.
 * unique_id reads and writes entity_id through the string conversion helpers.
 */
using System;
using System.Xml.Serialization;
using Quaberia.Ecommerce.MagentoV2.Extensions;
using Quaberia.Ecommerce.MagentoV2.Interfaces;

namespace Quaberia.Ecommerce.MagentoV2.Objects
{
    [Serializable]
    public class SalesDataInvoiceItem : CustomObject, IUniqueIdObject
    {
        public string additional_data { get; set; }
        public double? base_cost { get; set; }
        public double? base_discount_amount { get; set; }
        public double? base_discount_tax_compensation_amount { get; set; }
        public double? base_price { get; set; }
        public double? base_price_incl_tax { get; set; }
        public double? base_row_total { get; set; }
        public double? base_row_total_incl_tax { get; set; }
        public double? base_tax_amount { get; set; }
        public string description { get; set; }
        public double? discount_amount { get; set; }
        public int? entity_id { get; set; }
        public double? discount_tax_compensation_amount { get; set; }
        public string name { get; set; }
        public int? order_item_id { get; set; }
        public int? parent_id { get; set; }
        public double? price { get; set; }
        public double? price_incl_tax { get; set; }
        public int? product_id { get; set; }
        /// <summary>
        /// qty is a nullable double, so it can hold fractional quantities, and null marks a
        /// quantity that was not given.
        /// </summary>
        public double? qty { get; set; }
        public double? row_total { get; set; }
        public double? row_total_incl_tax { get; set; }
        public string sku { get; set; }
        public double? tax_amount { get; set; }
        /// <summary>
        /// The getter and setter both go through entity_id, with no separate storage, so setting
        /// unique_id replaces entity_id.
        /// </summary>
        public string unique_id
        {

            get { return entity_id.GetNullableIntAsString(); }
            set { entity_id = value.GetStringAsNullableInt(); }
        }
    }
}
