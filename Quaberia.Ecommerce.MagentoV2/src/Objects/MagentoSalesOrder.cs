/*
 * Models a sales order and its nested parts as plain property bags that both Json.NET and
 * XmlSerializer read and write. SalesOrder is the root: it holds totals, a billing address, line
 * items, a payment, shipments and status history. Each line item can carry a parent item, product
 * options and extension data. Properties named in snake_case match the wire field names directly,
 * so no name mapping is needed. Attributes decide which members go into JSON, which into XML, and
 * how arrays and nulls appear in XML.
 */
using System;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Quaberia.Ecommerce.MagentoV2.ApiClient;
using Quaberia.Ecommerce.MagentoV2.Extensions;
using Quaberia.Ecommerce.MagentoV2.Interfaces;
using Quaberia.Ecommerce.MagentoV2.Objects.Common;

namespace Quaberia.Ecommerce.MagentoV2.Objects
{
	/// <summary>
	/// Root order record. Its value types are nullable, so a field missing from the input stays
	/// null instead of becoming 0 or a default date, and reading code has to check HasValue before
	/// doing arithmetic.
	/// </summary>
	[Serializable]
    public class SalesOrder : BaseMagentoObject, IDateFilterableObject, IUniqueIdObject
    {
        /// <summary>
        /// Adjustment amounts in the order's own currency; the base_ twins below hold the matching
        /// values in base currency.
        /// </summary>
        public double? adjustment_negative { get; set; }
        public double? adjustment_positive { get; set; }
        public string applied_rule_ids { get; set; }

        /// <summary>
        /// The base_ group mirrors the unprefixed money fields further down, one for one. When one
        /// side of a pair is changed, the other usually needs the same change to keep the request
        /// shape consistent.
        /// </summary>
        public double? base_adjustment_negative { get; set; }
        public double? base_adjustment_positive { get; set; }
        public string base_currency_code { get; set; }
        public double? base_discount_amount { get; set; }
        public double? base_discount_canceled { get; set; }
        public double? base_discount_invoiced { get; set; }
        public double? base_discount_refunded { get; set; }
        public double? base_grand_total { get; set; }
        public double? base_discount_tax_compensation_amount { get; set; }
        public double? base_discount_tax_compensation_invoiced { get; set; }
        public double? base_discount_tax_compensation_refunded { get; set; }
        public double? base_shipping_amount { get; set; }
        public double? base_shipping_canceled { get; set; }
        public double? base_shipping_discount_amount { get; set; }
        public double? base_shipping_discount_tax_compensation_amnt { get; set; }
        public double? base_shipping_incl_tax { get; set; }
        public double? base_shipping_invoiced { get; set; }
        public double? base_shipping_refunded { get; set; }
        public double? base_shipping_tax_amount { get; set; }
        public double? base_shipping_tax_refunded { get; set; }
        public double? base_subtotal { get; set; }
        public double? base_subtotal_canceled { get; set; }
        public double? base_subtotal_incl_tax { get; set; }
        public double? base_subtotal_invoiced { get; set; }
        public double? base_subtotal_refunded { get; set; }
        public double? base_tax_amount { get; set; }
        public double? base_tax_canceled { get; set; }
        public double? base_tax_invoiced { get; set; }
        public double? base_tax_refunded { get; set; }
        public double? base_total_canceled { get; set; }
        public double? base_total_due { get; set; }
        public double? base_total_invoiced { get; set; }
        public double? base_total_invoiced_cost { get; set; }
        public double? base_total_offline_refunded { get; set; }
        public double? base_total_online_refunded { get; set; }
        public double? base_total_paid { get; set; }
        public double? base_total_qty_ordered { get; set; }
        public double? base_total_refunded { get; set; }

        /// <summary>
        /// Conversion rates between the base, global, order and store currencies. These are stored
        /// exactly as received; nothing in this class recomputes any amount from them.
        /// </summary>
        public double? base_to_global_rate { get; set; }
        public double? base_to_order_rate { get; set; }

        /// <summary>
        /// Full billing address object, next to billing_address_id which refers to it by id; the
        /// two are set independently.
        /// </summary>
        public SalesDataOrderAddress billing_address { get; set; }
        public int? billing_address_id { get; set; }

        /// <summary>
        /// Flag-like fields such as this are int?, not bool, so the wire values 0 and 1 pass
        /// through unchanged and null stays distinct from 0.
        /// </summary>
        public int? can_ship_partially { get; set; }
        public int? can_ship_partially_item { get; set; }
        public string coupon_code { get; set; }
        /// <summary>
        /// Uses the default date handling, unlike customer_dob, which has its own converter.
        /// </summary>
        public DateTime? created_at { get; set; }

        /// <summary>
        /// JsonIgnore keeps this object out of JSON entirely, so it travels only through XML or in
        /// memory. For XML, ShouldSerializecustomer below decides whether it is written.
        /// </summary>
        [JsonIgnore]
        public Customer customer { get; set; }
        /// <summary>
        /// Birth date goes through NullableDateTimeConverter, while created_at and updated_at use
        /// Json.NET's built-in date parsing.
        /// </summary>
        [JsonConverter(typeof(NullableDateTimeConverter))]
        public DateTime? customer_dob { get; set; }
        public string customer_email { get; set; }
        public string customer_firstname { get; set; }
        public int? customer_gender { get; set; }
        public int? customer_group_id { get; set; }
        public int? customer_id { get; set; }
        public int? customer_is_guest { get; set; }
        public string customer_lastname { get; set; }
        public string customer_middlename { get; set; }
        public string customer_note { get; set; }
        public int? customer_note_notify { get; set; }
        public string customer_prefix { get; set; }
        public string customer_suffix { get; set; }
        public string customer_taxvat { get; set; }

        public double? discount_amount { get; set; }
        public double? discount_canceled { get; set; }
        public string discount_description { get; set; }
        public double? discount_invoiced { get; set; }
        public double? discount_refunded { get; set; }

        public int? edit_increment { get; set; }
        public int? email_sent { get; set; }
        /// <summary>
        /// Numeric order key that unique_id reads and writes. Changing this field changes unique_id
        /// too.
        /// </summary>
        public int? entity_id { get; set; }
        public string ext_customer_id { get; set; }
        public string ext_order_id { get; set; }
        public int? forced_shipment_with_invoice { get; set; }

        public string global_currency_code { get; set; }
        public double? grand_total { get; set; }

        public double? discount_tax_compensation_amount { get; set; }
        public double? discount_tax_compensation_invoiced { get; set; }
        public double? discount_tax_compensation_refunded { get; set; }
        public string hold_before_state { get; set; }
        public string hold_before_status { get; set; }
        /// <summary>
        /// Text order number, kept apart from the numeric entity_id.
        /// </summary>
        public string increment_id { get; set; }
        public int? is_virtual { get; set; }

        /// <summary>
        /// IsNullable makes XmlSerializer write a null array as an element marked xsi:nil rather
        /// than leave it out. Each element is named item.
        /// </summary>
        [XmlArray(IsNullable = true)]
        [XmlArrayItem("item")]
        public SalesDataOrderItem[] items { get; set; }
        public string order_currency_code { get; set; }
        public string original_increment_id { get; set; }

        /// <summary>
        /// Single nested payment record; there is no array of payments on the order.
        /// </summary>
        public SalesDataOrderPayment payment { get; set; }
        public double? payment_authorization_amount { get; set; }
        public int? payment_auth_expiration { get; set; }
        
        public string protect_code { get; set; }

        public int? quote_address_id { get; set; }
        public int? quote_id { get; set; }

        public string relation_child_id { get; set; }
        public string relation_child_real_id { get; set; }
        public string relation_parent_id { get; set; }
        public string relation_parent_real_id { get; set; }
        public string remote_ip { get; set; }

        /// <summary>
        /// Shipments are skipped in JSON but still written in XML, where each element is named
        /// shipment. This means a JSON round trip drops them.
        /// </summary>
        [JsonIgnore]
        [XmlArray(IsNullable = true)]
        [XmlArrayItem("shipment")]
        public Shipment[] shipments { get; set; }

        public double? shipping_amount { get; set; }
        public double? shipping_canceled { get; set; }
        public string shipping_description { get; set; }
        public double? shipping_discount_amount { get; set; }
        public double? shipping_discount_tax_compensation_amount { get; set; }
        public double? shipping_incl_tax { get; set; }
        public double? shipping_invoiced { get; set; }
        public double? shipping_refunded { get; set; }
        public double? shipping_tax_amount { get; set; }
        public double? shipping_tax_refunded { get; set; }

        public string state { get; set; }
        public string status { get; set; }

        /// <summary>
        /// History entries, each written in XML as status_history. The OrderStatusHistory type is
        /// defined at the end of this document.
        /// </summary>
        [XmlArray(IsNullable = true)]
        [XmlArrayItem("status_history")]
        public OrderStatusHistory[] status_histories { get; set; }
        public string store_currency_code { get; set; }
        public int? store_id { get; set; }
        public string store_name { get; set; }

        public double? store_to_base_rate { get; set; }
        public double? store_to_order_rate { get; set; }
        public double? subtotal { get; set; }
        public double? subtotal_canceled { get; set; }
        public double? subtotal_incl_tax { get; set; }
        public double? subtotal_invoiced { get; set; }
        public double? subtotal_refunded { get; set; }

        public double? tax_amount { get; set; }
        public double? tax_canceled { get; set; }
        public double? tax_invoiced { get; set; }
        public double? tax_refunded { get; set; }

        public double? total_canceled { get; set; }
        public double? total_due { get; set; }
        public double? total_invoiced { get; set; }
        public int? total_item_count { get; set; }
        public double? total_offline_refunded { get; set; }
        public double? total_online_refunded { get; set; }
        public double? total_paid { get; set; }
        public double? total_qty_ordered { get; set; }
        public double? total_refunded { get; set; }

        public DateTime? updated_at { get; set; }
        public double? weight { get; set; }
        public string x_forwarded_for { get; set; }

        /// <summary>
        /// Holds nested extension data whose shape SalesDataOrderExtension defines.
        /// </summary>
        public SalesDataOrderExtension extension_attributes { get; set; }
        #region custom added

        /// <summary>
        /// Computed alias for entity_id with no storage of its own. Reading it converts entity_id
        /// to text and assigning it parses back into entity_id, so both serializers can carry the
        /// id under either name.
        /// </summary>
        public string unique_id
        {
            get { return entity_id.GetNullableIntAsString(); }
            // Assigning unique_id overwrites entity_id with whatever the conversion helper returns
            // for the given string.
            set { entity_id = value.GetStringAsNullableInt(); }
        }

        #endregion
        /// <summary>
        /// Starts every order with an empty Customer. Because of that, ShouldSerializecustomer
        /// returns true unless a caller later sets customer to null.
        /// </summary>
        public SalesOrder()
        {
            customer = new Customer();
        }

        // Adding cutom method to prevent serialising when customer object is null.
        public bool ShouldSerializecustomer()
        {
            // XmlSerializer calls a public bool method named ShouldSerialize plus the property
            // name, and omits the element when it returns false. Json.NET follows the same
            // convention, but JsonIgnore already keeps customer out of JSON.
            return customer != null;
        }
    }

	/// <summary>
	/// Groups the line items with their shipping details. The items array is typed the same way as
	/// SalesOrder.items.
	/// </summary>
	[Serializable]
    public class SalesDataOrderShippingAssignments : CustomObject
    {
        [XmlArray(IsNullable = true)]
        [XmlArrayItem("item")]
        public SalesDataOrderItem[] items { get; set; }
        public SalesDataOrderShipping shipping { get; set; }
    }

	/// <summary>
	/// Shipping destination, method text and a totals block, all nested inside
	/// SalesDataOrderShippingAssignments.
	/// </summary>
	[Serializable]
    public class SalesDataOrderShipping : CustomObject
    {
        public SalesDataOrderAddress address { get; set; }
        public string method { get; set; }
        public SalesDataOrderShippingTotal total { get; set; }
    }

	/// <summary>
	/// Shipping money figures, each paired with a base_ counterpart where one exists in the list.
	/// </summary>
	[Serializable]
    public class SalesDataOrderShippingTotal : CustomObject
    {
        public double? base_shipping_amount { get; set; }
        public double? base_shipping_discount_amount { get; set; }
        public double? base_shipping_incl_tax { get; set; }
        public double? base_shipping_tax_amount { get; set; }
        public double? shipping_amount { get; set; }
        public double? shipping_discount_amount { get; set; }
        public double? shipping_discount_tax_compensation_amount { get; set; }
        public double? shipping_incl_tax { get; set; }
        public double? shipping_tax_amount { get; set; }
    }

	/// <summary>
	/// One order line. It implements IDateFilterableObject through created_at and updated_at, the
	/// same interface SalesOrder implements.
	/// </summary>
	[Serializable]
    public class SalesDataOrderItem : CustomObject, IDateFilterableObject
    {
        public string additional_data { get; set; }
        public double? amount_refunded { get; set; }
        public string applied_rule_ids { get; set; }
        public double? base_amount_refunded { get; set; }
        public double? base_cost { get; set; }
        public double? base_discount_amount { get; set; }
        public double? base_discount_invoiced { get; set; }
        public double? base_discount_refunded { get; set; }
        public double? base_discount_tax_compensation_amount { get; set; }
        public double? base_discount_tax_compensation_invoiced { get; set; }
        public double? base_discount_tax_compensation_refunded { get; set; }
        public double? base_original_price { get; set; }
        public double? base_price { get; set; }
        public double? base_price_incl_tax { get; set; }
        public double? base_row_invoiced { get; set; }
        public double? base_row_total { get; set; }
        public double? base_row_total_incl_tax { get; set; }
        public double? base_tax_amount { get; set; }
        public double? base_tax_before_discount { get; set; }
        public double? base_tax_invoiced { get; set; }
        public double? base_tax_refunded { get; set; }
        public double? base_weee_tax_applied_amount { get; set; }
        public double? base_weee_tax_applied_row_amnt { get; set; }
        public double? base_weee_tax_disposition { get; set; }
        public double? base_weee_tax_row_disposition { get; set; }
        public DateTime? created_at { get; set; }
        public string description { get; set; }
        public double? discount_amount { get; set; }
        public double? discount_invoiced { get; set; }
        public double? discount_percent { get; set; }
        public double? discount_refunded { get; set; }
        public int? event_id { get; set; }
        public string ext_order_item_id { get; set; }
        public int? free_shipping { get; set; }
        /// <summary>
        /// The gw_ fields come in sets of price and tax, each with base, invoiced and refunded
        /// variants, all as nullable doubles.
        /// </summary>
        public double? gw_base_price { get; set; }
        public double? gw_base_price_invoiced { get; set; }
        public double? gw_base_price_refunded { get; set; }
        public double? gw_base_tax_amount { get; set; }
        public double? gw_base_tax_amount_invoiced { get; set; }
        public double? gw_base_tax_amount_refunded { get; set; }
        public int? gw_id { get; set; }
        public double? gw_price { get; set; }
        public double? gw_price_invoiced { get; set; }
        public double? gw_price_refunded { get; set; }
        public double? gw_tax_amount { get; set; }
        public double? gw_tax_amount_invoiced { get; set; }
        public double? gw_tax_amount_refunded { get; set; }
        public double? discount_tax_compensation_amount { get; set; }
        public double? discount_tax_compensation_canceled { get; set; }
        public double? discount_tax_compensation_invoiced { get; set; }
        public double? discount_tax_compensation_refunded { get; set; }
        /// <summary>
        /// Stored as int? like the other flags, so 0, 1 and null are all kept.
        /// </summary>
        public int? is_qty_decimal { get; set; }
        public int? is_virtual { get; set; }
        public int? item_id { get; set; }
        public int? locked_do_invoice { get; set; }
        public int? locked_do_ship { get; set; }
        public string name { get; set; }
        public int? no_discount { get; set; }
        public int? order_id { get; set; }
        public double? original_price { get; set; }
        public int? parent_item_id { get; set; }
        public double? price { get; set; }
        public double? price_incl_tax { get; set; }
        public int? product_id { get; set; }
        public string product_type { get; set; }
        /// <summary>
        /// Quantities are double?, not int, so fractional amounts survive whether or not
        /// is_qty_decimal is set.
        /// </summary>
        public double? qty_backordered { get; set; }
        public double? qty_canceled { get; set; }
        public double? qty_invoiced { get; set; }
        public double? qty_ordered { get; set; }
        public double? qty_refunded { get; set; }
        public double? qty_returned { get; set; }
        public double? qty_shipped { get; set; }
        public int? quote_item_id { get; set; }
        public double? row_invoiced { get; set; }
        public double? row_total { get; set; }
        public double? row_total_incl_tax { get; set; }
        public double? row_weight { get; set; }
        public string sku { get; set; }
        public int? store_id { get; set; }
        public double? tax_amount { get; set; }
        public double? tax_before_discount { get; set; }
        public double? tax_canceled { get; set; }
        public double? tax_invoiced { get; set; }
        public double? tax_percent { get; set; }
        public double? tax_refunded { get; set; }
        public DateTime? updated_at { get; set; }
        public string weee_tax_applied { get; set; }
        public double? weee_tax_applied_amount { get; set; }
        public double? weee_tax_applied_row_amount { get; set; }
        public double? weee_tax_disposition { get; set; }
        public double? weee_tax_row_disposition { get; set; }
        public double? weight { get; set; }

        /// <summary>
        /// Same type as this class, so items can nest, and each nested item can have its own
        /// parent_item. parent_item_id holds the id separately from this object.
        /// </summary>
        public SalesDataOrderItem parent_item { get; set; }
        public CatalogDataProductOption product_option { get; set; }
        public SalesDataOrderItemExtension extension_attributes { get; set; }
        #region custom added

        /// <summary>
        /// Unlike the other custom-added members in this document, this one has no JsonIgnore, so a
        /// Product set here is written to JSON as well as XML.
        /// </summary>
        public Product product { get; set; }

        #endregion
    }

	/// <summary>
	/// Wrapper whose only content is the extension block below.
	/// </summary>
	[Serializable]
    public class CatalogDataProductOption : CustomObject
    {
        public CatalogDataProductOptionExtension extension_attributes { get; set; }
    }

	/// <summary>
	/// Holds the per-type option lists: custom, bundle, downloadable and configurable. Any of them
	/// may be null, and in XML a null array is written as nil.
	/// </summary>
	[Serializable]
    public class CatalogDataProductOptionExtension : CustomObject
    {
        [XmlArray(IsNullable = true)]
        [XmlArrayItem("custom_option")]
        public CatalogDataCustomOption[] custom_options { get; set; }

        [XmlArray(IsNullable = true)]
        [XmlArrayItem("bundle_option")]
        public BundleDataBundleOption[] bundle_options { get; set; }
        /// <summary>
        /// A single object rather than an array, so it has no XmlArray attributes.
        /// </summary>
        public DownloadableDataDownloadableOption downloadable_option { get; set; }

        [XmlArray(IsNullable = true)]
        [XmlArrayItem("configurable_item_option")]
        public ConfigurableProductDataConfigurableItemOptionValue[] configurable_item_options { get; set; }
    }

	/// <summary>
	/// Both the option id and its chosen value are kept as strings.
	/// </summary>
	[Serializable]
    public class CatalogDataCustomOption : CustomObject
    {
        public string option_id { get; set; }
        public string option_value { get; set; }
        public CatalogDataCustomOptionExtension extension_attributes { get; set; }

        #region custom added

        /// <summary>
        /// JsonIgnore keeps this resolved option definition out of JSON, so after parsing JSON it
        /// stays null until code fills it in.
        /// </summary>
        [JsonIgnore]
        public CatalogDataProductCustomOption option { get; set; }

        #endregion
    }

	[Serializable]
    public class CatalogDataCustomOptionExtension : CustomObject
    {
        public FrameworkDataImageContent file_info { get; set; }
    }

	/// <summary>
	/// option_id here is int?, while the custom and configurable option types use a string
	/// option_id.
	/// </summary>
	[Serializable]
    public class BundleDataBundleOption : CustomObject
    {
        public int? option_id { get; set; }
        public double? option_qty { get; set; }
        /// <summary>
        /// With no XmlArrayItem name given, XmlSerializer names each element int.
        /// </summary>
        [XmlArray(IsNullable = true)]
        public int[] option_selections { get; set; }
    }

	/// <summary>
	/// Only holds the list of link ids for the downloadable option.
	/// </summary>
	[Serializable]
    public class DownloadableDataDownloadableOption : CustomObject
    {
        [XmlArray(IsNullable = true)]
        public int[] downloadable_links { get; set; }
    }

	/// <summary>
	/// The id is a string and the value is an int?, the opposite of how the bundle option types its
	/// id.
	/// </summary>
	[Serializable]
    public class ConfigurableProductDataConfigurableItemOptionValue : CustomObject
    {
        public string option_id { get; set; }
        public int? option_value { get; set; }
    }

	/// <summary>
	/// Line-level extension data that carries only a gift message.
	/// </summary>
	[Serializable]
    public class SalesDataOrderItemExtension : CustomObject
    {
        public GiftMessageDataMessage gift_message { get; set; }
    }

	/// <summary>
	/// Here entity_id is a string, unlike the int? entity_id on SalesOrder and OrderStatusHistory.
	/// </summary>
	[Serializable]
    public class GiftMessageDataMessageExtension : CustomObject
    {
        public string entity_id { get; set; }
        public string entity_type { get; set; }
    }

    /// <summary>
    /// One status-change entry for an order. Like SalesOrder, it exposes unique_id through
    /// IUniqueIdObject. JsonRoot carries the name statusHistory for this type.
    /// </summary>
    [Serializable]
    [JsonRoot("statusHistory")]
    public class OrderStatusHistory : BaseMagentoObject, IUniqueIdObject
    {
        public string comment { get; set; }

        public DateTime? created_at { get; set; }

        /// <summary>
        /// Numeric key that unique_id below converts to and from text.
        /// </summary>
        public int? entity_id { get; set; }

        public string entity_name { get; set; }

        public int? is_customer_notified { get; set; }

        public int? is_visible_on_front { get; set; }

        /// <summary>
        /// Numeric link to the owning order; parent_increment_id below holds a text order number.
        /// </summary>
        public int? parent_id { get; set; }

        public string status { get; set; }


        /// <summary>
        /// Excluded from JSON, so it is only filled in locally or carried through XML.
        /// </summary>
        [JsonIgnore]
        public string parent_increment_id { get; set; }

        #region custom added

        /// <summary>
        /// Same pattern as SalesOrder.unique_id: it has no storage of its own and reads and writes
        /// entity_id through the conversion helpers.
        /// </summary>
        public string unique_id
        {
            get { return entity_id.GetNullableIntAsString(); }
            set { entity_id = value.GetStringAsNullableInt(); }
        }

        #endregion
    }
}
