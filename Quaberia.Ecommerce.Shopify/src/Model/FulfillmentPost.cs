/*
 * Builds the JSON body for creating a fulfillment. FulfillmentPostRequest wraps a FulfillmentPost
 * under the "fulfillment" key, and FulfillmentPost groups the lines to ship by fulfillment order
 * and adds tracking, origin and notification options. These classes carry only JSON attributes.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Quaberia.Ecommerce.Shopify.Model
{
    [Serializable]
    public class FulfillmentPost : BaseShopifyObject
    {
        [JsonProperty("line_items_by_fulfillment_order")]
        public List<FulfillmentLineItemByFulfillmentOrder> LineItemsByFulfillmentOrder { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("notify_customer")]
        public bool? NotifyCustomer { get; set; }

        [JsonProperty("origin_address")]
        public OriginAddress OriginAddress { get; set; }

        [JsonProperty("tracking_info")]
        public TrackingInfo TrackingInfo { get; set; }
    }

    /// <summary>
    /// Holds one entry per fulfillment order. For example, shipping 2 units of one line gives a
    /// fulfillment_order_id equal to that order's Id and a single line item with the line's Id and
    /// Quantity 2.
    /// </summary>
    [Serializable]
    public class FulfillmentLineItemByFulfillmentOrder
    {
        [JsonProperty("fulfillment_order_id")]
        public long? FulfillmentOrderId { get; set; }

        [JsonProperty("fulfillment_order_line_items")]
        public List<FulfillmentOrderLineItem> FulfillmentOrderLineItems { get; set; }
    }

    [Serializable]
    public class FulfillmentOrderLineItem
    {
        [JsonProperty("id")]
        public long? Id { get; set; }

        [JsonProperty("quantity")]
        public int? Quantity { get; set; }
    }

    [Serializable]
    public class TrackingInfo
    {
        [JsonProperty("company")]
        public string Company { get; set; }

        [JsonProperty("number")]
        public string Number { get; set; }

        [JsonProperty("url")]
        public string Url { get; set; }
    }

    public class FulfillmentPostRequest
    {
        [JsonProperty("fulfillment")]
        public FulfillmentPost Fulfillment { get; set; }
    }
}
