/*
 * Holds one customer row of an aged receivables report, with a balance due beside a current amount
 * and three period amounts. It matches AgedAccountsPayable field for field, with customer id and
 * number in place of vendor ones. The attribute names, not the lowercase C# names, decide the JSON
 * keys, and nullable amounts keep absent values null.
 */
using System;
using Newtonsoft.Json;
using Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Model
{
	// https://learn.microsoft.com/en-us/dynamics365/business-central/dev-itpro/api-reference/v2.0/resources/dynamics_agedaccountsreceivable
	public class AgedAccountsReceivable : BaseDynamics365Object
    {
        [JsonProperty("customerId")]
        public Guid? CustomerId { get; set; }
        [JsonProperty("customerNumber")]
        public string CustomerNumber { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("currencyCode")]
        public string CurrencyCode { get; set; }
        [JsonProperty("balanceDue")]
        public decimal? BalanceDue { get; set; }
        [JsonProperty("currentAmount")]
        public decimal? currentAmount { get; set; }
        [JsonProperty("period1Amount")]
        public decimal? Period1Amount { get; set; }
        [JsonProperty("period2Amount")]
        public decimal? Period2Amount { get; set; }
        [JsonProperty("period3Amount")]
        public decimal? Period3Amount { get; set; }
        /// <summary>
        /// As in the payables model, IsoDateConverter decides how this date is read and written.
        /// </summary>
        [JsonProperty("agedAsOfDate")]
        [JsonConverter(typeof(IsoDateConverter))]
        public DateTime? agedAsOfDate { get; set; }
        [JsonProperty("periodLengthFilter")]
        public string periodLengthFilter { get; set; }
    }
}
