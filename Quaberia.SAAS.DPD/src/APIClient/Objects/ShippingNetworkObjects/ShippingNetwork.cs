/*
 * Describes one shipping network option, combining network, product and service with collection
 * and delivery addresses. Nested objects start empty, so they are null only if JSON sets them to
 * null, and the flags are nullable so a missing value stays null.
 */
using Newtonsoft.Json;

namespace Quaberia.SAAS.DPD.APIClient.Objects.ShippingNetworkObjects
{
    public class ShippingNetwork
    {
        [JsonProperty("invoiceRequired")]
        public bool? InvoiceRequired { get; set; }
        [JsonProperty("LiabilityAllowed")]
        public bool? LiabilityAllowed { get; set; }
        [JsonProperty("collectionDetails")]
        public CollectionDetails CollectionDetails { get; set; } = new CollectionDetails();
        [JsonProperty("deliveryDetails")]
        public DeliveryDetails DeliveryDetails { get; set; } = new DeliveryDetails();
        [JsonProperty("network")]
        public Network Network { get; set; } = new Network();
        [JsonProperty("product")]
        public Product Product { get; set; } = new Product();
        [JsonProperty("service")]
        public Service Service { get; set; } = new Service();
    }
}
