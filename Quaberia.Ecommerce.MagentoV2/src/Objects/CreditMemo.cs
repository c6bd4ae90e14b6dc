using System;
using Newtonsoft.Json;
using System.Xml.Serialization;
using Quaberia.Ecommerce.MagentoV2.ApiClient;
using Quaberia.Ecommerce.MagentoV2.Extensions;
using Quaberia.Ecommerce.MagentoV2.Interfaces;

namespace Quaberia.Ecommerce.MagentoV2.Objects
{
    /// <summary>
    /// CreditMemo Object. Contains properties that can be queried and manipulated via the Sales API.
    /// </summary>
    [Serializable()]
    [JsonRoot("entity")]
    public class CreditMemo : BaseMagentoObject, IDateFilterableObject, IUniqueIdObject
    {
        /// <summary>
        /// The creditmeno adjustment value
        /// </summary>
        public double? adjustment { get; set; }

        /// <summary>
        /// The creditmeno adjustment value
        /// </summary>
        public double? adjustment_negative { get; set; }

        /// <summary>
        /// The creditmeno adjustment value
        /// </summary>
        public double? adjustment_positive { get; set; }

        /// <summary>
        /// The creditmeno adjustment value
        /// </summary>
        public double? base_adjustment { get; set; }

        /// <summary>
        /// The creditmeno adjustment value
        /// </summary>
        public double? base_adjustment_negative { get; set; }

        /// <summary>
        /// The creditmeno adjustment value
        /// </summary>
        public double? base_adjustment_positive { get; set; }

        /// <summary>
        /// The creditmeno base currency code value
        /// </summary>
        public string base_currency_code { get; set; }

        /// <summary>
        /// The creditmeno base discount amount value
        /// </summary>
        public double? base_discount_amount { get; set; }

        /// <summary>
        /// The creditmeno base grand total value
        /// </summary>
        public double? base_grand_total { get; set; }

        /// <summary>
        /// The creditmeno base discount tax compensation amount value
        /// </summary>
        public double? base_discount_tax_compensation_amount { get; set; }

        /// <summary>
        /// The creditmeno base shipping amount value
        /// </summary>
        public double? base_shipping_amount { get; set; }

        /// <summary>
        /// The creditmeno base shipping discount tax compensation amount value
        /// </summary>
        public double? base_shipping_discount_tax_compensation_amnt { get; set; }

        /// <summary>
        /// The creditmeno base shipping including taxes value
        /// </summary>
        public double? base_shipping_incl_tax { get; set; }

        /// <summary>
        /// The creditmeno base shipping tax amount value
        /// </summary>
        public double? base_shipping_tax_amount { get; set; }

        /// <summary>
        /// The creditmeno base subtotal value
        /// </summary>
        public double? base_subtotal { get; set; }

        /// <summary>
        /// The creditmeno base subtotal including taxes value
        /// </summary>
        public double? base_subtotal_incl_tax { get; set; }

        /// <summary>
        /// The creditmeno base tax amount value
        /// </summary>
        public double? base_tax_amount { get; set; }

        /// <summary>
        /// The creditmeno base to global rate value
        /// </summary>
        public double? base_to_global_rate { get; set; }

        /// <summary>
        /// The creditmeno base to order rate value
        /// </summary>
        public double? base_to_order_rate { get; set; }

        /// <summary>
        /// The creditmeno billing address id value
        /// </summary>
        public int? billing_address_id { get; set; }

        /// <summary>
        /// The creditmeno created at value
        /// </summary>
        public DateTime? created_at { get; set; }

        /// <summary>
        /// The creditmeno creditmemo status value
        /// </summary>
        public int? creditmemo_status { get; set; }

        /// <summary>
        /// The creditmeno customer value
        /// </summary>
        [JsonIgnore]
        public Customer customer { get; set; }

        /// <summary>
        /// The creditmeno discount amount value
        /// </summary>
        public double? discount_amount { get; set; }

        /// <summary>
        /// The creditmeno discount description value
        /// </summary>
        public string discount_description { get; set; }

        /// <summary>
        /// The creditmeno email sent value
        /// </summary>
        public int? email_sent { get; set; }

        /// <summary>
        /// The creditmeno entity id value
        /// </summary>
        public int? entity_id { get; set; }

        /// <summary>
        /// The creditmeno global currency code value
        /// </summary>
        public string global_currency_code { get; set; }

        /// <summary>
        /// The creditmeno grand total value
        /// </summary>
        public double? grand_total { get; set; }

        /// <summary>
        /// The creditmeno discount tax compensation amount value
        /// </summary>
        public double? discount_tax_compensation_amount { get; set; }

        /// <summary>
        /// The creditmeno increment id value
        /// </summary>
        public string increment_id { get; set; }

        /// <summary>
        /// The creditmeno invoice id value
        /// </summary>
        public int? invoice_id { get; set; }

        /// <summary>
        /// The creditmeno order currency code value
        /// </summary>
        public string order_currency_code { get; set; }

        /// <summary>
        /// The creditmeno order value
        /// </summary>
        public int? order_id { get; set; }

        /// <summary>
        /// The creditmeno order value
        /// </summary>
        [JsonIgnore]
        public SalesOrder order { get; set; }

        /// <summary>
        /// This function tell if should serialize order attribute from 
        /// CreditMemo using XML must have this to avoid repeat null &lt;order&gt; 
        /// attribute within &lt;entity&gt; &lt;credit_memo&gt;.
        /// So only when there's actual data within this structure it will
        /// be serialized. 
        /// </summary>
        public bool ShouldSerializeorder()
        {
            // A null order is left out of the XML instead of producing an empty element.
            return order != null;
        }

        /// <summary>
        /// The creditmeno invoice value
        /// </summary>
        [JsonIgnore]
        public Invoice invoice { get; set; }

        /// <summary>
        /// This function tell if should serialize invoice attribute from 
        /// CreditMemo using XML must have this to avoid repeat null &lt;invoice&gt; 
        /// attribute within &lt;entity&gt; &lt;credit_memo&gt;.
        /// So only when there's actual data within this structure it will
        /// be serialized. 
        /// </summary>
        public bool ShouldSerializeinvoice()
        {
            // A null invoice is left out of the XML in the same way.
            return invoice != null;
        }

        /// <summary>
        /// The creditmeno shipping address id value
        /// </summary>
        public int? shipping_address_id { get; set; }

        /// <summary>
        /// The creditmeno shipping amount value
        /// </summary>
        public double? shipping_amount { get; set; }

        /// <summary>
        /// The creditmeno shipping discount tax compensation amount value
        /// </summary>
        public double? shipping_discount_tax_compensation_amount { get; set; }

        /// <summary>
        /// The creditmeno shipping including taxes value
        /// </summary>
        public double? shipping_incl_tax { get; set; }

        /// <summary>
        /// The creditmeno shipping tax amount value
        /// </summary>
        public double? shipping_tax_amount { get; set; }

        /// <summary>
        /// The creditmeno state value
        /// </summary>
        public int? state { get; set; }

        /// <summary>
        /// The creditmeno store currency code value
        /// </summary>
        public string store_currency_code { get; set; }

        /// <summary>
        /// The creditmeno store id value
        /// </summary>
        public int? store_id { get; set; }

        /// <summary>
        /// The creditmeno store to base rate value
        /// </summary>
        public double? store_to_base_rate { get; set; }

        /// <summary>
        /// The creditmeno store to order rate value
        /// </summary>
        public double? store_to_order_rate { get; set; }

        /// <summary>
        /// The creditmeno subtotal value
        /// </summary>
        public double? subtotal { get; set; }

        /// <summary>
        /// The creditmeno subtotal including taxes value
        /// </summary>
        public double? subtotal_incl_tax { get; set; }

        /// <summary>
        /// The creditmeno tax amount value
        /// </summary>
        public double? tax_amount { get; set; }

        /// <summary>
        /// The creditmeno transaction id value
        /// </summary>
        public string transaction_id { get; set; }

        /// <summary>
        /// The creditmeno updated at value
        /// </summary>
        public DateTime? updated_at { get; set; }

        /// <summary>
        /// The creditmeno items list
        /// </summary>
        [XmlArrayItem("item")]
        [XmlArray(IsNullable = true)]
        public SalesDataCreditmemoItem[] items { get; set; }

        /// <summary>
        /// The creditmeno comments list
        /// </summary>
        [XmlArrayItem("comment")]
        [XmlArray(IsNullable = true)]
        public SalesDataCreditmemoComment[] comments { get; set; }

        #region Quaberia Matching

        [JsonIgnore]
        [XmlIgnore]
        public string unique_id
        {
            // Matching uses entity_id, not a separate id property. Setting unique_id overwrites
            // entity_id.
            get { return entity_id.GetNullableIntAsString(); }
            set { entity_id = value.GetStringAsNullableInt(); }
        }

        #endregion

        #region Custom Variables (used by serializer; do not write to Magento)

        /// <summary>
        /// How the integration should process this memo. It is sent only in XML and never to the
        /// API. The numeric values are part of the XML output, so keep them stable.
        /// </summary>
        public enum CreditMemoTypeEnum
        {
            /// <summary>
            /// Default value 0.
            /// </summary>
            CreateCreditMemo = 0,
            RefundInvoice = 1,
            RefundOrder = 2
        }

        /// <summary>
        /// Kept out of JSON. It is written to XML only when set, so a missing value stays
        /// distinguishable from false.
        /// </summary>
        [JsonIgnore]
        public bool? notify { get; set; }

        public bool ShouldSerializenotify()
        {
            return notify.HasValue;
        }

        /// <summary>
        /// Kept out of JSON and written to XML only when set. A null value means it was not
        /// specified.
        /// </summary>
        [JsonIgnore]
        public bool? isOnline { get; set; }

        public bool ShouldSerializeisOnline()
        {
            return isOnline.HasValue;
        }

        /// <summary>
        /// Written to XML only when a type was chosen. Otherwise the element is left out.
        /// </summary>
        [JsonIgnore]
        public CreditMemoTypeEnum? credit_memo_type { get; set; }

        public bool ShouldSerializecredit_memo_type()
        {
            return credit_memo_type.HasValue;
        }

        #endregion
    }

    /// <summary>
    /// SalesDataCreditmemoItem Object.
    /// </summary>
    [Serializable]
    public class SalesDataCreditmemoItem : CustomObject, IUniqueIdObject
    {
        /// <summary>
        /// The additional data value
        /// </summary>
        public string additional_data { get; set; }

        /// <summary>
        /// The base cost value
        /// </summary>
        public double? base_cost { get; set; }

        /// <summary>
        /// The base discount amount value
        /// </summary>
        public double? base_discount_amount { get; set; }

        /// <summary>
        /// The base discount tax compensation amount value
        /// </summary>
        public double? base_discount_tax_compensation_amount { get; set; }

        /// <summary>
        /// The base price value
        /// </summary>
        public double? base_price { get; set; }

        /// <summary>
        /// The base price including taxes value
        /// </summary>
        public double? base_price_incl_tax { get; set; }

        /// <summary>
        /// The base row total value
        /// </summary>
        public double? base_row_total { get; set; }

        /// <summary>
        /// The base row total value
        /// </summary>
        public double? base_row_total_incl_tax { get; set; }

        /// <summary>
        /// The base tax after discount value
        /// </summary>
        public double? base_tax_amount { get; set; }

        /// <summary>
        /// The base weee tax applied amount value
        /// </summary>
        public double? base_weee_tax_applied_amount { get; set; }

        /// <summary>
        /// The base weee tax applied row amnt value
        /// </summary>
        public double? base_weee_tax_applied_row_amnt { get; set; }

        /// <summary>
        /// The base weee tax disposition value
        /// </summary>
        public double? base_weee_tax_disposition { get; set; }

        /// <summary>
        /// The base weee tax row disposition value
        /// </summary>
        public double? base_weee_tax_row_disposition { get; set; }

        /// <summary>
        /// The description value.
        /// </summary>
        public string description { get; set; }

        /// <summary>
        /// The discount amount value
        /// </summary>
        public double? discount_amount { get; set; }

        /// <summary>
        /// The entity id value
        /// </summary>
        public int? entity_id { get; set; }

        /// <summary>
        /// The discount tax compensation amount value
        /// </summary>
        public double? discount_tax_compensation_amount { get; set; }

        /// <summary>
        /// The name value.
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// The order item id value
        /// </summary>
        public int? order_item_id { get; set; }

        /// <summary>
        /// The parent id value
        /// </summary>
        public int? parent_id { get; set; }

        /// <summary>
        /// The price value
        /// </summary>
        public double? price { get; set; }

        /// <summary>
        /// The price including tax value
        /// </summary>
        public double? price_incl_tax { get; set; }

        /// <summary>
        /// The product id value
        /// </summary>
        public int? product_id { get; set; }

        /// <summary>
        /// The product ordered quantity value
        /// </summary>
        public double? qty { get; set; }

        /// <summary>
        /// The row total value
        /// </summary>
        public double? row_total { get; set; }

        /// <summary>
        /// The row total including tax value
        /// </summary>
        public double? row_total_incl_tax { get; set; }

        /// <summary>
        /// The sku value.
        /// </summary>
        public string sku { get; set; }

        /// <summary>
        /// The tax amount value
        /// </summary>
        public double? tax_amount { get; set; }

        /// <summary>
        /// <para>The tax value</para>
        /// </summary>
        public string weee_tax_applied { get; set; }

        /// <summary>
        /// <para>The weee tax applied amount value</para>
        /// </summary>
        public double? weee_tax_applied_amount { get; set; }

        /// <summary>
        /// <para>The weee tax applied row amount value</para>
        /// </summary>
        public double? weee_tax_applied_row_amount { get; set; }

        /// <summary>
        /// <para>The weee tax disposition value</para>
        /// </summary>
        public double? weee_tax_disposition { get; set; }

        /// <summary>
        /// <para>The weee tax row disposition value</para>
        /// </summary>
        public double? weee_tax_row_disposition { get; set; }

        #region Quaberia Matching

        /// <summary>
        /// Matching for memo lines uses entity_id as a string. Setting it overwrites entity_id.
        /// </summary>
        public string unique_id
        {
            get { return entity_id.GetNullableIntAsString(); }
            set { entity_id = value.GetStringAsNullableInt(); }
        }

        #endregion

        #region Custom Variables (used by serializer; do not write to Magento)

        /// <summary>
        /// The full product for this line, for integration use only. It is never sent to the API.
        /// </summary>
        [JsonIgnore]
        public Product product { get; set; }

        /// <summary>
        /// Kept out of JSON. It is written to XML only when set, so false and unspecified stay
        /// distinct.
        /// </summary>
        [JsonIgnore]
        public bool? return_to_stock { get; set; }

        public virtual bool ShouldSerializereturn_to_stock()
        {
            return return_to_stock.HasValue;
        }

        #endregion
    }

    /// <summary>
    /// A comment attached to a credit memo, matched by its entity_id.
    /// </summary>
    [Serializable]
    public class SalesDataCreditmemoComment : CustomObject, IUniqueIdObject
    {
        /// <summary>
        /// The creditmemo comment comment value.
        /// </summary>
        public string comment { get; set; }

        /// <summary>
        /// The creditmemo comment created at value.
        /// </summary>
        public string created_at { get; set; }

        /// <summary>
        /// The creditmemo comment entity id value.
        /// </summary>
        public int? entity_id { get; set; }

        /// <summary>
        /// The creditmemo comment is customer notified value.
        /// </summary>
        public int? is_customer_notified { get; set; }

        /// <summary>
        /// The creditmemo comment is visible on front value.
        /// </summary>
        public int? is_visible_on_front { get; set; }

        /// <summary>
        /// The creditmemo comment parent id value.
        /// </summary>
        public int? parent_id { get; set; }

        #region Quaberia Matching

        public string unique_id
        {
            // Setting unique_id overwrites entity_id. A null id follows the shared helper
            // conversion.
            get { return entity_id.GetNullableIntAsString(); }
            set { entity_id = value.GetStringAsNullableInt(); }
        }

        #endregion
    }

    /// <summary>
    /// Request body for a refund. It pairs the memo with an optional offline flag.
    /// </summary>
    [Serializable()]
    public class CreditMemoRefund
    {
        public CreditMemo creditmemo { get; set; }

        /// <summary>
        /// Nullable, so that leaving it unset differs from sending false.
        /// </summary>
        public bool? offlineRequested { get; set; }
    }
}
