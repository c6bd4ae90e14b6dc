/*
 * Models one order for XML serialization. WebOrder groups the order header, customer, product
 * lines, payment, discounts, CollectPlus details and tags, each in its own class. Money amounts,
 * quantities, weights and yes/no flags are kept as strings exactly as received. Identifiers are
 * nullable ints so that missing elements stay null. Dates go through VisualsoftDateTime, so
 * unparseable text becomes a null Value. XmlType names on the item classes set the element names
 * expected inside each list.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.Visualsoft.Objects
{
    /// <summary>
    /// WEB_ORDER is the element name used for each entry of a List of WebOrder, such as
    /// WebOrderList.WEB_ORDERS.
    /// </summary>
    [XmlType("WEB_ORDER")]
    public class WebOrder : BaseVisualsoftObject
    {
        public Order ORDER { get; set; }

        public OrderCustomer CUSTOMER { get; set; }

        /// <summary>
        /// Entries of this list are PRODUCT elements, taken from the XmlType of OrderProduct. The
        /// list stays null when the element is absent.
        /// </summary>
        public List<OrderProduct> PRODUCTS { get; set; }

        public Payment PAYMENT { get; set; }

        /// <summary>
        /// Reuses Payment, so the breakdown holds one payment with the same fields as PAYMENT
        /// above.
        /// </summary>
        public TransactionBreakdown TRANSACTION_BREAKDOWN { get; set; }

        /// <summary>
        /// Entries are DISCOUNT elements, taken from the XmlType of Discount.
        /// </summary>
        public List<Discount> DISCOUNTS { get; set; }

        public CollectPlus COLLECTPLUS { get; set; }
        
        /// <summary>
        /// Each tag is an ORDER_TAG element inside ORDER_TAGS and is read as plain text.
        /// </summary>
        [XmlArrayItem("ORDER_TAG")]
        public List<string> ORDER_TAGS { get; set; }
    }

    public class Order
    {
        /// <summary>
        /// Nullable, so an absent ORDER_ID leaves null instead of 0. The same applies to every int?
        /// field in these classes.
        /// </summary>
        public int? ORDER_ID { get; set; }

        public int? WEBSITE_ID { get; set; }

        public string ORDER_REFERENCE { get; set; }

        public int? ORDER_STATUS_ID { get; set; }

        public string ORDER_STATUS { get; set; }

        /// <summary>
        /// Yes/no style fields such as this one, IS_SPLIT_PARENT, DOWNLOADED and ORDER_IS_GIFT are
        /// kept as raw text, not VisualsoftBool, so callers compare the string themselves.
        /// </summary>
        public string AMAZON_PRIME { get; set; }

        public string IS_SPLIT_PARENT { get; set; }

        public int? PARENT_ORDER_ID { get; set; }

        public int? ORDER_FRAUD_STATE_ID { get; set; }

        /// <summary>
        /// Every order date uses VisualsoftDateTime. Text that DateTime.TryParse rejects gives a
        /// wrapper with a null Value, while an absent element leaves the property itself null, so
        /// callers must check both.
        /// </summary>
        public VisualsoftDateTime ORDER_DATE { get; set; }

        public VisualsoftDateTime UPDATED_DATE { get; set; }

        public VisualsoftDateTime DISPATCH_DATE { get; set; }

        public VisualsoftDateTime DELIVERY_DATE { get; set; }

        public VisualsoftDateTime ESTIMATED_DELIVERY_DATE { get; set; }

        public string DOWNLOADED { get; set; }

        public VisualsoftDateTime DOWNLOADED_DATE { get; set; }

        /// <summary>
        /// Totals hold the response text unchanged. Nothing here converts or rounds them, so any
        /// arithmetic needs the caller to parse them first.
        /// </summary>
        public string PRODUCT_TOTAL_INC { get; set; }

        public string PRODUCT_TOTAL_EX { get; set; }

        public string PRODUCT_TOTAL_VAT { get; set; }

        public string SHIPPING_TOTAL_INC { get; set; }

        public string SHIPPING_TOTAL_EX { get; set; }

        public string SHIPPING_TOTAL_VAT { get; set; }

        public string DISCOUNT_TOTAL_INC { get; set; }

        public string DISCOUNT_TOTAL_EX { get; set; }

        public string DISCOUNT_TOTAL_VAT { get; set; }

        public string GRAND_TOTAL_INC { get; set; }

        public string GRAND_TOTAL_EX { get; set; }

        public string GRAND_TOTAL_VAT { get; set; }

        public string TAX_COLLECTION_ID { get; set; }

        /// <summary>
        /// Unlike the totals, the currency rate is a decimal? and is parsed during deserialization,
        /// so non-numeric text here makes deserialization fail instead of being kept.
        /// </summary>
        public decimal? CURRENCY_RATE_USED { get; set; }

        public string ORDER_CURRENCY { get; set; }

        public string ORDER_CUSTOMER_COMMENTS { get; set; }

        public string ORDER_NOTES { get; set; }

        public string ORDER_TYPE { get; set; }

        public string ORDER_REFERER { get; set; }

        public string DELIVERY_METHOD { get; set; }

        /// <summary>
        /// Gift-wrap totals use NET where the other totals use EX. Element names must match exactly
        /// for a value to be read.
        /// </summary>
        public string GIFTWRAP_TOTAL_INC { get; set; }

        public string GIFTWRAP_TOTAL_NET { get; set; }

        public string GIFTWRAP_TOTAL_VAT { get; set; }

        public int? NUMBER_PRODUCTS { get; set; }

        /// <summary>
        /// Nested element pairing a nullable source ID with its name.
        /// </summary>
        public MultiChannelSource MULTICHANNEL_SOURCE { get; set; }

        public string COURIER_STOCK_SYSTEM_REFERENCE_CODE { get; set; }

        public string PO_NUMBER { get; set; }

        public string CUSTOMER_DELIVERY_NOTES { get; set; }

        public string BRANCH_INTERNAL_REFERENCE { get; set; }

        /// <summary>
        /// Nested element holding the tracking reference and courier as text.
        /// </summary>
        public TrackingInfo TRACKING_INFO { get; set; }

        public string ORDER_IS_GIFT { get; set; }
    }

    public class MultiChannelSource
    {
        public int? MULTICHANNEL_SOURCE_ID { get; set; }

        public string MULTICHANNEL_SOURCE_NAME { get; set; }
    }

    public class TrackingInfo
    {
        public string TRACKING_REF { get; set; }

        public string TRACKING_COURIER { get; set; }
    }

    public class OrderCustomer
    {
        /// <summary>
        /// Billing and delivery details follow as two flat, parallel sets of fields rather than
        /// nested address objects.
        /// </summary>
        public int? CUSTOMER_ID { get; set; }

        public string IDENTIFY_USING { get; set; }

        public string BILLING_COMPANY_NAME { get; set; }

        public string BILLING_TITLE { get; set; }

        public string BILLING_FIRSTNAME { get; set; }

        public string BILLING_LASTNAME { get; set; }

        public string BILLING_ADDRESS1 { get; set; }

        public string BILLING_ADDRESS2 { get; set; }

        public string BILLING_TOWN { get; set; }

        public string BILLING_COUNTY { get; set; }

        /// <summary>
        /// Each address carries a numeric country ID alongside the text country name and code, and
        /// each is read independently of the others.
        /// </summary>
        public int? BILLING_COUNTRY_ID { get; set; }

        public string BILLING_COUNTRY { get; set; }

        public string BILLING_COUNTRY_CODE { get; set; }

        public string BILLING_POSTCODE { get; set; }

        public string BILLING_TELEPHONE { get; set; }

        public string BILLING_EMAIL { get; set; }

        public string DELIVERY_COMPANY_NAME { get; set; }

        public string DELIVERY_TITLE { get; set; }

        public string DELIVERY_FIRSTNAME { get; set; }

        public string DELIVERY_LASTNAME { get; set; }

        public string DELIVERY_ADDRESS1 { get; set; }

        public string DELIVERY_ADDRESS2 { get; set; }

        public string DELIVERY_TOWN { get; set; }

        public string DELIVERY_COUNTY { get; set; }

        public int? DELIVERY_COUNTRY_ID { get; set; }

        public string DELIVERY_COUNTRY { get; set; }

        public string DELIVERY_COUNTRY_CODE { get; set; }

        public string DELIVERY_POSTCODE { get; set; }

        public string DELIVERY_TELEPHONE { get; set; }

        public string CUSTOMER_ACCOUNT_NUMBER { get; set; }

        public string EMAIL_ADDRESS { get; set; }

        public string INTERNAL_CUSTOMER_REFERENCE { get; set; }

        public string CUSTOMER_GROUP { get; set; }

        public string IS_EXPRESS_CUSTOMER { get; set; }

        /// <summary>
        /// Goes through VisualsoftDateTime, so a birth date that cannot be parsed gives a null
        /// Value.
        /// </summary>
        public VisualsoftDateTime DATE_OF_BIRTH { get; set; }

        public string VAT_REGISTRATION_NUMBER { get; set; }
    }

    /// <summary>
    /// PRODUCT is the element name for each entry of WebOrder.PRODUCTS.
    /// </summary>
    [XmlType("PRODUCT")]
    public class OrderProduct
    {
        public int? ORDER_PRODUCT_ID { get; set; }

        public int? PRODUCT_ID { get; set; }

        public string PARENT_PRODUCT_REFERENCE { get; set; }

        public string CHILD_PRODUCT_REFERENCE { get; set; }
        
        public string PRODUCT_REFERENCE { get; set; }

        public string MODEL { get; set; }

        public string CHILD_PRODUCT_MODEL { get; set; }

        public string EAN { get; set; }

        public string MANUFACTURER_NAME { get; set; }

        public string TITLE { get; set; }

        public string SUMMARY { get; set; }

        /// <summary>
        /// Up to three category levels, held as flat text fields.
        /// </summary>
        public Categories CATEGORIES { get; set; }

        /// <summary>
        /// Quantity is text, so its value passes through unchanged and must be parsed by the
        /// caller.
        /// </summary>
        public string QUANTITY { get; set; }

        public string PRICE_INC { get; set; }

        public string PRICE_EX { get; set; }

        public string PRICE_VAT { get; set; }

        public string DISCOUNT_PRICE_INC { get; set; }

        public string DISCOUNT_PRICE_EX { get; set; }

        public string DISCOUNT_PRICE_VAT { get; set; }

        public string TAX_RATE { get; set; }

        public string GIFT_WRAP_METHOD { get; set; }

        public string GIFT_WRAP_COST_INC { get; set; }

        public string GIFT_WRAP_COST_NET { get; set; }

        public string GIFT_WRAP_TAX { get; set; }

        public string GIFT_WRAP_MESSAGE { get; set; }

        /// <summary>
        /// Entries are PERSONALISATION elements, each holding a DETAILS list of DETAIL elements.
        /// </summary>
        public List<Personalisation> PERSONALISATIONS { get; set; }

        /// <summary>
        /// Entries are COMPONENT elements, taken from the XmlType of Component.
        /// </summary>
        public List<Component> COMPONENTS { get; set; }

        public string ACTIVE { get; set; }

        public string RETURN_REASON { get; set; }

        public string WEIGHT { get; set; }

        public string COMMODITY_CODE { get; set; }

        public string CUSTOMS_DESCRIPTION { get; set; }

        public string COUNTRY_OF_ORIGIN { get; set; }

        /// <summary>
        /// The stock message, stock location and branch are nested elements, each pairing a
        /// nullable ID with text names.
        /// </summary>
        public StockMessage STOCK_MESSAGE { get; set; }

        public string PICK_LOCATION { get; set; }

        public OrderStockLocation STOCK_LOCATION { get; set; }

        public BranchLocation BRANCH_FULFILMENT { get; set; }

        public string SUPPLIER { get; set; }
    }

    public class Categories
    {
        public string CATEGORY_LEVEL_1 { get; set; }

        public string CATEGORY_LEVEL_2 { get; set; }

        public string CATEGORY_LEVEL_3 { get; set; }
    }

    /// <summary>
    /// Element name for entries of OrderProduct.PERSONALISATIONS.
    /// </summary>
    [XmlType("PERSONALISATION")]
    public class Personalisation
    {
        public string TITLE { get; set; }

        public List<Detail> DETAILS { get; set; }
    }

    /// <summary>
    /// Element name for entries of Personalisation.DETAILS. Each holds one FIELD and VALUE text
    /// pair.
    /// </summary>
    [XmlType("DETAIL")]
    public class Detail
    {
        public string FIELD { get; set; }

        public string VALUE { get; set; }
    }

    /// <summary>
    /// Element name for entries of OrderProduct.COMPONENTS. Quantity and weight are text, as on
    /// product lines.
    /// </summary>
    [XmlType("COMPONENT")]
    public class Component
    {
        public int? PRODUCT_ID { get; set; }

        public string REFERENCE { get; set; }

        public string IMPORT_REFERENCE { get; set; }

        public string MODEL { get; set; }

        public string TITLE { get; set; }

        public string QUANTITY { get; set; }

        public string EAN { get; set; }

        public string MPN { get; set; }

        public string ISBN { get; set; }

        public string UPC { get; set; }

        public string WEIGHT { get; set; }

        public string ITEM_IS_DROPSHIP { get; set; }
    }

    public class StockMessage
    {
        public int? STOCK_MESSAGE_ID { get; set; }

        public string STOCK_MESSAGE_NAME { get; set; }

        public string STOCK_MESSAGE_SHORT_NAME { get; set; }
    }

    public class OrderStockLocation
    {
        public int? STOCK_LOCATION_ID { get; set; }

        public string STOCK_LOCATION { get; set; }
    }

    public class BranchLocation
    {
        public int? BRANCH_ID { get; set; }

        public string BRANCH_NAME { get; set; }
    }

    public class Payment
    {
        /// <summary>
        /// The amount is kept as text like the order totals, while PAYMENT_DATE goes through the
        /// lenient date wrapper.
        /// </summary>
        public string PAYMENT_AMOUNT { get; set; }

        public VisualsoftDateTime PAYMENT_DATE { get; set; }

        public string PAYMENT_TYPE { get; set; }

        public string CARD_HOLDER { get; set; }

        public string VENDOR_TX_CODE { get; set; }

        public string AUTH_CODE { get; set; }

        public string SECURITY_REFERENCE { get; set; }

        public string TRANSACTION_REFERENCE { get; set; }

        public string CV2_AVS { get; set; }

        public string NOTES { get; set; }
    }

    /// <summary>
    /// Wraps one Payment under its own element name.
    /// </summary>
    public class TransactionBreakdown
    {
        public Payment PAYMENT { get; set; }
    }

    /// <summary>
    /// Element name for entries of WebOrder.DISCOUNTS. The ID is nullable and the amounts are text.
    /// </summary>
    [XmlType("DISCOUNT")]
    public class Discount
    {
        public int? ID { get; set; }

        public string CODE { get; set; }

        public string NAME { get; set; }

        public string DISCOUNT_EX_VAT { get; set; }

        public string DISCOUNT_INC_VAT { get; set; }

        public string DISCOUNT_VAT { get; set; }
    }

    /// <summary>
    /// Site and service fields are text, and the label is a nested element that stays null when
    /// absent.
    /// </summary>
    public class CollectPlus
    {
        public string SITE_CODE { get; set; }

        public string SITE_NUMBER { get; set; }

        public string CONTACT_STRATEGY { get; set; }

        public string SERVICE_CODE { get; set; }

        public CollectPlusLabel COLLECTPLUS_LABEL { get; set; }
    }

    public class CollectPlusLabel
    {
        public string SERVICE { get; set; }

        public string BARCODE { get; set; }

        public string DEPOT { get; set; }

        public string ROUTE { get; set; }
    }
}
