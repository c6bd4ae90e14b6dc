// Stands in for Amazon's MWS Finances client library (MWSFinancesService, API version 2015-05-01),
// for the calls the connector makes: ListFinancialEvents and its NextToken pages, sent signed to
// <ServiceURL>/Finances/2015-05-01 and read from the XML answers into the event lists.
using System;
using System.Collections.Generic;
using MWSClientCsRuntime;
using MWSFinancesService.Model;

namespace MWSFinancesService
{
    public class MWSFinancesServiceConfig
    {
        public string ServiceURL { get; set; }
        public string ProxyHost { get; set; }
        public int ProxyPort { get; set; }
    }

    public class MWSFinancesServiceClient
    {
        private readonly MwsConnection _connection;

        public MWSFinancesServiceClient(string accessKey, string secretKey, string applicationName, string applicationVersion, MWSFinancesServiceConfig config)
        {
            _connection = new MwsConnection(accessKey, secretKey, applicationName, applicationVersion, config.ServiceURL, config.ProxyHost, config.ProxyPort);
        }

        public ListFinancialEventsResponse ListFinancialEvents(ListFinancialEventsRequest request)
        {
            var p = Seller(request.SellerId, request.MWSAuthToken);
            p.Set("AmazonOrderId", request.AmazonOrderId);
            p.Set("PostedAfter", request.PostedAfter);
            p.Set("PostedBefore", request.PostedBefore);
            return Call<ListFinancialEventsResponse>("ListFinancialEvents", p);
        }

        public ListFinancialEventsByNextTokenResponse ListFinancialEventsByNextToken(ListFinancialEventsByNextTokenRequest request)
        {
            var p = Seller(request.SellerId, request.MWSAuthToken);
            p.Set("NextToken", request.NextToken);
            return Call<ListFinancialEventsByNextTokenResponse>("ListFinancialEventsByNextToken", p);
        }

        private static MwsParameters Seller(string sellerId, string token)
        {
            var p = new MwsParameters();
            p.Set("SellerId", sellerId);
            p.Set("MWSAuthToken", token);
            return p;
        }

        private T Call<T>(string action, MwsParameters parameters) => MwsXml.Read<T>(_connection.Call("/Finances/2015-05-01", "2015-05-01", action, parameters).Xml);
    }
}

namespace MWSFinancesService.Model
{
    public class ListFinancialEventsRequest
    {
        public string SellerId { get; set; }
        public string MWSAuthToken { get; set; }
        public string AmazonOrderId { get; set; }
        public DateTime? PostedAfter { get; set; }
        public DateTime? PostedBefore { get; set; }
    }

    public class ListFinancialEventsResponse
    {
        public ListFinancialEventsResult ListFinancialEventsResult { get; set; }
    }

    public class ListFinancialEventsResult
    {
        public string NextToken { get; set; }
        public FinancialEvents FinancialEvents { get; set; } = new FinancialEvents();
    }

    public class ListFinancialEventsByNextTokenRequest
    {
        public string SellerId { get; set; }
        public string MWSAuthToken { get; set; }
        public string NextToken { get; set; }
    }

    public class ListFinancialEventsByNextTokenResponse
    {
        public ListFinancialEventsByNextTokenResult ListFinancialEventsByNextTokenResult { get; set; }
    }

    public class ListFinancialEventsByNextTokenResult : ListFinancialEventsResult
    {
    }

    public class FinancialEvents : AbstractMwsObject
    {
        public List<ShipmentEvent> ShipmentEventList { get; set; } = new List<ShipmentEvent>();
        public List<ShipmentEvent> RefundEventList { get; set; } = new List<ShipmentEvent>();
        public List<ShipmentEvent> GuaranteeClaimEventList { get; set; } = new List<ShipmentEvent>();
        public List<ShipmentEvent> ChargebackEventList { get; set; } = new List<ShipmentEvent>();
        public List<PayWithAmazonEvent> PayWithAmazonEventList { get; set; } = new List<PayWithAmazonEvent>();
        public List<SolutionProviderCreditEvent> ServiceProviderCreditEventList { get; set; } = new List<SolutionProviderCreditEvent>();
        public List<RetrochargeEvent> RetrochargeEventList { get; set; } = new List<RetrochargeEvent>();
        public List<RentalTransactionEvent> RentalTransactionEventList { get; set; } = new List<RentalTransactionEvent>();
        public List<PerformanceBondRefundEvent> PerformanceBondRefundEventList { get; set; } = new List<PerformanceBondRefundEvent>();
        public List<ServiceFeeEvent> ServiceFeeEventList { get; set; } = new List<ServiceFeeEvent>();
        public List<DebtRecoveryEvent> DebtRecoveryEventList { get; set; } = new List<DebtRecoveryEvent>();
        public List<LoanServicingEvent> LoanServicingEventList { get; set; } = new List<LoanServicingEvent>();
        public List<AdjustmentEvent> AdjustmentEventList { get; set; } = new List<AdjustmentEvent>();
    }

    public class ShipmentEvent : AbstractMwsObject
    {
        public string AmazonOrderId { get; set; }
        public string MarketplaceName { get; set; }
        public DateTime PostedDate { get; set; }
        public List<ShipmentItem> ShipmentItemList { get; set; } = new List<ShipmentItem>();
        public List<ShipmentItem> ShipmentItemAdjustmentList { get; set; } = new List<ShipmentItem>();
    }

    public class ShipmentItem : AbstractMwsObject
    {
        public string SellerSKU { get; set; }
        public string OrderItemId { get; set; }
        public int QuantityShipped { get; set; }
        public List<ChargeComponent> ItemChargeAdjustmentList { get; set; } = new List<ChargeComponent>();
        public List<FeeComponent> ItemFeeList { get; set; } = new List<FeeComponent>();
    }

    public class ChargeComponent : AbstractMwsObject
    {
        public string ChargeType { get; set; }
        public Currency ChargeAmount { get; set; }
    }

    public class FeeComponent : AbstractMwsObject
    {
        public string FeeType { get; set; }
        public Currency FeeAmount { get; set; }
    }

    public class Currency : AbstractMwsObject
    {
        public string CurrencyCode { get; set; }
        public decimal CurrencyAmount { get; set; }
    }

    public class SolutionProviderCreditEvent : AbstractMwsObject
    {
        public string MarketplaceCountryCode { get; set; }
    }

    public class PerformanceBondRefundEvent : AbstractMwsObject
    {
        public string MarketplaceCountryCode { get; set; }
    }

    public class RetrochargeEvent : AbstractMwsObject
    {
        public string MarketplaceName { get; set; }
    }

    public class RentalTransactionEvent : AbstractMwsObject
    {
        public string MarketplaceName { get; set; }
    }

    public class PayWithAmazonEvent : AbstractMwsObject
    {
    }

    public class ServiceFeeEvent : AbstractMwsObject
    {
    }

    public class DebtRecoveryEvent : AbstractMwsObject
    {
    }

    public class LoanServicingEvent : AbstractMwsObject
    {
    }

    public class AdjustmentEvent : AbstractMwsObject
    {
    }
}
