/*
 * Deserializes an owner record along with its list of Team entries; every scalar field is
 * nullable, so absent keys become null instead of defaults.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Quaberia.CRM.HubSpot.Api.Objects
{
    public class Owner // GET /crm/v3/owners and GET /crm/v3/owners/{ownerId}?idProperty=userId
    {
        [JsonProperty("firstName")]
        public string FirstName { get; set; }

        [JsonProperty("lastName")]
        public string LastName { get; set; }

        /// <summary>
        /// CreatedAt and UpdatedAt are parsed into DateTime? by Newtonsoft.Json's default date
        /// handling.
        /// </summary>
        [JsonProperty("createdAt")]
        public DateTime? CreatedAt { get; set; }

        [JsonProperty("archived")]
        public bool? Archived { get; set; }

        [JsonProperty("teams")]
        public List<Team> Teams { get; set; }

        [JsonProperty("id")]
        public long? Id { get; set; }

        [JsonProperty("userId")]
        public long? UserId { get; set; }

        /// <summary>
        /// Read from its own JSON key and kept apart from UserId; neither value is derived from the
        /// other here.
        /// </summary>
        [JsonProperty("userIdIncludingInactive")]
        public long? UserIdIncludingInactive { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("updatedAt")]
        public DateTime? UpdatedAt { get; set; }
    }
}
