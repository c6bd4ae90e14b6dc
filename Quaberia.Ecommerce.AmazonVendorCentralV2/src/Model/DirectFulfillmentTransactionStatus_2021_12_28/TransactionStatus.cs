/*
 * Models a transaction status payload: TransactionStatus wraps a Transaction under the key
 * transactionStatus. That Transaction implements ITransaction with a status, an id, and an Errors
 * list that is settable from the errors key.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Quaberia.Ecommerce.AmazonVendorCentralV2.Model;
using Quaberia.Ecommerce.AmazonSpApi.Model;

namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Model.DirectFulfillmentTransactionStatus_2021_12_28
{
    public class Transaction : ITransaction
    {
        [JsonProperty("status")]
        public TransactionStatusEnum Status { get; set; }

        [JsonProperty("transactionId")]
        public string TransactionId { get; set; }

        [JsonProperty("errors")]
        public List<Error> Errors { get; set; }
    }

    public class TransactionStatus
    {
        [JsonProperty("transactionStatus")]
        public Transaction _TransactionStatus { get; set; }
    }
}
