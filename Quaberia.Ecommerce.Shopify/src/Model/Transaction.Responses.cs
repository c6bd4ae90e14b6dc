/*
 * Unwraps Shopify transaction responses: a single transaction under "transaction" is exposed as
 * Value, and a list under "transactions" as Values, each null when its key is absent.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Quaberia.Ecommerce.Shopify.Model
{
    public class TransactionResponse : BaseObjectResponse<Transaction>
    {
        [JsonProperty("transaction")]
        public Transaction Transaction { get; set; }

        public override Transaction Value => Transaction;
    }

    public class TransactionListResponse : BaseListResponse<Transaction>
    {
        [JsonProperty("transactions")]
        public List<Transaction> Transactions { get; set; }

        public override IEnumerable<Transaction> Values => Transactions;
    }
}
