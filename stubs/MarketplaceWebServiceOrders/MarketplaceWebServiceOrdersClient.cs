// Stands in for Amazon's MWS Orders client library (MarketplaceWebServiceOrders, API version
// 2013-09-01), for the calls the connector makes: GetOrder, ListOrders, ListOrderItems and their
// NextToken pages, sent signed to <ServiceURL>/Orders/2013-09-01 and read from the XML answers.
using System;
using System.Collections.Generic;
using MarketplaceWebServiceOrders.Model;
using MWSClientCsRuntime;

namespace MarketplaceWebServiceOrders
{
    public class MarketplaceWebServiceOrdersConfig
    {
        public string ServiceURL { get; set; }
        public string ProxyHost { get; set; }
        public int ProxyPort { get; set; }
    }

    public class MarketplaceWebServiceOrdersClient
    {
        private const string Path = "/Orders/2013-09-01";
        private const string Version = "2013-09-01";
        private readonly MwsConnection _connection;

        public MarketplaceWebServiceOrdersClient(string accessKey, string secretKey, string applicationName, string applicationVersion, MarketplaceWebServiceOrdersConfig config)
        {
            _connection = new MwsConnection(accessKey, secretKey, applicationName, applicationVersion, config.ServiceURL, config.ProxyHost, config.ProxyPort);
        }

        public GetOrderResponse GetOrder(GetOrderRequest request)
        {
            var p = Seller(request.SellerId, request.MWSAuthToken);
            p.SetList("AmazonOrderId.Id", request.AmazonOrderId);
            return Call<GetOrderResponse>("GetOrder", p);
        }

        public ListOrdersResponse ListOrders(ListOrdersRequest request)
        {
            var p = Seller(request.SellerId, request.MWSAuthToken);
            p.SetList("MarketplaceId.Id", request.MarketplaceId);
            p.SetList("OrderStatus.Status", request.OrderStatus);
            p.SetList("FulfillmentChannel.Channel", request.FulfillmentChannel);
            p.Set("LastUpdatedAfter", request.LastUpdatedAfter);
            p.Set("LastUpdatedBefore", request.LastUpdatedBefore);
            return Call<ListOrdersResponse>("ListOrders", p);
        }

        public ListOrdersByNextTokenResponse ListOrdersByNextToken(ListOrdersByNextTokenRequest request)
        {
            var p = Seller(request.SellerId, request.MWSAuthToken);
            p.Set("NextToken", request.NextToken);
            return Call<ListOrdersByNextTokenResponse>("ListOrdersByNextToken", p);
        }

        public ListOrderItemsResponse ListOrderItems(ListOrderItemsRequest request)
        {
            var p = Seller(request.SellerId, request.MWSAuthToken);
            p.Set("AmazonOrderId", request.AmazonOrderId);
            return Call<ListOrderItemsResponse>("ListOrderItems", p);
        }

        public ListOrderItemsByNextTokenResponse ListOrderItemsByNextToken(ListOrderItemsByNextTokenRequest request)
        {
            var p = Seller(request.SellerId, request.MWSAuthToken);
            p.Set("NextToken", request.NextToken);
            return Call<ListOrderItemsByNextTokenResponse>("ListOrderItemsByNextToken", p);
        }

        private static MwsParameters Seller(string sellerId, string token)
        {
            var p = new MwsParameters();
            p.Set("SellerId", sellerId);
            p.Set("MWSAuthToken", token);
            return p;
        }

        private T Call<T>(string action, MwsParameters parameters) => MwsXml.Read<T>(_connection.Call(Path, Version, action, parameters).Xml);
    }
}

namespace MarketplaceWebServiceOrders.Model
{
    public class GetOrderRequest
    {
        public string SellerId { get; set; }
        public string MWSAuthToken { get; set; }
        public List<string> AmazonOrderId { get; set; }
    }

    public class GetOrderResponse
    {
        public GetOrderResult GetOrderResult { get; set; }
    }

    public class GetOrderResult
    {
        public List<Order> Orders { get; set; } = new List<Order>();
    }

    public class ListOrdersRequest
    {
        public string SellerId { get; set; }
        public string MWSAuthToken { get; set; }
        public List<string> MarketplaceId { get; set; }
        public List<string> OrderStatus { get; set; }
        public List<string> FulfillmentChannel { get; set; }
        public DateTime? LastUpdatedAfter { get; set; }
        public DateTime? LastUpdatedBefore { get; set; }
    }

    public class ListOrdersResponse
    {
        public ListOrdersResult ListOrdersResult { get; set; }
        public bool IsSetListOrdersResult() => ListOrdersResult != null;
    }

    public class ListOrdersResult
    {
        public string NextToken { get; set; }
        public List<Order> Orders { get; set; }
        public bool IsSetOrders() => Orders != null;
    }

    public class ListOrdersByNextTokenRequest
    {
        public string SellerId { get; set; }
        public string MWSAuthToken { get; set; }
        public string NextToken { get; set; }
    }

    public class ListOrdersByNextTokenResponse
    {
        public ListOrdersByNextTokenResult ListOrdersByNextTokenResult { get; set; }
        public bool IsSetListOrdersByNextTokenResult() => ListOrdersByNextTokenResult != null;
    }

    public class ListOrdersByNextTokenResult : ListOrdersResult
    {
    }

    public class ListOrderItemsRequest
    {
        public string SellerId { get; set; }
        public string MWSAuthToken { get; set; }
        public string AmazonOrderId { get; set; }
    }

    public class ListOrderItemsResponse
    {
        public ListOrderItemsResult ListOrderItemsResult { get; set; }
        public bool IsSetListOrderItemsResult() => ListOrderItemsResult != null;
    }

    public class ListOrderItemsResult
    {
        public string NextToken { get; set; }
        public List<OrderItem> OrderItems { get; set; }
        public bool IsSetOrderItems() => OrderItems != null;
    }

    public class ListOrderItemsByNextTokenRequest : ListOrdersByNextTokenRequest
    {
    }

    public class ListOrderItemsByNextTokenResponse
    {
        public ListOrderItemsByNextTokenResult ListOrderItemsByNextTokenResult { get; set; }
        public bool IsSetListOrderItemsByNextTokenResult() => ListOrderItemsByNextTokenResult != null;
    }

    public class ListOrderItemsByNextTokenResult : ListOrderItemsResult
    {
    }

    public class Order : AbstractMwsObject
    {
        public string AmazonOrderId { get; set; }
        public string SellerOrderId { get; set; }
        public string MarketplaceId { get; set; }
        public string BuyerEmail { get; set; }
        public string BuyerName { get; set; }
        public string OrderType { get; set; }
        public string OrderStatus { get; set; }
        public string FulfillmentChannel { get; set; }
        public string SalesChannel { get; set; }
        public string OrderChannel { get; set; }
        public string ShipServiceLevel { get; set; }
        public string ShipmentServiceLevelCategory { get; set; }
        public bool ShippedByAmazonTFM { get; set; }
        public string CbaDisplayableShippingLabel { get; set; }
        public string TFMShipmentStatus { get; set; }
        public DateTime PurchaseDate { get; set; }
        public DateTime LastUpdateDate { get; set; }
        public DateTime EarliestShipDate { get; set; }
        public DateTime LatestShipDate { get; set; }
        public DateTime EarliestDeliveryDate { get; set; }
        public DateTime LatestDeliveryDate { get; set; }
        public decimal NumberOfItemsShipped { get; set; }
        public decimal NumberOfItemsUnshipped { get; set; }
        public string PaymentMethod { get; set; }
        public bool IsBusinessOrder { get; set; }
        public string PurchaseOrderNumber { get; set; }
        public bool IsPrime { get; set; }
        public bool IsPremiumOrder { get; set; }
        public DateTime PromiseResponseDueDate { get; set; }
        public bool IsEstimatedShipDateSet { get; set; }
        public Address ShippingAddress { get; set; }
        public Money OrderTotal { get; set; }
        public List<PaymentExecutionDetailItem> PaymentExecutionDetail { get; set; }
        public List<string> PaymentMethodDetails { get; set; }
    }

    public class Address : AbstractMwsObject
    {
        public string Name { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string AddressLine3 { get; set; }
        public string City { get; set; }
        public string County { get; set; }
        public string District { get; set; }
        public string StateOrRegion { get; set; }
        public string PostalCode { get; set; }
        public string CountryCode { get; set; }
        public string Phone { get; set; }
    }

    public class Money : AbstractMwsObject
    {
        public string CurrencyCode { get; set; }
        public string Amount { get; set; }
    }

    public class PaymentExecutionDetailItem : AbstractMwsObject
    {
        public Money Payment { get; set; }
        public string PaymentMethod { get; set; }
    }

    public class OrderItem : AbstractMwsObject
    {
        public string ASIN { get; set; }
        public string SellerSKU { get; set; }
        public string OrderItemId { get; set; }
        public string Title { get; set; }
        public decimal QuantityOrdered { get; set; }
        public decimal QuantityShipped { get; set; }
        public string GiftMessageText { get; set; }
        public Money ItemPrice { get; set; }
        public Money ShippingPrice { get; set; }
        public Money GiftWrapPrice { get; set; }
        public Money ItemTax { get; set; }
        public Money ShippingTax { get; set; }
        public Money GiftWrapTax { get; set; }
        public Money ShippingDiscount { get; set; }
        public Money PromotionDiscount { get; set; }
        public List<string> PromotionIds { get; set; }
    }
}
