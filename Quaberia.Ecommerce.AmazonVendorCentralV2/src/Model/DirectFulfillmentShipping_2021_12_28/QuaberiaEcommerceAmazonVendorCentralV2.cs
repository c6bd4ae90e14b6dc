using System;
using System.Linq;
using System.Globalization;
using System.Xml.Serialization;
using System.Collections.Generic;
using Newtonsoft.Json;
using Quaberia.Ecommerce.AmazonSpApi.Api;
using Quaberia.Ecommerce.AmazonSpApi.Objects;
using Quaberia.Ecommerce.AmazonSpApi.Model.Tokens_2021_03_01;
using RestSharp;
using Quaberia.Ecommerce.AmazonVendorCentralV2.Model.VendorInvoice;

namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Model.DirectFulfillmentShipping_2021_12_28 {
    /// <summary>
    /// Weight.
    /// </summary>
    public class Weight
    {
        /// <summary>
        /// Indicates the unitOfMeasure corresponding to your value.
        /// </summary>
        ///
        /// <remarks>
        /// Required: The exact same attribute name and values as the product feed and other references.
        /// </remarks>
        [JsonProperty("unitOfMeasure")]
    public WeightUnitOfMeasureEnum? UnitOfMeasure { get; set; }

        /// <summary>
        /// The actual weight in the standard/common unit of measure selected by the seller (pounds/kilos).
        /// </summary>
        ///
        /// <remarks>
        /// Required: Within the number of decimal places for the dimensionUOM, value must be greater than zero.
        /// </remarks>
        [JsonProperty("value")]
    public string Value { get; set; }

        /// <summary>
        /// Indicates the unitOfMeasure corresponding to your value.
        /// </summary>
        ///<remarks>
        /// Required: The exact same attribute name and values as the product feed and other references.
        /// </remarks>
        public enum WeightUnitOfMeasureEnum
        {
            /// <summary>
            /// KG - Kilogram
            /// </summary>
            KG = 1,

            /// <summary>
            /// LB - Pound
            /// </summary>
            LB = 2
        }
    }
}



namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Model.DirectFulfillmentOrders_2021_12_28 {
    /// <summary>
    /// AcknowledgementStatus.
    /// </summary>
    public class AcknowledgementStatus
    {
        /// <summary>
        /// Gets or Sets Code
        /// </summary>
        [JsonProperty("code")]
    public string Code { get; set; }

        /// <summary>
        /// Gets or Sets Description
        /// </summary>
        [JsonProperty("description")]
    public string Description { get; set; }
    }
}

namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Model.DirectFulfillmentOrders_2021_12_28 {
    /// <summary>
    /// BuyerCustomizedInfoDetail.
    /// </summary>
    public class BuyerCustomizedInfoDetail
    {
        /// <summary>
        /// The url link for the buyer's customized info.
        /// </summary>
        ///
        /// <remarks>
        /// Required: You must include this information when included by the buyer.
        /// </remarks>
        [JsonProperty("customizedUrl")]
    public string CustomizedUrl { get; set; }
    }
}


namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Model.DirectFulfillmentOrders_2021_12_28 {
    /// <summary>
    /// GiftDetails.
    /// </summary>
    public class GiftDetails
    {
        /// <summary>
        /// Sender's message to recipient.
        /// </summary>
        ///
        /// <remarks>
        /// Required: You must include this information when included by the buyer.
        /// </remarks>
        [JsonProperty("giftMessage")]
    public string GiftMessage { get; set; }

        /// <summary>
        /// The identifier for the gift wrapper.
        /// </summary>
        // Required: You must include this valid identifier when included by the buyer.
        [JsonProperty("giftWrapId")]
    public string GiftWrapId { get; set; }
    }
}



namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Model.DirectFulfillmentOrders_2021_12_28 {
    /// <summary>
    /// Order.
    /// </summary>
    public class Order
    {
        /// <summary>
        /// The unique identifier that Amazon generates for every purchase order. Also called PO number.
        /// </summary>
        ///
        /// <remarks>
        /// Required: Yes
        /// </remarks>
        [JsonProperty("purchaseOrderNumber")]
    public string PurchaseOrderNumber { get; set; }

        /// <summary>
        /// Gets or Sets OrderDetails
        /// </summary>
        [JsonProperty("orderDetails")]
    public OrderDetails OrderDetails { get; set; }
    }
}



namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Model.DirectFulfillmentOrders_2021_12_28 {
    /// <summary>
    /// OrderAcknowledgement.
    /// </summary>
    public class OrderAcknowledgement : BaseAmazonVendorCentralObject
    {
        /// <summary>
        /// The unique identifier that Amazon generates for every purchase order. Also called PO number.
        /// </summary>
        ///
        /// <remarks>
        /// Required: Yes
        /// </remarks>
        [JsonProperty("purchaseOrderNumber")]
    public string PurchaseOrderNumber { get; set; }

        /// <summary>
        /// The order reference number that was generated and provided by vendor.
        /// </summary>
        ///
        /// <remarks>
        /// Required: Yes
        /// </remarks>
        [JsonProperty("vendorOrderNumber")]
    public string VendorOrderNumber { get; set; }

        /// <summary>
        /// Indicates the date the order was acknowledged.
        /// </summary>
        ///
        /// <remarks>
        /// Required: Yes
        /// </remarks>
        [JsonProperty("acknowledgementDate")]
    public DateTime? AcknowledgementDate { get; set; }

        /// <summary>
        /// Gets or Sets AcknowledgementStatus
        /// </summary>
        [JsonProperty("acknowledgementStatus")]
    public AcknowledgementStatus AcknowledgementStatus { get; set; }

        /// <summary>
        /// Gets or Sets SellingParty
        /// </summary>
        [JsonProperty("sellingParty")]
    public PartyIdentification SellingParty { get; set; }

        /// <summary>
        /// Gets or Sets ShipFromParty
        /// </summary>
        [JsonProperty("shipFromParty")]
    public PartyIdentification ShipFromParty { get; set; }

        /// <summary>
        /// List of the order items in the purchase order.
        /// </summary>
        ///
        /// <remarks>
        /// Required: Yes
        /// </remarks>
        [JsonProperty("itemAcknowledgements")]
        [XmlArrayItem("ItemAcknowledgement")]
    public List<OrderItemAcknowledgement> ItemAcknowledgements { get; set; }
    }
}


namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Model.DirectFulfillmentOrders_2021_12_28 {
    /// <summary>
    /// OrderDetails.
    /// </summary>
    public class OrderDetails
    {
        /// <summary>
        /// Acknowledgement Status of the Order
        /// </summary>
        ///<remarks>
        /// Required: The exact same attribute name and values as the product feed and other references.
        /// </remarks>
        [JsonProperty("orderStatus")]
    public OrderStatusEnum? OrderStatus { get; set; }

        /// <remarks>
        /// Required: Yes
        /// </remarks>
        [JsonProperty("customerOrderNumber")]
    public string CustomerOrderNumber { get; set; }

        /// <summary>
        /// Indicates the date the order was placed.
        /// </summary>
        [JsonProperty("orderDate")]
    public DateTime? OrderDate { get; set; }

        /// <summary>
        /// Gets or Sets ShipmentDetails
        /// </summary>
        [JsonProperty("shipmentDetails")]
    public ShipmentDetails ShipmentDetails { get; set; }

        /// <summary>
        /// Gets or Sets TaxTotal
        /// </summary>
        [JsonProperty("taxTotal")]
    public TaxItemDetails TaxTotal { get; set; }

        /// <summary>
        /// Gets or Sets SellingParty
        /// </summary>
        [JsonProperty("sellingParty")]
    public PartyIdentification SellingParty { get; set; }

        /// <summary>
        /// Gets or Sets ShipFromParty
        /// </summary>
        [JsonProperty("shipFromParty")]
    public PartyIdentification ShipFromParty { get; set; }

        /// <summary>
        /// Gets or Sets ShipToParty
        /// </summary>
        [JsonProperty("shipToParty")]
    public Address ShipToParty { get; set; }

        /// <summary>
        /// Gets or Sets BillToParty
        /// </summary>
        [JsonProperty("billToParty")]
    public PartyIdentification BillToParty { get; set; }

        /// <summary>
        /// Item level details.
        /// </summary>
        [JsonProperty("items")]
        [XmlArrayItem("Item")]
    public List<OrderItem> Items { get; set; }

        /// <summary>
        /// Acknowledgement Status of the Order
        /// </summary>
        ///<remarks>
        /// Required: The exact same attribute name and values as the product feed and other references.
        /// </remarks>
        public enum OrderStatusEnum
        {
            /// <summary>
            /// NEW - Status of the order when it is newly placed.
            /// </summary>
            NEW = 1,

            /// <summary>
            /// SHIPPED - Status of the order when the associated items are shipped.
            /// </summary>
            SHIPPED = 2,

            /// <summary>
            /// ACCEPTED - Status of the order when the associated items are acknowledged.
            /// </summary>
            ACCEPTED = 3,

            /// <summary>
            /// CANCELLED - Status of the order when the associated items are cancelled.
            /// </summary>
            CANCELLED = 4
        }
    }
}



namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Model.DirectFulfillmentOrders_2021_12_28 {
    /// <summary>
    /// Item level details.
    /// </summary>
    public class OrderItem
    {
        /// <summary>
        /// The unique number assigned to each item listed in the purchase order.
        /// </summary>
        [JsonProperty("itemSequenceNumber")]
    public string ItemSequenceNumber { get; set; }

        /// <summary>
        /// Gets or Sets BuyerProductIdentifier
        /// </summary>
        [JsonProperty("buyerProductIdentifier")]
    public string BuyerProductIdentifier { get; set; }

        /// <summary>
        /// Gets or Sets VendorProductIdentifier
        /// </summary>
        [JsonProperty("vendorProductIdentifier")]
    public string VendorProductIdentifier { get; set; }

        /// <summary>
        /// Item title.
        /// </summary>
        ///
        /// <remarks>
        /// Required: Yes
        /// </remarks>
        [JsonProperty("title")]
    public string Title { get; set; }

        /// <summary>
        /// Gets or Sets OrderedQuantity
        /// </summary>
        [JsonProperty("orderedQuantity")]
    public ItemQuantity OrderedQuantity { get; set; }

        /// <summary>
        /// Gets or Sets ScheduledDeliveryShipment
        /// </summary>
        [JsonProperty("scheduledDeliveryShipment")]
    public ScheduledDeliveryShipment ScheduledDeliveryShipment { get; set; }

        /// <summary>
        /// Gets or Sets GiftDetails
        /// </summary>
        [JsonProperty("giftDetails")]
    public GiftDetails GiftDetails { get; set; }

        /// <summary>
        /// Gets or Sets NetPrice
        /// </summary>
        [JsonProperty("netPrice")]
    public Money NetPrice { get; set; }

        /// <summary>
        /// Gets or Sets TaxDetails
        /// </summary>
        [JsonProperty("taxDetails")]
    public TaxItemDetails TaxDetails { get; set; }

        /// <summary>
        /// Gets or Sets TotalPrice
        /// </summary>
        [JsonProperty("totalPrice")]
    public Money TotalPrice { get; set; }

        /// <summary>
        /// Gets or Sets BuyerCustomizedInfo
        /// </summary>
        [JsonProperty("buyerCustomizedInfo")]
    public BuyerCustomizedInfoDetail BuyerCustomizedInfo { get; set; }
    }
}



namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Model.DirectFulfillmentOrders_2021_12_28 {
    /// <summary>
    /// OrderItemAcknowledgement.
    /// </summary>
    public class OrderItemAcknowledgement
    {
        /// <summary>
        /// The unique number assigned to each item listed in the purchase order.
        /// </summary>
        ///
        /// <remarks>
        /// Required: Yes
        /// </remarks>
        [JsonProperty("itemSequenceNumber")]
    public string ItemSequenceNumber { get; set; }

        /// <summary>
        /// Buyer's product identifier.
        /// </summary>
        ///
        /// <remarks>
        /// Required: No
        /// </remarks>
        [JsonProperty("buyerProductIdentifier")]
    public string BuyerProductIdentifier { get; set; }

        /// <summary>
        /// Vendor's product identifier.
        /// </summary>
        [JsonProperty("vendorProductIdentifier")]
    public string VendorProductIdentifier { get; set; }

        /// <summary>
        /// Gets or Sets AcknowledgedQuantity
        /// </summary>
        [JsonProperty("acknowledgedQuantity")]
    public ItemQuantity AcknowledgedQuantity { get; set; }
    }
}

namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Model.DirectFulfillmentOrders_2021_12_28 {
    /// <summary>
    /// OrderList.
    /// </summary>
    public class OrderList
    {
        /// <summary>
        /// Gets or Sets Pagination
        /// </summary>
        [JsonProperty("pagination")]
    public Pagination Pagination { get; set; }

        /// <summary>
        /// Gets or Sets Orders
        /// </summary>
        [JsonProperty("orders")]
    public List<Order> Orders { get; set; }
    }
}


namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Model.DirectFulfillmentOrders_2021_12_28 {
    /// <summary>
    /// ScheduledDeliveryShipment.
    /// </summary>
    public class ScheduledDeliveryShipment
    {
        /// <summary>
        /// Value of following types. SwiftNow, SaverSameDay, SameDay, Other.
        /// </summary>
        ///
        /// <remarks>
        /// Required: No
        /// </remarks>
        [JsonProperty("scheduledDeliveryServiceType")]
    public string ScheduledDeliveryServiceType { get; set; }

        /// <summary>
        /// Indicates the earliest date the buyer would like to receive the order. Example: ISO 8601
        /// </summary>
        ///
        /// <remarks>
        /// Required: Yes
        /// </remarks>
        [JsonProperty("earliestNominatedDeliveryDate")]
    public DateTime? EarliestNominatedDeliveryDate { get; set; }

        /// <summary>
        /// Indicates the last date the buyer would like to receive the order. Example: ISO 8601
        /// </summary>
        ///
        /// <remarks>
        /// Required: Yes
        /// </remarks>
        [JsonProperty("latestNominatedDeliveryDate")]
    public DateTime? LatestNominatedDeliveryDate { get; set; }
    }
}


namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Model.DirectFulfillmentOrders_2021_12_28 {
    /// <summary>
    /// ShipmentDates.
    /// </summary>
    public class ShipmentDates
    {
        /// <summary>
        /// Required: Yes
        /// </summary>
        [JsonProperty("requiredShipDate")]
    public DateTime? RequiredShipDate { get; set; }

        /// <summary>
        /// Required: Yes for latest delivery date.
        /// </summary>
        [JsonProperty("promisedDeliveryDate")]
    public DateTime? PromisedDeliveryDate { get; set; }
    }
}



namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Model.DirectFulfillmentOrders_2021_12_28 {
    /// <summary>
    /// ShipmentDetails.
    /// </summary>
    public class ShipmentDetails
    {
        /// <summary>
        /// Required: Yes
        /// </summary>
        [JsonProperty("isPriorityShipment")]
    public bool? IsPriorityShipment { get; set; }

        /// <summary>
        /// Required: Yes
        /// </summary>
        [JsonProperty("isScheduledDeliveryShipment")]
    public bool? IsScheduledDeliveryShipment { get; set; }

        /// <summary>
        /// Required: Yes
        /// </summary>
        [JsonProperty("isPslipRequired")]
    public bool? IsPslipRequired { get; set; }

        /// <summary>
        /// Gets or Sets IsGift
        /// </summary>
        [JsonProperty("isGift")]
    public bool? IsGift { get; set; }

        /// <summary>
        /// The method the vendor should use to ship the shipment. If the order is a Consolidated PO, this field is empty.
        /// </summary>
        ///
        /// <remarks>
        /// Required: No
        /// </remarks>
        [JsonProperty("shipMethod")]
    public string ShipMethod { get; set; }

        /// <summary>
        /// Gets or Sets ShipmentDates
        /// </summary>
        [JsonProperty("shipmentDates")]
    public ShipmentDates ShipmentDates { get; set; }

        /// <summary>
        /// Message from the buyer to the recipient.
        /// </summary>
        [JsonProperty("messageToCustomer")]
    public string MessageToCustomer { get; set; }
    }
}


namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Model.DirectFulfillmentOrders_2021_12_28 {
    /// <summary>
    /// SubmitAcknowledgementRequest.
    /// </summary>
    public class SubmitAcknowledgementRequest
    {
        /// <summary>
        /// List of the purchase order number.
        /// </summary>
        [JsonProperty("orderAcknowledgements")]
    public List<OrderAcknowledgement> OrderAcknowledgements { get; set; }
    }
}


namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Model.DirectFulfillmentOrders_2021_12_28 {
    /// <summary>
    /// TaxItemDetails.
    /// </summary>
    public class TaxItemDetails
    {
        /// <summary>
        /// Gets or Sets TaxLineItems
        /// </summary>
        [JsonProperty("taxLineItem")]
        [XmlArrayItem("TaxLineItem")]
    public List<TaxDetails> TaxLineItems { get; set; }
    }
}


namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Api {
    /// <summary>
    /// This client exposes the vendor service groups as properties and adds their class names to
    /// the call type routing. Everything else, including connection handling and region, comes from
    /// AmazonSpApiClient.
    /// </summary>
    public class AmazonVendorCentralClient : AmazonSpApiClient
    {
        /// <summary>
        /// This property and the ones below are assigned only in the constructor, because the
        /// setters are private.
        /// </summary>
        public DirectFulfillmentOrderApi DirectFulfillmentOrders { get; private set; }

        public DirectFulfillmentSandboxApi DirectFulfillmentSandbox { get; private set; }

        public DirectFulfillmentShippingApi DirectFulfillmentShipping { get; private set; }

        public DirectFulfillmentTransactionStatusApi DirectFulfillmentTransactionStatus { get; private set; }

        public VendorInvoiceApi VendorInvoices { get; private set; }

        public VendorOrderApi VendorOrders { get; private set; }

        public VendorShippingApi VendorShipping { get; private set; }

        public VendorTransactionStatusApi VendorTransactionStatuses { get; private set; }

        /// <param name="connection">Connection.</param>
        /// <param name="region">The region to use, as documented in https://developer-docs.amazon.com/sp-api/docs/sp-api-endpoints.</param>
        public AmazonVendorCentralClient(Quaberia.Ecommerce.AmazonVendorCentralV2.Objects.AmazonVendorCentralV2Connection connection, RegionEnum region): this(connection, region, new List<RestrictedResource>())
        { }

        /// <param name="connection">Connection.</param>
        /// <param name="region">The region to use, as documented in https://developer-docs.amazon.com/sp-api/docs/sp-api-endpoints.</param>
        /// <param name="restrictedResources">The list of restricted resources to access, if the city is fulfilled by a third party vendor. Use the Tokens API - createRestrictedDataToken to generate the Restricted Data Token.</param>
        public AmazonVendorCentralClient(Quaberia.Ecommerce.AmazonVendorCentralV2.Objects.AmazonVendorCentralV2Connection connection, RegionEnum region, List<RestrictedResource> restrictedResources): base(connection, region, restrictedResources)
        {
            // Every group receives this client, so all groups share the connection, region and
            // restricted resources given to the base constructor. The two-argument constructor
            // passes an empty restricted resource list.
            DirectFulfillmentOrders = new DirectFulfillmentOrderApi(this);
            DirectFulfillmentSandbox = new DirectFulfillmentSandboxApi(this);
            DirectFulfillmentShipping = new DirectFulfillmentShippingApi(this);
            DirectFulfillmentTransactionStatus = new DirectFulfillmentTransactionStatusApi(this);
            VendorInvoices = new VendorInvoiceApi(this);
            VendorOrders = new VendorOrderApi(this);
            VendorShipping = new VendorShippingApi(this);
            VendorTransactionStatuses = new VendorTransactionStatusApi(this);
        }

        /// <param name="callInfo"></param>
        public override void SetCallInfoType(CallInfo callInfo)
        {
            // This maps the class part of a call name to its API type. Because the labels use
            // nameof, renaming one of these API classes keeps the label and the type in step. Any
            // name not listed here is passed to the base client.
            switch (callInfo.Class)
            {
                // This label equals the class part of the call names built in
                // DirectFulfillmentOrderApi, so those calls resolve to that type.
                case nameof(DirectFulfillmentOrderApi):
                    callInfo.Type = typeof(DirectFulfillmentOrderApi);
                    break;
                case nameof(DirectFulfillmentSandboxApi):
                    callInfo.Type = typeof(DirectFulfillmentSandboxApi);
                    break;
                case nameof(DirectFulfillmentShippingApi):
                    callInfo.Type = typeof(DirectFulfillmentShippingApi);
                    break;
                case nameof(DirectFulfillmentTransactionStatusApi):
                    callInfo.Type = typeof(DirectFulfillmentTransactionStatusApi);
                    break;
                case nameof(VendorInvoiceApi):
                    callInfo.Type = typeof(VendorInvoiceApi);
                    break;
                case nameof(VendorOrderApi):
                    callInfo.Type = typeof(VendorOrderApi);
                    break;
                case nameof(VendorShippingApi):
                    callInfo.Type = typeof(VendorShippingApi);
                    break;
                case nameof(VendorTransactionStatusApi):
                    callInfo.Type = typeof(VendorTransactionStatusApi);
                    break;
                // Names that do not belong to a vendor group, such as those of shared groups, are
                // resolved by the base client.
                default:
                    base.SetCallInfoType(callInfo);
                    break;
            }
        }
    }

    /// <summary>
    /// This group covers direct-fulfilment purchase orders: reading one order, listing orders with
    /// filters and paging, and submitting acknowledgements. Each method is limited to 10 requests,
    /// with a burst of 10, as declared by its RateLimit attribute.
    /// </summary>
    public class DirectFulfillmentOrderApi : BaseApi
    {
        /// <param name="client"></param>
        public DirectFulfillmentOrderApi(AmazonVendorCentralClient client): base(client)
        { }

        /// <summary>
        /// Get Purchase Order
        /// </summary>
        /// <remarks>
        /// Retrieve a purchase order using a purchaseOrderId.  Rate limit: 10|10 
        /// </remarks>
        /// <exception cref="Quaberia.Ecommerce.AmazonSpApi.Api.ApiException">Thrown when fails to make API call</exception>
        /// <param name="purchaseOrderNumber">PO number of the purchase order.</param>
        /// <returns>Order</returns>
        [RateLimit(10, 10)]
        public Model.DirectFulfillmentOrders_2021_12_28.Order GetPurchaseOrder (string purchaseOrderNumber)
        {
            // The order number is placed straight into the path, and the call sends no query
            // parameters. The first argument names the call as Class.Method. It is built with
            // nameof, so renaming the class or the method changes that text.
            return ApiClient.Get<Model.DirectFulfillmentOrders_2021_12_28.Order>(
                $"{nameof(DirectFulfillmentOrderApi)}.{nameof(GetPurchaseOrder)}",
                $"/vendor/directFulfillment/orders/2021-12-28/purchaseOrders/{purchaseOrderNumber}", 
                null
            );
        }

        /// <summary>
        /// Get Purchase Orders
        /// </summary>
        /// <remarks>
        /// Retrieve purchase orders based on a set of search criteria.  Rate limit: 10|10 
        /// </remarks>
        /// <exception cref="Quaberia.Ecommerce.AmazonSpApi.Api.ApiException">Thrown when fails to make API call</exception>
        /// <param name="createdAfter"> Required date parameter. Purchase orders that became available after this date will be returned.</param>
        /// <param name="createdBefore">Required date parameter. Purchase orders that became available before this date will be returned.</param>
        /// <param name="shipFromPartyId">Optional string parameter. Indicates the vendor warehouse on the purchase orders. (optional)</param>
        /// <param name="status">Optional string parameter. Indicates the purchase order status on the purchase order. (optional)</param>
        /// <param name="limit">Optional decimal parameter. The limit to the number of purchase orders returned. Default: 100 (optional)</param>
        /// <param name="sortOrder">Optional string parameter. Will sort purchase orders by the order create time. (optional)</param>
        /// <param name="nextToken">Optional string parameter. Used for pagination when there are more purchase orders than the specified result size limit.  Query with value from nextToken field in result. (optional)</param>
        /// <param name="includeDetails">Optional boolean parameter. When true, returns additional information about fulfillment capacity, item charges, and ship method specific to the fulfillment method. (optional)</param>
        /// <returns>OrderList</returns>
        [RateLimit(10, 10)]
        public Model.DirectFulfillmentOrders_2021_12_28.OrderList GetPurchaseOrders(DateTime? createdAfter, DateTime? createdBefore, string shipFromPartyId = null, string status = null, long? limit = null, string sortOrder = null, string nextToken = null, bool? includeDetails = null)
        {
            // Only the parameters that are actually supplied are added. If every argument is null
            // or empty, this list stays empty and the request carries no query string.
            var queryParamCollection = new List<Parameter>();
            // Before formatting, the value is converted to UTC, and the Z suffix marks the text as
            // UTC. A Local value is shifted by the machine's offset. An Unspecified value is also
            // treated as local by ToUniversalTime, so a time read from a UTC source should carry
            // Kind Utc first. For example, 14:05:09.3 local at UTC+2 is sent as 12:05:09.300Z. A
            // null value is left out of the query altogether.
            if (createdAfter != null) queryParamCollection.Add(new QueryParameter("createdAfter", ((DateTime)createdAfter).ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture), true)); // Query Parameter
            // The upper bound follows the same rule as createdAfter: it is converted to UTC,
            // written with millisecond precision, and left out when null.
            if (createdBefore != null) queryParamCollection.Add(new QueryParameter("createdBefore", ((DateTime)createdBefore).ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture), true)); // Query Parameter
            // Null and empty strings are both treated as absent here and for the other string
            // filters, so passing an empty string never sends an empty filter. The final true asks
            // RestSharp to URL-encode the value.
            if (!string.IsNullOrEmpty(shipFromPartyId)) queryParamCollection.Add(new QueryParameter("shipFromPartyId", shipFromPartyId, true)); // Query Parameter
            if (!string.IsNullOrEmpty(status)) queryParamCollection.Add(new QueryParameter("status", status, true)); // Query Parameter
            // The limit is sent as plain digits from the long. When it is null nothing is sent,
            // and the service default of 100 described for this parameter applies.
            if (limit != null) queryParamCollection.Add(new QueryParameter("limit", limit.ToString(), true)); // Query Parameter
            if (!string.IsNullOrEmpty(sortOrder)) queryParamCollection.Add(new QueryParameter("sortOrder", sortOrder, true)); // Query Parameter
            // nextToken is the value returned in the pagination of a previous OrderList. To read
            // every page, call again with the same filters and this token until no token comes
            // back.
            if (!string.IsNullOrEmpty(nextToken)) queryParamCollection.Add(new QueryParameter("nextToken", nextToken, true)); // Query Parameter
            // The value is written explicitly as lowercase true or false because bool.ToString()
            // gives "True" or "False". When includeDetails is null the parameter is left out, so
            // the service's own default applies.
            if (includeDetails != null) queryParamCollection.Add(new QueryParameter("includeDetails", (bool)includeDetails ? "true" : "false", true)); // Query Parameter

            // The call name and the path stay fixed while the filters travel in the query list.
            // The result holds one page of orders together with the pagination data for the next
            // request.
            return ApiClient.Get<Model.DirectFulfillmentOrders_2021_12_28.OrderList>(
                $"{nameof(DirectFulfillmentOrderApi)}.{nameof(GetPurchaseOrders)}",
                $"/vendor/directFulfillment/orders/2021-12-28/purchaseOrders", 
                queryParamCollection
            );
        }

        /// <summary>
        /// Submit acknowledgement
        /// </summary>
        /// <remarks>
        /// Submit acknowledgements for a set of orders.  Rate limit: 10|10 
        /// </remarks>
        /// <exception cref="Quaberia.Ecommerce.AmazonSpApi.Api.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>TransactionIdPayload</returns>
        [RateLimit(10, 10)]
        public Model.TransactionIdPayload SubmitAcknowledgement (Model.DirectFulfillmentOrders_2021_12_28.SubmitAcknowledgementRequest body)
        {
            // The acknowledgement request is serialized as the body of a POST. The returned
            // payload carries a transaction id rather than the outcome, so the result has to be
            // looked up afterwards through the transaction status group.
            return ApiClient.Post<Model.DirectFulfillmentOrders_2021_12_28.SubmitAcknowledgementRequest, Model.TransactionIdPayload>(
                $"{nameof(DirectFulfillmentOrderApi)}.{nameof(SubmitAcknowledgement)}",
                "/vendor/directFulfillment/orders/2021-12-28/acknowledgements", 
                body
            );
        }
    }
}
