/*
 * Models a Shopify fulfillment order as read from the API, with its destination, delivery method,
 * holds, duties, line items, merchant requests and assigned location as nested objects. Unlike the
 * fulfillment classes, the JSON keys and the XML element names share the same snake_case spelling.
 * Every array is tagged XmlElement, so in XML each item repeats the array's name with no wrapping
 * element. FulfillmentOrder has no base class, so it declares Id, CreatedAt and UpdatedAt itself.
 * FulfillmentOrderListResponse unwraps the "fulfillment_orders" list for BaseListResponse.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.Shopify.Model
{
    [Serializable]
    public class FulfillmentOrder
    {
        /// <summary>
        /// Holds only the id; AssignedLocation below carries its own LocationId alongside that
        /// location's address, name and phone.
        /// </summary>
        [JsonProperty("assigned_location_id")]
        [XmlElement("assigned_location_id")]
        public long? AssignedLocationId { get; set; }

        [JsonProperty("destination")]
        [XmlElement("destination")]
        public CustomerAddress Destination { get; set; }

        [JsonProperty("delivery_method")]
        [XmlElement("delivery_method")]
        public DeliveryMethod DeliveryMethod { get; set; }

        /// <summary>
        /// An absent or null key leaves this and FulfillBy null; otherwise Newtonsoft parses the
        /// timestamp string into a DateTime.
        /// </summary>
        [JsonProperty("fulfill_at")]
        [XmlElement("fulfill_at")]
        public DateTime? FulfillAt { get; set; }

        [JsonProperty("fulfill_by")]
        [XmlElement("fulfill_by")]
        public DateTime? FulfillBy { get; set; }

        /// <summary>
        /// Because XmlElement is on an array, two holds serialize as two sibling fulfillment_holds
        /// elements, each with reason and reason_notes.
        /// </summary>
        [JsonProperty("fulfillment_holds")]
        [XmlElement("fulfillment_holds")]
        public FulfillmentHold[] FulfillmentHolds { get; set; }

        [JsonProperty("id")]
        [XmlElement("id")]
        public long? Id { get; set; }

        [JsonProperty("international_duties")]
        [XmlElement("international_duties")]
        public InternationalDuties InternationalDuties { get; set; }

        /// <summary>
        /// Each FulfillmentOrderLine points back to this order through FulfillmentOrderId and to
        /// the order's line item through LineItemId; its own Id is the one that FulfillmentPost
        /// sends when fulfilling.
        /// </summary>
        [JsonProperty("line_items")]
        [XmlElement("line_items")]
        public FulfillmentOrderLine[] LineItems { get; set; }

        [JsonProperty("order_id")]
        [XmlElement("order_id")]
        public long? OrderId { get; set; }

        [JsonProperty("request_status")]
        [XmlElement("request_status")]
        public string RequestStatus { get; set; }

        [JsonProperty("shop_id")]
        [XmlElement("shop_id")]
        public long? ShopId { get; set; }

        [JsonProperty("status")]
        [XmlElement("status")]
        public string Status { get; set; }

        /// <summary>
        /// Plain strings become one supported_actions element per action in XML.
        /// </summary>
        [JsonProperty("supported_actions")]
        [XmlElement("supported_actions")]
        public string[] SupportedActions { get; set; }

        [JsonProperty("merchant_requests")]
        [XmlElement("merchant_requests")]
        public MerchantRequest[] MerchantRequests { get; set; }

        [JsonProperty("assigned_location")]
        [XmlElement("assigned_location")]
        public AssignedLocation AssignedLocation { get; set; }

        /// <summary>
        /// These dates are declared here because FulfillmentOrder has no base class, so they are
        /// not shared with the base object that Fulfillment and Location inherit from.
        /// </summary>
        [JsonProperty("created_at")]
        [XmlElement("created_at")]
        public DateTime? CreatedAt { get; set; }

        [JsonProperty("updated_at")]
        [XmlElement("updated_at")]
        public DateTime? UpdatedAt { get; set; }
    }

    /// <summary>
    /// Used as FulfillmentOrder.DeliveryMethod; the min and max date times bound a delivery window,
    /// and either one may be null.
    /// </summary>
    [Serializable]
    public class DeliveryMethod
    {
        [JsonProperty("id")]
        [XmlElement("id")]
        public long? Id { get; set; }

        [JsonProperty("method_type")]
        [XmlElement("method_type")]
        public string MethodType { get; set; }

        [JsonProperty("min_delivery_date_time")]
        [XmlElement("min_delivery_date_time")]
        public DateTime? MinDeliveryDateTime { get; set; }

        [JsonProperty("max_delivery_date_time")]
        [XmlElement("max_delivery_date_time")]
        public DateTime? MaxDeliveryDateTime { get; set; }
    }

    [Serializable]
    public class FulfillmentHold
    {
        [JsonProperty("reason")]
        [XmlElement("reason")]
        public string Reason { get; set; }

        [JsonProperty("reason_notes")]
        [XmlElement("reason_notes")]
        public string ReasonNotes { get; set; }
    }

    [Serializable]
    public class InternationalDuties
    {
        [JsonProperty("incoterm")]
        [XmlElement("incoterm")]
        public string Incoterm { get; set; }
    }

    /// <summary>
    /// Quantity and FulfillableQuantity are stored exactly as the API sends them; nothing in the
    /// class checks that the second is no larger than the first.
    /// </summary>
    [Serializable]
    public class FulfillmentOrderLine
    {
        [JsonProperty("id")]
        [XmlElement("id")]
        public long? Id { get; set; }

        [JsonProperty("shop_id")]
        [XmlElement("shop_id")]
        public long? ShopId { get; set; }

        [JsonProperty("fulfillment_order_id")]
        [XmlElement("fulfillment_order_id")]
        public long? FulfillmentOrderId { get; set; }

        [JsonProperty("line_item_id")]
        [XmlElement("line_item_id")]
        public long? LineItemId { get; set; }

        [JsonProperty("inventory_item_id")]
        [XmlElement("inventory_item_id")]
        public long? InventoryItemId { get; set; }

        [JsonProperty("quantity")]
        [XmlElement("quantity")]
        public int? Quantity { get; set; }

        [JsonProperty("fulfillable_quantity")]
        [XmlElement("fulfillable_quantity")]
        public int? FulfillableQuantity { get; set; }

        [JsonProperty("variant_id")]
        [XmlElement("variant_id")]
        public long? VariantId { get; set; }
    }

    /// <summary>
    /// Kind names the request type and RequestOptions carries its optional shipping method, note
    /// and date, any of which may be null.
    /// </summary>
    [Serializable]
    public class MerchantRequest
    {
        [JsonProperty("message")]
        [XmlElement("message")]
        public string Message { get; set; }

        [JsonProperty("request_options")]
        [XmlElement("request_options")]
        public MerchantRequestOptions RequestOptions { get; set; }

        [JsonProperty("kind")]
        [XmlElement("kind")]
        public string Kind { get; set; }
    }

    [Serializable]
    public class MerchantRequestOptions
    {
        [JsonProperty("shipping_method")]
        [XmlElement("shipping_method")]
        public string ShippingMethod { get; set; }

        [JsonProperty("note")]
        [XmlElement("note")]
        public string Note { get; set; }

        [JsonProperty("date")]
        [XmlElement("date")]
        public DateTime? Date { get; set; }
    }

    /// <summary>
    /// Has the same address fields as OriginAddress plus name, phone, province and a location id,
    /// but writes country_code with an underscore in XML where OriginAddress uses country-code.
    /// </summary>
    [Serializable]
    public class AssignedLocation
    {
        [JsonProperty("address1")]
        [XmlElement("address1")]
        public string Address1 { get; set; }

        [JsonProperty("address2")]
        [XmlElement("address2")]
        public string Address2 { get; set; }

        [JsonProperty("city")]
        [XmlElement("city")]
        public string City { get; set; }

        [JsonProperty("country_code")]
        [XmlElement("country_code")]
        public string CountryCode { get; set; }

        [JsonProperty("location_id")]
        [XmlElement("location_id")]
        public long? LocationId { get; set; }

        [JsonProperty("name")]
        [XmlElement("name")]
        public string Name { get; set; }

        [JsonProperty("phone")]
        [XmlElement("phone")]
        public string Phone { get; set; }

        [JsonProperty("province")]
        [XmlElement("province")]
        public string Province { get; set; }

        [JsonProperty("zip")]
        [XmlElement("zip")]
        public string Zip { get; set; }
    }

    /// <summary>
    /// Values returns the list Newtonsoft filled from "fulfillment_orders", or null when that key
    /// is missing.
    /// </summary>
    public class FulfillmentOrderListResponse : BaseListResponse<FulfillmentOrder>
    {
        [JsonProperty("fulfillment_orders")]
        public List<FulfillmentOrder> FulfillmentOrders { get; set; }

        public override IEnumerable<FulfillmentOrder> Values => FulfillmentOrders;
    }
}
