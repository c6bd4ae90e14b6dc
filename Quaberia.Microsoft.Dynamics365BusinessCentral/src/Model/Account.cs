/*
 * Maps one general-ledger account record from the Business Central API to and from JSON. Each
 * property is keyed by the JSON name in its attribute, and nullable types keep an absent value as
 * null instead of false or zero. The class inherits id, etag and error handling from
 * BaseDynamics365Object and carries the IHasModifiedDate and IHasNumber markers.
 */
using System;
using Newtonsoft.Json;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Model
{
	// https://learn.microsoft.com/en-us/dynamics365/business-central/dev-itpro/api-reference/v2.0/resources/dynamics_account
	public class Account : BaseDynamics365Object, IHasModifiedDate, IHasNumber
    {
        [JsonProperty("number")]
        public string Number { get; set; }
        [JsonProperty("displayName")]
        public string DisplayName { get; set; }
        [JsonProperty("category")]
        public string Category { get; set; }
        [JsonProperty("subCategory")]
        public string SubCategory { get; set; }
        [JsonProperty("blocked")]
        public bool? Blocked { get; set; }
        [JsonProperty("accountType")]
        public string AccountType { get; set; }
        [JsonProperty("directPosting")]
        public bool? DirectPosting { get; set; }
        [JsonProperty("netChange")]
        public decimal? NetChange { get; set; }
        [JsonProperty("lastModifiedDateTime")]
        public DateTime? LastModifiedDateTime { get; set; }
        /// <summary>
        /// TrialBalance is a nested object, so it is filled only when the JSON includes a
        /// "trialBalance" value and otherwise stays null.
        /// </summary>
        [JsonProperty("trialBalance")]
        public TrialBalance TrialBalance { get; set; }
    }
}
