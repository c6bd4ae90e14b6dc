namespace Quaberia.SAAS.Brightpearl.Helpers
{
    using System.Collections.Generic;
    using System.Linq;
    using Newtonsoft.Json.Linq;
    using Quaberia.SAAS.Brightpearl.Client;
    using Quaberia.SAAS.Brightpearl.Objects;

    /// <summary>
    /// Fetches the customer payments of a batch of orders with one search and hands each order its own.
    /// </summary>
    public class PaymentLookupHelper
    {
        private BrightpearlApiClient _client;

        public PaymentLookupHelper(BrightpearlApiClient client)
        {
            _client = client;
        }

        public void GetPaymentsForOrders(List<Order> orders)
        {
            var ids = orders.Where(o => o.id.HasValue).Select(o => o.id.Value).ToList();

            if (ids.Count == 0)
            {
                return;
            }

            var response = _client.Search(ServiceEnum.accounting, "customer-payment", "orderId=" + string.Join(",", ids));
            var payments = response.results.Select(row =>
            {
                var json = new JObject();
                for (int i = 0; i < response.metaData.columns.Count && i < row.Count; i++)
                {
                    json[response.metaData.columns[i].name] = row[i];
                }
                return json.ToObject<Payment>();
            }).ToList();

            foreach (var order in orders)
            {
                order.payments = payments.Where(p => p.orderId == order.id).ToList();
            }
        }
    }
}
