/*
 * Maps one journal line to and from JSON, with each property bound by its JsonProperty name. Every
 * value type is nullable, so a field missing from the payload stays null instead of reading as
 * zero or the minimum date. Besides its posting data, the line can hold an expanded account,
 * attachments and dimension set lines. JournalId and JournalDisplayName tie it back to its
 * journal.
 */
using Newtonsoft.Json;
using System;
using Quaberia.Core.Extensions;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Model {
    public class JournalLine : BaseDynamics365Object, IHasModifiedDate {

        [JsonProperty(PropertyName = "journalId")]
        public Guid? JournalId { get; set; }
        [JsonProperty(PropertyName = "journalDisplayName")]
        public string JournalDisplayName { get; set; }
        /// <summary>
        /// Nullable, so that GetFriendlyIdentifier can tell an unset line number apart from line
        /// number zero.
        /// </summary>
        [JsonProperty(PropertyName = "lineNumber")]
        public int? LineNumber { get; set; }
        [JsonProperty(PropertyName = "accountType")]
        public string AccountType { get; set; }
        [JsonProperty(PropertyName = "accountId")]
        public Guid? AccountId { get; set; }
        [JsonProperty(PropertyName = "accountNumber")]
        public string AccountNumber { get; set; }
        [JsonProperty(PropertyName = "postingDate")]
        public DateTime? PostingDate { get; set; }
        [JsonProperty(PropertyName = "documentNumber")]
        public string DocumentNumber { get; set; }
        [JsonProperty(PropertyName = "externalDocumentNumber")]
        public string ExternalDocumentNumber { get; set; }
        [JsonProperty(PropertyName = "amount")]
        public decimal? Amount { get; set; }
        [JsonProperty(PropertyName = "description")]
        public string Description { get; set; }
        [JsonProperty(PropertyName = "comment")]
        public string Comment { get; set; }
        [JsonProperty(PropertyName = "taxCode")]
        public string TaxCode { get; set; }
        [JsonProperty(PropertyName = "balanceAccountType")]
        public string BalanceAccountType { get; set; }
        [JsonProperty(PropertyName = "balancingAccountId")]
        public Guid? BalancingAccountId { get; set; }
        [JsonProperty(PropertyName = "balancingAccountNumber")]
        public string BalancingAccountNumber { get; set; }
        [JsonProperty(PropertyName = "lastModifiedDateTime")]
        public DateTime? LastModifiedDateTime { get; set; }
        [JsonProperty(PropertyName = "account")]
        public Account Account { get; set; }
        [JsonProperty(PropertyName = "attachments")]
        public Attachment[] Attachments { get; set; }
        [JsonProperty(PropertyName = "dimensionSetLines")]
        public DimensionSetLine[] DimensionSetLines { get; set; }

        #region Objects Methods

        public override string GetFriendlyIdentifier() {
            // A LineNumber of 0 still has a value and gives a label ending in '0'. Only a null
            // LineNumber falls back to the base label. For LineNumber 10000, the label ends with
            // LineNumber '10000'.
            if(LineNumber.HasValue)
                return $"{GetType().GetFriendlyName()} with LineNumber '{LineNumber}'";
            else
                return base.GetFriendlyIdentifier();
        }

        #endregion
    }
}
