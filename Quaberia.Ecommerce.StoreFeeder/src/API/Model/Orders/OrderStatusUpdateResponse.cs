using Newtonsoft.Json;
using Quaberia.Ecommerce.StoreFeeder.API.Model.Interfaces;

namespace Quaberia.Ecommerce.StoreFeeder.API.Model.Orders
{
    /// <summary>
    /// Result of one order in a batch of status updates.
    /// </summary>
    public class OrderStatusUpdateResponse : IImportableResponse
    {
        [JsonProperty("Success")]
        public bool? IsSuccessful { get; set; }

        public string Error { get; set; }
    }
}
