using System;
using Newtonsoft.Json;

namespace Quaberia.SAAS.ShipStation.Model
{
    /// <summary>
    /// Maps the service's store record. Id is overridden so that the shared Record key reads from
    /// "storeId". Every value field is nullable, so a field missing from the reply stays null
    /// instead of becoming 0, false or DateTime.MinValue. Json.NET reads the dates as they arrive.
    /// When a store is sent back through ApiClient.Serialize, null properties are left out of the
    /// body.
    /// </summary>
    public class Store : Record
    {
        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [JsonProperty("storeId")]
        public override int? Id { get; set; }

        /// <summary>
        /// Gets or Sets StoreName
        /// </summary>
        [JsonProperty("storeName")]
        public string StoreName { get; set; }

        /// <summary>
        /// Gets or Sets MarketplaceId
        /// </summary>
        [JsonProperty("marketplaceId")]
        public int? MarketplaceId { get; set; }

        /// <summary>
        /// Gets or Sets MarketplaceName
        /// </summary>
        [JsonProperty("marketplaceName")]
        public string MarketplaceName { get; set; }

        /// <summary>
        /// Gets or Sets AccountName
        /// </summary>
        [JsonProperty("accountName")]
        public string AccountName { get; set; }

        /// <summary>
        /// Gets or Sets Email
        /// </summary>
        [JsonProperty("email")]
        public string Email { get; set; }

        /// <summary>
        /// Gets or Sets IntegrationUrl
        /// </summary>
        [JsonProperty("integrationUrl")]
        public string IntegrationUrl { get; set; }

        /// <summary>
        /// Gets or Sets Active
        /// </summary>
        [JsonProperty("active")]
        public bool? Active { get; set; }

        /// <summary>
        /// Gets or Sets CompanyName
        /// </summary>
        [JsonProperty("companyName")]
        public string CompanyName { get; set; }

        /// <summary>
        /// Gets or Sets Phone
        /// </summary>
        [JsonProperty("phone")]
        public string Phone { get; set; }

        /// <summary>
        /// Gets or Sets PublicEmail
        /// </summary>
        [JsonProperty("publicEmail")]
        public string PublicEmail { get; set; }

        /// <summary>
        /// Gets or Sets Website
        /// </summary>
        [JsonProperty("website")]
        public string Website { get; set; }

        /// <summary>
        /// Gets or Sets RefreshDate
        /// </summary>
        [JsonProperty("refreshDate")]
        public DateTime? RefreshDate { get; set; }

        /// <summary>
        /// Gets or Sets LastRefreshAttempt
        /// </summary>
        [JsonProperty("lastRefreshAttempt")]
        public DateTime? LastRefreshAttempt { get; set; }

        /// <summary>
        /// Gets or Sets CreateDate
        /// </summary>
        [JsonProperty("createDate")]
        public DateTime? CreateDate { get; set; }

        /// <summary>
        /// Gets or Sets ModifyDate
        /// </summary>
        [JsonProperty("modifyDate")]
        public DateTime? ModifyDate { get; set; }

        /// <summary>
        /// Gets or Sets AutoRefresh
        /// </summary>
        [JsonProperty("autoRefresh")]
        public bool? AutoRefresh { get; set; }
    }
}
