/*
 * Newtonsoft.Json models for the direct-fulfillment sandbox. GenerateOrderScenarioRequest carries
 * a list of OrderScenarioRequest entries, each naming a selling party and a ship-from party.
 * TransactionStatus wraps a Transaction under the key transactionStatus. That Transaction reaches
 * generated order ids through testCaseData, then scenarios, then orders, then orderId.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Quaberia.Ecommerce.AmazonVendorCentralV2.Model;
using Quaberia.Ecommerce.AmazonSpApi.Model;

namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Model.DirectFulfillmentSandbox_2021_10_28
{
    public class GenerateOrderScenarioRequest
    {
        [JsonProperty("orders")]
        public List<OrderScenarioRequest> Orders { get; set; }
    }

    public class OrderScenarioRequest : BaseAmazonVendorCentralObject
    {
        [JsonProperty("sellingParty")]
        public PartyIdentification SellingParty { get; set; }

        [JsonProperty("shipFromParty")]
        public PartyIdentification ShipFromParty { get; set; }

        /// <summary>
        /// TestCaseData has no JsonProperty attribute, unlike its siblings, so its JSON key is
        /// whatever the serializer's naming rules make of the member name.
        /// </summary>
        public TestCaseData TestCaseData { get; set; }
    }

    public class Scenario
    {
        [JsonProperty("scenarioId")]
        public string ScenarioId { get; set; }

        [JsonProperty("orders")]
        public List<TestOrder> Orders { get; set; }
    }

    /// <summary>
    /// Nesting is two levels deep: TestCaseData holds Scenario entries, and each Scenario pairs one
    /// scenarioId with its TestOrder list.
    /// </summary>
    public class TestCaseData
    {
        [JsonProperty("scenarios")]
        public List<Scenario> Scenarios { get; set; }
    }

    public class TestOrder
    {
        [JsonProperty("orderId")]
        public string OrderId { get; set; }
    }

    /// <summary>
    /// Implements ITransaction like the Transaction in the TransactionStatus namespace, but adds
    /// testCaseData and has no setter for Errors.
    /// </summary>
    public class Transaction : ITransaction
    {
        [JsonProperty("status")]
        public TransactionStatusEnum Status { get; set; }

        [JsonProperty("transactionId")]
        public string TransactionId { get; set; }

        [JsonProperty("testCaseData")]
        public TestCaseData TestCaseData { get; set; }

        public List<Error> Errors
        {
            get
            {
                return null;
            }
        }
    }

    public class TransactionStatus
    {
        [JsonProperty("transactionStatus")]
        public Transaction _TransactionStatus { get; set; }
    }
}
