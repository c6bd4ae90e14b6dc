/*
 * Models a sales invoice with its amounts, addresses and currency rates, its line items and
 * comments, and an optional attached customer and order. unique_id reads and writes entity_id
 * through the string conversion helpers, so code that uses IUniqueIdObject sees the invoice key as
 * a string. The attached customer and order are left out of JSON, and the two ShouldSerialize
 * methods report whether each of them is set.
 */
using System;
using System.Xml.Serialization;
using Quaberia.Ecommerce.MagentoV2.Extensions;
using Quaberia.Ecommerce.MagentoV2.Interfaces;
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.MagentoV2.Objects
{
    [Serializable]
    public class Invoice : BaseMagentoObject, IDateFilterableObject, IUniqueIdObject
    {
        /// <summary>
        /// These three flags sit apart from the invoice data fields. Like every property here, they
        /// are nullable, so null means the value was not given.
        /// </summary>
        public bool? capture { get; set; }
        public bool? notify { get; set; }
        public bool? appendComment { get; set; }

        public string base_currency_code { get; set; }
        public double? base_discount_amount { get; set; }
        public double? base_grand_total { get; set; }
        public double? base_discount_tax_compensation_amount { get; set; }
        public double? base_shipping_amount { get; set; }
        public double? base_shipping_discount_amount { get; set; }
        public double? base_shipping_discount_tax_compensation_amnt { get; set; }
        public double? base_shipping_incl_tax { get; set; }
        public double? base_shipping_tax_amount { get; set; }
        public double? base_subtotal { get; set; }
        public double? base_subtotal_incl_tax { get; set; }
        public double? base_tax_amount { get; set; }
        public double? base_total_refunded { get; set; }
        public double? base_to_global_rate { get; set; }
        public double? base_to_order_rate { get; set; }
        public int? billing_address_id { get; set; }
        /// <summary>
        /// Several yes/no fields, such as this one, email_sent and is_used_for_refund, are typed as
        /// nullable int rather than bool, so they hold the numeric value itself.
        /// </summary>
        public int? can_void_flag { get; set; }
        public DateTime? created_at { get; set; }
        /// <summary>
        /// JsonIgnore keeps the attached customer out of JSON, so setting it never changes a JSON
        /// payload.
        /// </summary>
        [JsonIgnore] public Customer customer { get; set; }
        public double? discount_amount { get; set; }
        public string discount_description { get; set; }
        public int? email_sent { get; set; }
        public int? entity_id { get; set; }
        public string global_currency_code { get; set; }
        public double? grand_total { get; set; }
        public double? discount_tax_compensation_amount { get; set; }
        public string increment_id { get; set; }
        public int? is_used_for_refund { get; set; }
        public string order_currency_code { get; set; }
        public int? order_id { get; set; }
        [JsonIgnore] public SalesOrder order { get; set; }
        public int? shipping_address_id { get; set; }
        public double? shipping_amount { get; set; }
        public double? shipping_discount_tax_compensation_amount { get; set; }
        public double? shipping_incl_tax { get; set; }
        public double? shipping_tax_amount { get; set; }
        public int? state { get; set; }
        public string store_currency_code { get; set; }
        public int? store_id { get; set; }
        public double? store_to_base_rate { get; set; }
        public double? store_to_order_rate { get; set; }
        public double? subtotal { get; set; }
        public double? subtotal_incl_tax { get; set; }
        public double? tax_amount { get; set; }
        public double? total_qty { get; set; }
        public string transaction_id { get; set; }
        public DateTime? updated_at { get; set; }
        
        [XmlArray(IsNullable = true)]
        [XmlArrayItem("item")]
        public SalesDataInvoiceItem[] items { get; set; }
        
        [XmlArray(IsNullable = true)]
        [XmlArrayItem("comment")]
        public SalesDataInvoiceComment[] comments { get; set; }

        public string unique_id {
            get { return entity_id.GetNullableIntAsString(); }
            set { entity_id = value.GetStringAsNullableInt(); }
        }
        public bool ShouldSerializeCustomer()
        {
            return customer != null;
        }
        /// <summary>
        /// This method matches the order property by name under the ShouldSerialize convention.
        /// Since order is already ignored for JSON, this check only affects XmlSerializer, which
        /// then writes order only when it is set.
        /// </summary>
        public bool ShouldSerializeorder()
        {
            return order != null;
        }
    }
}
