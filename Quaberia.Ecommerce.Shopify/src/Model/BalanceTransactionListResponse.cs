/*
 * Reads the transactions JSON array and exposes it as Values, which is null when that key is
 * absent.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Quaberia.Ecommerce.Shopify.Model
{
    public class BalanceTransactionListResponse : BaseListResponse<BalanceTransaction>
    {
        [JsonProperty("transactions")]
        public List<BalanceTransaction> Transactions { get; set; }

        public override IEnumerable<BalanceTransaction> Values => Transactions;
    }
}
