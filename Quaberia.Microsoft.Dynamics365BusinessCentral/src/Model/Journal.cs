/*
 * Maps a journal record to and from JSON through Newtonsoft.Json, binding each property to the
 * wire name in its JsonProperty attribute. The lines and account can arrive as nested objects in
 * the same payload. GetFriendlyIdentifier builds a readable label by trying Code, then
 * DisplayName, and only then the base label.
 */
using Newtonsoft.Json;
using System;
using Quaberia.Core.Extensions;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Model {
    public class Journal : BaseDynamics365Object, IHasModifiedDate, IHasCode {

        [JsonProperty(PropertyName = "code")]
        public string Code { get; set; }
        [JsonProperty(PropertyName = "displayName")]
        public string DisplayName { get; set; }
        [JsonProperty(PropertyName = "lastModifiedDateTime")]
        public DateTime? LastModifiedDateTime { get; set; }
        [JsonProperty(PropertyName = "balancingAccountId")]
        public Guid? BalancingAccountId { get; set; }
        [JsonProperty(PropertyName = "balancingAccountNumber")]
        public string BalancingAccountNumber { get; set; }
        [JsonProperty(PropertyName = "journalLines")]
        public JournalLine[] JournalLines { get; set; }
        [JsonProperty(PropertyName = "account")]
        public Account Account { get; set; }

        #region IHasNumber, IHasODataETag, IHasName, IHasDescription members

        public override string GetFriendlyIdentifier() {
            // Null and empty strings are treated alike, so a Code of "" falls through to
            // DisplayName. For Code "GENERAL", the label is the type name as GetFriendlyName
            // renders it, followed by with Code 'GENERAL'.
            if(!string.IsNullOrEmpty(Code))
                return $"{GetType().GetFriendlyName()} with Code '{Code}'";
            else if(!string.IsNullOrEmpty(DisplayName))
                return $"{GetType().GetFriendlyName()} with DisplayName '{DisplayName}'";
            else
                return base.GetFriendlyIdentifier();
        }

        #endregion
    }
}
